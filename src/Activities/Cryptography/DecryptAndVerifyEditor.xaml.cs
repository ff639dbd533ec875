/*
 * Backs the editor pane of the decrypt-and-verify activity. It loads a binder when the activity
 * changes, copies the passphrase back and saves before a change, and checks the required fields on
 * validation. Both key-ring paths must name existing files before the modal key selector opens.
 * Keys picked there become rows in the recipient or signer grid, and since those grids use the
 * binder's collections as item sources, each addition lands directly in the binder.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using AutoMate.Plugins.Cryptography.UI.Controls;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;

namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
	/// <summary>
	/// Interaction logic for DecryptAndVerifyEditor.xaml
	/// </summary>
    [ActivityPresentation(Presents = typeof(DecryptAndVerifyActivity))]
    public partial class DecryptAndVerifyEditor
 	{
		public DecryptAndVerifyEditor()
		{
			InitializeComponent();

		    // The recipient grid, filled from secret keys, shows a passphrase column; the signer
		    // grid, filled from public keys, hides it.
		    recipientDataGrid.ShowPassphraseColumn = true;
            recipientDataGrid.ParentPropertyPane = this;
		    signDataGrid.ShowPassphraseColumn = false;
            signDataGrid.ParentPropertyPane = this;

            ActivityChanged += DecryptAndVerifyEditor_ActivityChanged;
			ActivityChanging += DecryptAndVerifyEditor_ActivityChanging;
            ActivityValidating += DecryptAndVerifyEditor_ActivityValidating;
		}

	    /// <summary>
	    /// Reads the DataContext as the binder, giving null when the context is unset or of another
	    /// type; setting it rebinds the XAML to the new binder.
	    /// </summary>
	    public DecryptAndVerifyBinder Binder
	    {
            get { return DataContext as DecryptAndVerifyBinder; }
            set { DataContext = value; }
	    }

        private void DecryptAndVerifyEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so every early return reports failure; only passing all checks
            // reaches the assignment to true.
            args.IsValid = false;
            // Required text fields are checked in order: source, destination, dataset, public key
            // ring, secret key ring. Only the first empty one is reported.
            if (!Validate(txtSource, !string.IsNullOrEmpty(txtSource.Text), R.ErrorCryptographyMissingSource))
                return;

            if (!Validate(txtDestination, !string.IsNullOrEmpty(txtDestination.Text), R.ErrorCryptographyMissingDestination))
                return;

            if (!Validate(txtDataset, !string.IsNullOrEmpty(txtDataset.Text), R.ErrorCryptographyMissingDataset))
                return;

            if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing))
                return;

            if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing))
                return;

            // An empty passphrase is allowed, and so is one like " a " that has a non-space
            // character. One made only of whitespace, such as three spaces, is rejected.
            if (!string.IsNullOrEmpty(txtPassphrase.Password))
            {
                if (string.IsNullOrWhiteSpace(txtPassphrase.Password))
                {
                    if (!Validate(txtPassphrase, false, R.ErrorCryptographyWrongPassphrase))
                        return;
                }
            }

            args.IsValid = true;
        }

		private void DecryptAndVerifyEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// The password box is not bound to the binder, so its value is copied in by hand
			// before Save writes the parameters.
			Binder.Passphrase = txtPassphrase.Password;
			Binder.Save(args.Parameters, this);
		}

		private void DecryptAndVerifyEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// The passphrase box and both grid item sources are set in code from the new binder,
			// so they follow each activity change.
			Binder = args.Binder as DecryptAndVerifyBinder;
			txtPassphrase.Password = Binder.Passphrase;
            recipientDataGrid.dataGrid.ItemsSource = Binder.RecipientsCollection;
            signDataGrid.dataGrid.ItemsSource = Binder.SignersCollection;

            // Opens the file section each time an activity loads.
            expFile.IsExpanded = true;
		}

        private void OpenKeySelector(bool showSecretKeys, bool showPublicKeys, bool isRecipient)
        {
            // Each key ring must be non-empty and then point to an existing file. On any failure,
            // ValidateOutside expands and shows the field, and this method returns without opening
            // the selector.
            if (
                !
                    Utilities.ValidateOutside(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text),
                                              R.ErrorCryptographyMissingPublicKeyRing,
                                              ActionWindow))
                return;

            if (
                !
                    Utilities.ValidateOutside(txtPublicKeyRing, File.Exists(txtPublicKeyRing.Text),
                                              R.ErrorCryptographyMissingPublicKeyRing,
                                              ActionWindow))
                return;

            if (
                !
                    Utilities.ValidateOutside(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text),
                                              R.ErrorCryptographyMissingSecretKeyRing,
                                              ActionWindow))
                return;

            if (
                !
                    Utilities.ValidateOutside(txtSecretKeyRing, File.Exists(txtSecretKeyRing.Text),
                                              R.ErrorCryptographyMissingSecretKeyRing,
                                              ActionWindow))
                return;

            // The selector gets both ring paths; the two flags choose whether secret or public
            // keys are listed, and isRecipient picks which collection receives the chosen keys.
            var keySelector = new KeySelector(txtPublicKeyRing.Text, txtSecretKeyRing.Text, showSecretKeys, showPublicKeys);
            keySelector.Owner = ActionWindow;
            if (isRecipient)
                keySelector.UserKeyHandler += keySelector_UserKeyHandlerRecipient;
            else
                keySelector.UserKeyHandler += keySelector_UserKeyHandlerSigner;
            keySelector.UserKeyCancel += keySelector_UserKeyCancel;

            // ShowDialog blocks until the selector closes, so the handlers subscribed above run
            // while it is open.
            keySelector.ShowDialog();
        }

        /// <summary>
        /// Closes the selector on cancel; no keys are added.
        /// </summary>
        private void keySelector_UserKeyCancel(object sender)
        {
            (sender as KeySelector).Close();
        }

        /// <summary>
        /// Each chosen key becomes a new recipient whose KeyId is the key's User value. Nothing
        /// checks for duplicates, so picking a key already listed adds it again.
        /// </summary>
        private void keySelector_UserKeyHandlerRecipient(List<KeyData> keys)
        {
            Recipient recipient;
            foreach (var key in keys)
            {
                recipient = new Recipient();
                recipient.KeyId = key.User;
                Binder.RecipientsCollection.Add(recipient);
            }
        }

        /// <summary>
        /// Works like the recipient handler but fills the signer collection.
        /// </summary>
        private void keySelector_UserKeyHandlerSigner(List<KeyData> keys)
        {
            Signer signer;
            foreach (var key in keys)
            {
                signer = new Signer();
                signer.KeyId = key.User;
                Binder.SignersCollection.Add(signer);
            }
        }

        private void btnSelectKeyRecipient_Click(object sender, RoutedEventArgs e)
        {
            // show recipient private keys
            OpenKeySelector(true, false, true);
        }

        private void btnSelectKeySigner_Click(object sender, RoutedEventArgs e)
        {
            // show signer public keys
            OpenKeySelector(false, true, false);
        }
		
 	}
}
