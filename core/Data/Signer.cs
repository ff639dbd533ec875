namespace AutoMate.Plugins.Cryptography.Data
{
    /// <summary>
    /// A key that signs a file, or whose signature is verified.
    /// </summary>
    public class Signer : LegacyKey
    {
    }
}
