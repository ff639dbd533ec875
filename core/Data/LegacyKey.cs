namespace AutoMate.Plugins.Cryptography.Data
{
    /// <summary>
    /// One row of a key grid: the key's user id and, where the step needs it, its passphrase.
    /// </summary>
    public class LegacyKey
    {
        public string KeyId { get; set; }

        public string Passphrase { get; set; }
    }
}
