using System.Collections.Generic;
using System.Collections.ObjectModel;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that encrypts and signs a file.
    /// </summary>
    public class EncryptAndSignBinder : SigningBinder
    {
        public EncryptAndSignBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public bool UsePassphrase { get; set; }

        public string Passphrase { get; set; }

        public ObservableCollection<Recipient> RecipientsCollection { get; } = new ObservableCollection<Recipient>();

        public string SymmetricAlgorithm { get; set; }

        public string ProtectionLevel { get; set; }

        /// <summary>
        /// The items of the "Protection level" list.
        /// </summary>
        public string[] ProtectionLevels { get; } = { "Low", "Normal", "High" };

        public bool InputText { get; set; }
    }
}
