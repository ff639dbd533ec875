using System.Collections.Generic;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the step that creates a key container.
    /// </summary>
    public class CreateBinder : ActivityBinder
    {
        public CreateBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public string ContainerName { get; set; }

        public bool MachineLevel { get; set; }

        public int KeySize { get; set; }

        /// <summary>
        /// The items of the "Key size" list, in bits.
        /// </summary>
        public int[] KeySizes { get; } = { 1024, 2048, 4096 };
    }
}
