using System.Collections.Generic;
using System.Collections.ObjectModel;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the decrypt step.
    /// </summary>
    public class DecryptBinder : FileBinder
    {
        public DecryptBinder(IDictionary<string, string> parameters) : base(parameters)
        {
            // The drop-down is filled only when it opens, so a saved name is listed until then;
            // it would not show otherwise.
            if (!string.IsNullOrEmpty(ContainerName))
                KeyContainerNames.Add(ContainerName);
        }

        public LegacyEncryptType EncryptionType { get; set; }

        public string SymmetricAlgorithm { get; set; }

        public string KeyEmail { get; set; }

        public string Passphrase { get; set; }

        public ObservableCollection<Recipient> RecipientsCollection { get; } = new ObservableCollection<Recipient>();

        public CryptMode DecryptUsing { get; set; }

        public string ContainerName { get; set; }

        public bool MachineLevel { get; set; }

        /// <summary>
        /// The container names of the drop-down, which the pane refills each time it opens.
        /// </summary>
        public ObservableCollection<string> KeyContainerNames { get; } = new ObservableCollection<string>();

        public string PrivateKeyFile { get; set; }

        public bool ExtractTarArchive { get; set; }

        public string RemoveExtension { get; set; }
    }
}
