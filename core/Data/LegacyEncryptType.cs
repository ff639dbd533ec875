namespace AutoMate.Plugins.Cryptography.Data
{
    /// <summary>
    /// The kind of encryption a file has; the order is that of DecryptEditor's "Encryption type"
    /// items.
    /// </summary>
    public enum LegacyEncryptType
    {
        None,
        OpenpGP,
        Key,
        PGP,
        CryptoApi,
        SMIME
    }
}
