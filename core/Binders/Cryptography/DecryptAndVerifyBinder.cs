using System.Collections.Generic;
using System.Collections.ObjectModel;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that decrypts a file and verifies its signatures.
    /// </summary>
    public class DecryptAndVerifyBinder : FileBinder
    {
        public DecryptAndVerifyBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public string Passphrase { get; set; }

        public bool AutoVerify { get; set; }

        public ObservableCollection<Recipient> RecipientsCollection { get; } = new ObservableCollection<Recipient>();

        public ObservableCollection<Signer> SignersCollection { get; } = new ObservableCollection<Signer>();

        public bool ExtractTarArchive { get; set; }

        public string RemoveExtension { get; set; }
    }
}
