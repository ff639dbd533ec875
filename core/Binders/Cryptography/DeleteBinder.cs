using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that deletes a key container.
    /// </summary>
    public class DeleteBinder : ActivityBinder
    {
        public DeleteBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public string ContainerName { get; set; }

        public bool MachineLevel { get; set; }

        /// <summary>
        /// The container names of the drop-down, which the pane refills each time it opens.
        /// </summary>
        public ObservableCollection<string> KeyContainerNames { get; } = new ObservableCollection<string>();
    }
}
