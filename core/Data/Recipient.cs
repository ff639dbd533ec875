namespace AutoMate.Plugins.Cryptography.Data
{
    /// <summary>
    /// A key that a file is encrypted to, or decrypted with.
    /// </summary>
    public class Recipient : LegacyKey
    {
    }
}
