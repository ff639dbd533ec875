/*
 * Property pane for the decrypt activity that edits a DecryptBinder held as the DataContext. When
 * the activity changes, the pane loads that binder. Before the activity is accepted, it checks the
 * fields required by the chosen encryption type, then copies the passphrase into the binder and
 * saves it. The key selector dialog opens only after both keyring paths are checked to exist, and
 * it appends each chosen key as a recipient in the binder's collection shown by the recipient
 * grid. Opening the container drop-down refills the binder's container names from the machine or
 * user key store.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;

using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using AutoMate.Plugins.Cryptography.UI.Controls;
using AutoMate.Utilities.v10.KeyContainer;

namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    /// <summary>
    /// Interaction logic for DecryptEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(DecryptActivity))]
    public partial class DecryptEditor : AutoMate.Plugins.UI.WPF.ActivityPropertyPane
    {

        /// <summary>
        /// Gets or sets binder.
        /// </summary>
        /// <value>
        /// The binder.
        /// </value>
        public DecryptBinder Binder
        {
            get
            {
                // Returns null when the DataContext holds anything other than a DecryptBinder.
                return DataContext as DecryptBinder;
            }
            set
            {
                // Setting the DataContext points the XAML bindings at this binder.
                DataContext = value;
            }
        }

        public DecryptEditor()
        {
            InitializeComponent();
            recipientDataGrid.ShowPassphraseColumn = true;
            recipientDataGrid.ParentPropertyPane = this;
            // ActivityChanged loads a binder and ActivityChanging saves it, so the handlers that
            // read Binder depend on ActivityChanged having set it first.
            ActivityChanged += DecryptEditor_ActivityChanged;
            ActivityChanging += DecryptEditor_ActivityChanging;
            ActivityValidating += DecryptEditor_ActivityValidating;
        }

        #region Events

        /// <summary>
        /// Handles the Validating event of the DecryptEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="AutoMate.Plugins.UI.ActivityValidateEventArgs"/> instance containing the event data.</param>
        private void DecryptEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid starts false so that every early return leaves the activity invalid; only
            // reaching the end sets it true.
            args.IsValid = false;
            if (!Validate(txtSource, !string.IsNullOrEmpty(txtSource.Text), R.ErrorCryptographyMissingSource))
                return;
            if (!Validate(txtDestination, !string.IsNullOrEmpty(txtDestination.Text), R.ErrorCryptographyMissingDestination))
                return;
            
            // The cast relies on the combo items being in the same order as the LegacyEncryptType
            // members.
            var selectedEncryptType = (LegacyEncryptType)cmbEncryptionType.SelectedIndex;
            if (selectedEncryptType == LegacyEncryptType.CryptoApi ||
                selectedEncryptType == LegacyEncryptType.None || 
                selectedEncryptType == LegacyEncryptType.Key)
            {
                // The passphrase must be non-empty for these types; a whitespace-only value such
                // as three spaces passes here but fails the check below with the wrong-passphrase
                // error.
                if (!Validate(txtPassphrase, !string.IsNullOrEmpty(txtPassphrase.Password), R.ErrorCryptographyMissingPassphrase)) return;
                if (!string.IsNullOrEmpty(txtPassphrase.Password))
                {
                    if (string.IsNullOrWhiteSpace(txtPassphrase.Password))
                    {
                        if (!Validate(txtPassphrase, false, R.ErrorCryptographyWrongPassphrase)) return;
                    }
                }
            }

            // Both PGP variants need both keyring paths; PGP alone also needs a key email.
            if (selectedEncryptType == LegacyEncryptType.PGP || selectedEncryptType == LegacyEncryptType.OpenpGP)
            {
                if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing))
                    return;
                if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing))
                    return;
            }
            if (selectedEncryptType == LegacyEncryptType.PGP)
            {
                if (!Validate(txtPgpEmail, !string.IsNullOrEmpty(txtPgpEmail.Text), R.ErrorCryptographyMissingKeyEmail))
                    return;
            }
            if (selectedEncryptType == LegacyEncryptType.SMIME)
            {
                // The index maps to CryptMode in the same way: Container mode needs a container
                // name, and any other mode needs a private key file.
                var selectedCmbEncryptUsing = (CryptMode)cmbEncryptUsing.SelectedIndex;
                if (selectedCmbEncryptUsing == CryptMode.Container)
                {
                    if (!Validate(cmbContainerName, !string.IsNullOrEmpty(cmbContainerName.Text), R.ErrorCryptographyMissingContainerName))
                        return;
                }
                else
                {
                    if (!Validate(txtPrivateKeyFile, !string.IsNullOrEmpty(txtPrivateKeyFile.Text), R.ErrorCryptographyMissingPrivateKeyFile))
                        return;
                }
            }
            if (selectedEncryptType == LegacyEncryptType.OpenpGP)
            {
                // OpenpGP needs at least one recipient; ValidatePlain is passed false, so it
                // always reports the missing-recipient error and stops validation.
                if (Binder.RecipientsCollection.Count <= 0)
                {
                    if (!ValidatePlain(recipientDataGrid, false, R.ErrorCryptographyMissingRecipient))
                        return;
                }
            }
            args.IsValid = true;
        }
        
        /// <summary>
        /// Handles the ActivityChanging event of the DecryptEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="AutoMate.Plugins.UI.ActivityChangingEventArgs"/> instance containing the event data.</param>
        private void DecryptEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // A WPF PasswordBox's Password cannot be data-bound, so it is copied by hand for these
            // four types; for PGP it is saved even though validation does not require it.
            if ((Binder.EncryptionType == LegacyEncryptType.CryptoApi) ||
                (Binder.EncryptionType == LegacyEncryptType.None) ||
                (Binder.EncryptionType == LegacyEncryptType.Key) ||
                (Binder.EncryptionType == LegacyEncryptType.PGP))
            {
                Binder.Passphrase = txtPassphrase.Password;
            }
 
            // Writes the binder's values into the parameters carried by the event.
            Binder.Save(args.Parameters, this);
        }
        
        /// <summary>
        /// Handles the ActivityChanged event of the DecryptEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="AutoMate.Plugins.UI.ActivityChangedEventArgs"/> instance containing the event data.</param>
        private void DecryptEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The grid's ItemsSource is set in code, so it must be repointed whenever a new binder
            // arrives, or it would keep showing the old collection.
            Binder = args.Binder as DecryptBinder;
            recipientDataGrid.dataGrid.ItemsSource = Binder.RecipientsCollection;
            // Pushes the stored passphrase back into the password box, which no binding fills.
            txtPassphrase.Password = Binder.Passphrase;
            expFile.IsExpanded = true;
        }

        #endregion Events

        #region Functions

        /// <summary>
        /// Handles the Click event of the btnSelectKey control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSelectKey_Click(object sender, RoutedEventArgs e)
        {
            // Each keyring path is checked for being non-empty and then for existing on disk, with
            // errors shown against the ActionWindow; the dialog opens only when all four checks
            // pass.
            if (!Utilities.ValidateOutside(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing, ActionWindow))
                return;
            if (!Utilities.ValidateOutside(txtPublicKeyRing, File.Exists(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing, ActionWindow))
                return;
            if (!Utilities.ValidateOutside(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing, ActionWindow))
                return;
            if (!Utilities.ValidateOutside(txtSecretKeyRing, File.Exists(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing, ActionWindow))
                return;

            var keySelector = new KeySelector(txtPublicKeyRing.Text, txtSecretKeyRing.Text, true, false)
            {
                Owner = ActionWindow,
            };
            // The handlers are attached before ShowDialog, which blocks until the dialog closes;
            // chosen keys come back through UserKeyHandler.
            keySelector.UserKeyHandler += keySelector_UserKeyHandler;
            keySelector.UserKeyCancel += keySelector_UserKeyCancel;
            keySelector.ShowDialog();
        }

        /// <summary>
        /// Keys the selector_ user key cancel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        void keySelector_UserKeyCancel(object sender)
        {
            (sender as KeySelector).Close();
        }

        /// <summary>
        /// Keys the selector_ user key handler.
        /// </summary>
        /// <param name="keys">The keys.</param>
        void keySelector_UserKeyHandler(System.Collections.Generic.List<KeyData> keys)
        {
            // Each selected key adds a new Recipient with its User as KeyId; a key already in the
            // list is added again as another row.
            foreach (var key in keys)
            {
                var recipient = new Recipient
                {
                    KeyId = key.User
                };
                Binder.RecipientsCollection.Add(recipient);
            }
        }

        private void cmbContainerName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps repeated openings from piling up duplicate names.
            Binder.KeyContainerNames.Clear();

            // An unchecked or indeterminate (null) machine option falls back to the user-level
            // store.
            var level = rdbMachine.IsChecked ?? false ? ContainerLevel.CL_Machine : ContainerLevel.CL_User;
            foreach (var s in ContainerManager.EnumerateKeyContainers(level))
            {
                Binder.KeyContainerNames.Add(s);
            }
        }

        #endregion Functions
    }
}
