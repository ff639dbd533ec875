/*
 * Provides the editor for a VerifyActivity, including a grid of expected signers. ActivityChanged
 * takes the binder from the event, points the grid at its SignersCollection and expands the file
 * section. ActivityChanging saves the editor's values through the binder, and validation checks
 * the required inputs. The select-key button opens a KeySelector over the two key ring files and
 * appends one Signer per chosen key.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using AutoMate.Plugins.Cryptography.UI.Controls;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;
using AutoMate.Utilities.v10;

#endregion

namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    /// <summary>
    ///     Interaction logic for VerifyEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof (VerifyActivity))]
    public partial class VerifyEditor
    {
        #region Constructors

        public VerifyEditor()
        {
            InitializeComponent();
            signDataGrid.ShowPassphraseColumn = false;
            signDataGrid.ParentPropertyPane = this;

            // The attribute sets no AutowireBinder, so Binder is assigned only in the
            // ActivityChanged handler. The changing, validating and key handlers all dereference
            // Binder and rely on that handler having run.
            ActivityChanged += VerifyEditor_ActivityChanged;
            ActivityChanging += VerifyEditor_ActivityChanging;
            ActivityValidating += VerifyEditor_ActivityValidating;
        }

        #endregion

        public VerifyBinder Binder
        {
            get
            {
                return DataContext as VerifyBinder;
            }
            set
            {
                DataContext = value;
            }
        }

        private void VerifyEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            if (!Validate(txtSource, !string.IsNullOrEmpty(txtSource.Text), R.ErrorCryptographyMissingSource)) return;
            if (!Validate(txtDataset, !string.IsNullOrEmpty(txtDataset.Text), R.ErrorCryptographyMissingDataset)) return;
            if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing)) return;
            if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing)) return;

            // The combo's selected index is cast straight to SignType, so the item order must
            // match the enum values.
            var signType = (SignType)cmbSignType.SelectedIndex;
            if (signType == SignType.DetachedSignature)
            {
                // A signature file is required only for detached signatures.
                if (!Validate(txtSignatureFile, !string.IsNullOrEmpty(txtSignatureFile.Text), R.ErrorCryptographyMissingSignatureFile)) return;
            }

            // The signer check runs only when auto-verify is explicitly unchecked (null skips it)
            // and no signers exist. ValidatePlain is passed false, so it fails then. For example,
            // with auto-verify unchecked, 0 signers are rejected and 1 signer passes.
            if (chbAutoVerify.IsChecked == false)
                if (Binder.SignersCollection.Count <= 0)
                    if (!ValidatePlain(signDataGrid, false, R.ErrorCryptographyMissingSigner)) return;

            args.IsValid = true;
        }

        private void VerifyEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Writes the editor's current values into the event's parameters.
            Binder.Save(args.Parameters, this);
        }

        private void VerifyEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as VerifyBinder;

            // The grid shows the same collection that keySelector_UserKeyHandler adds to.
            signDataGrid.dataGrid.ItemsSource = Binder.SignersCollection;

            expFile.IsExpanded = true;
        }

        private void btnSelectKey_Click(object sender, RoutedEventArgs e)
        {
            // Each key ring is checked for text before its existence on disk. An empty box and a
            // missing file report the same message.
            if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing)) return;
            if (!Validate(txtPublicKeyRing, System.IO.File.Exists(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing)) return;
            if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing)) return;
            if (!Validate(txtSecretKeyRing, System.IO.File.Exists(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing)) return;

            // The KeySelector opens over both ring paths. ShowDialog blocks until it closes, and
            // the two handlers below react to the user's choice or cancellation.
            var keySelector = new KeySelector(txtPublicKeyRing.Text, txtSecretKeyRing.Text, false, true);
            keySelector.Owner = ActionWindow;
            keySelector.UserKeyHandler += keySelector_UserKeyHandler;
            keySelector.UserKeyCancel += keySelector_UserKeyCancel;
            keySelector.ShowDialog();
        }

        /// <summary>
        /// The sender is the KeySelector that raised cancel, and it is closed here.
        /// </summary>
        private void keySelector_UserKeyCancel(object sender)
        {
            (sender as KeySelector).Close();
        }

        private void keySelector_UserKeyHandler(List<KeyData> keys)
        {
            // Each chosen key becomes a new Signer identified by its User. Keys are not checked
            // against existing signers, so picking the same key again adds another row.
            foreach (var key in keys)
            {
                var newSigner = new Signer();
                newSigner.KeyId = key.User;

                Binder.SignersCollection.Add(newSigner);
            }
        }
    }
}
