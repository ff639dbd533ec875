/*
 * Provides the editor for a DeleteActivity. Validation requires text in the container-name combo
 * box. Each time the drop-down opens, the binder's KeyContainerNames list is rebuilt from the key
 * containers enumerated at machine or user level, chosen by the machine radio button. Binder is a
 * typed view over DataContext, and the drop-down handler depends on it holding a DeleteBinder.
 */
#region Using directives

using System.Windows;
using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;
using AutoMate.Utilities.v10;
using KeyContainer = AutoMate.Utilities.v10.KeyContainer;

#endregion

namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    /// <summary>
    ///     Interaction logic for DeleteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof (DeleteActivity), AutowireBinder = true)]
    public partial class DeleteEditor
    {
        public DeleteEditor()
        {
            InitializeComponent();

            ActivityValidating += DeleteEditor_ActivityValidating;
        }

        /// <summary>
        /// The getter uses "as", so it yields null when DataContext is not a DeleteBinder; the
        /// setter replaces DataContext itself.
        /// </summary>
        public DeleteBinder Binder
        {
            get
            {
                return DataContext as DeleteBinder;
            }
            set
            {
                DataContext = value;
            }
        }

        private void DeleteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts rejected so that a failed check's early return leaves IsValid false.
            args.IsValid = false;

            if (!Validate(cmbContainerName, !string.IsNullOrEmpty(cmbContainerName.Text), R.ErrorCryptographyMissingContainerName)) return;

            args.IsValid = true;
        }

        private void cmbContainerName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Clearing first stops names from an earlier opening, or from the other level, from
            // staying in the list or being added twice.
            Binder.KeyContainerNames.Clear();

            // IsChecked is a nullable bool, so both unchecked and null select the user level; only
            // an explicit true selects machine.
            var level = (rdbMachine.IsChecked == true) ? KeyContainer.ContainerLevel.Machine : KeyContainer.ContainerLevel.User;
            foreach (var containerName in KeyContainer.ContainerManager.EnumerateKeyContainers(level))
            {
                Binder.KeyContainerNames.Add(containerName);
            }
        }
    }
}
