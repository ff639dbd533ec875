using System.Collections.Generic;
using System.Collections.ObjectModel;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// What the signing steps (sign, encrypt and sign) share: the signers, the hash and
    /// compression algorithms and the output options.
    /// </summary>
    public abstract class SigningBinder : FileBinder
    {
        protected SigningBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public ObservableCollection<Signer> SignersCollection { get; } = new ObservableCollection<Signer>();

        public string HashAlgorithm { get; set; }

        public string CompressionAlgorithm { get; set; }

        public bool ArmorData { get; set; }

        public bool TextCompatibilityMode { get; set; }

        public bool MakeTarArchive { get; set; }

        public bool MakeSelfExtractableFile { get; set; }

        public string AppendExtension { get; set; }

        /// <summary>
        /// The items of the "Hash algorithm" list.
        /// </summary>
        public string[] HashAlgorithms { get; } = { "MD5", "SHA1", "RIPEMD160", "SHA224", "SHA256", "SHA384", "SHA512" };

        /// <summary>
        /// The items of the "Compression algorithm" list.
        /// </summary>
        public string[] CompressionAlgorithms { get; } = { "None", "ZIP", "ZLIB", "BZip2" };
    }
}
