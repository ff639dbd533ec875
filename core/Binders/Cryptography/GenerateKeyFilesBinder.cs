using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that exports a key container's keys to a public and a private key file.
    /// </summary>
    public class GenerateKeyFilesBinder : ActivityBinder
    {
        public GenerateKeyFilesBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public string ContainerName { get; set; }

        public bool MachineLevel { get; set; }

        /// <summary>
        /// The container names of the drop-down, which the pane refills each time it opens.
        /// </summary>
        public ObservableCollection<string> KeyContainerNames { get; } = new ObservableCollection<string>();

        public string PublicKeyFile { get; set; }

        public bool OverwritePublicKeyFile { get; set; }

        public string PrivateKeyFile { get; set; }

        public bool OverwritePrivateKeyFile { get; set; }
    }
}
