namespace AutoMate.Plugins.Cryptography.Actions
{
    /// <summary>
    /// Where the private key comes from; the order is that of the "Decrypt using" items.
    /// </summary>
    public enum CryptMode
    {
        Container,
        PrivateKeyFile
    }
}
