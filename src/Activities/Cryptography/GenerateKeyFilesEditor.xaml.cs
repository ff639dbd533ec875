/*
 * Provides the editor for a GenerateKeyFilesActivity. Validation requires the container name, the
 * public key file and the private key file, checked in that order. Opening the container drop-down
 * rebuilds the binder's KeyContainerNames from the containers at the level picked by the machine
 * radio button. Binder wraps DataContext, so the drop-down handler depends on it holding a
 * GenerateKeyFilesBinder.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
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
    ///     Interaction logic for GenerateKeyFilesEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof (GenerateKeyFilesActivity), AutowireBinder = true)]
    public partial class GenerateKeyFilesEditor
    {
        public GenerateKeyFilesEditor()
        {
            InitializeComponent();

            ActivityValidating += GenerateKeyFilesEditor_ActivityValidating;
        }

        public GenerateKeyFilesBinder Binder
        {
            get
            {
                return DataContext as GenerateKeyFilesBinder;
            }
            set
            {
                DataContext = value;
            }
        }

        private void GenerateKeyFilesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid stays false unless every check below passes.
            args.IsValid = false;

            // The checks stop at the first failure. For example, if both key file boxes are empty,
            // only the public key file check runs and fails; the private key file check never
            // runs.
            if (!Validate(cmbContainerName, !string.IsNullOrEmpty(cmbContainerName.Text), R.ErrorCryptographyMissingContainerName)) return;
            if (!Validate(txtPublicKeyFile, !string.IsNullOrEmpty(txtPublicKeyFile.Text), R.ErrorCryptographyMissingPublicKeyFile)) return;
            if (!Validate(txtPrivateKeyFile, !string.IsNullOrEmpty(txtPrivateKeyFile.Text), R.ErrorCryptographyMissingPrivateKeyFile)) return;

            args.IsValid = true;
        }

        private void cmbContainerName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Cleared before refilling so that repeated openings do not accumulate names.
            Binder.KeyContainerNames.Clear();

            // A null or false IsChecked falls back to the user level.
            var level = (rdbMachine.IsChecked == true) ? KeyContainer.ContainerLevel.Machine : KeyContainer.ContainerLevel.User;
            foreach (var containerName in KeyContainer.ContainerManager.EnumerateKeyContainers(level))
            {
                Binder.KeyContainerNames.Add(containerName);
            }
        }
    }
}
