namespace AutoMate.Plugins.Cryptography.Activities.Cryptography
{
    // The steps of the plug-in. The host finds each one's pane through
    // [ActivityPresentation(Presents = typeof(...))] and its binder by name: XActivity, XBinder.

    public class CreateActivity { }

    public class DeleteActivity { }

    public class GenerateKeyFilesActivity { }

    public class EncryptAndSignActivity { }

    public class DecryptActivity { }

    public class DecryptAndVerifyActivity { }

    public class SignActivity { }

    public class VerifyActivity { }
}
