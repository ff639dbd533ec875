using System.Collections.Generic;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// What the file steps (encrypt, decrypt, sign, verify) share: the File expander, the key
    /// rings, the packet options of the Advanced expander and the file options.
    /// </summary>
    public abstract class FileBinder : ActivityBinder
    {
        protected FileBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public string Source { get; set; }

        public string Destination { get; set; }

        public string Dataset { get; set; }

        public string PublicKeyRing { get; set; }

        public string SecretKeyRing { get; set; }

        public bool UseNewFeatures { get; set; }

        public bool UseOldPackets { get; set; }

        public bool IfNewerThan { get; set; }

        public bool IfOlderThan { get; set; }

        public bool OverwriteIfExists { get; set; }

        /// <summary>
        /// The items of the "Symmetric algorithm" list.
        /// </summary>
        public string[] SymmetricAlgorithms { get; } = { "IDEA", "TripleDES", "CAST5", "Blowfish", "AES128", "AES192", "AES256", "Twofish" };
    }
}
