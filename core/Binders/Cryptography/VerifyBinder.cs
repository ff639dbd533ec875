using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that verifies a file's signatures.
    /// </summary>
    public class VerifyBinder : FileBinder
    {
        public VerifyBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public SignType SignType { get; set; }

        /// <summary>
        /// The items of the "Signature type" list, in SignType's order.
        /// </summary>
        public Array SignTypes { get; } = Enum.GetValues(typeof(SignType));

        public string SignatureFile { get; set; }

        public bool AutoVerify { get; set; }

        public bool ExtractTarArchive { get; set; }

        public ObservableCollection<Signer> SignersCollection { get; } = new ObservableCollection<Signer>();

        public string RemoveExtension { get; set; }
    }
}
