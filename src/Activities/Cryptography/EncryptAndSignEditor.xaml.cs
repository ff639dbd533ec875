/*
 * An editor pane for an encrypt-and-sign activity that keeps a binder as its DataContext and shows
 * the binder's recipient and signer collections in two key grids. When the activity changes, the
 * binder is attached, the grids are pointed at its collections and the passphrase box is restored.
 * While the activity is changing, the passphrase is copied back and the binder saves. Validation
 * runs its checks in order and stops at the first failure. The key selector dialogs append the
 * chosen keys to one of the two collections.
 */
namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    using AutoMate.Plugins.Cryptography.Binders.Cryptography;
    using AutoMate.Plugins.Cryptography.Data;
    using AutoMate.Plugins.Cryptography.UI.Controls;
    using AutoMate.Plugins.UI;
    using AutoMate.Plugins.UI.WPF.Controls;
    using AutoMate.Resources.Plugins.Cryptography;
    using System.Windows;
    using System.Windows.Controls;

    [ActivityPresentation(Presents = typeof(AutoMate.Plugins.Cryptography.Activities.Cryptography.EncryptAndSignActivity))]
    public partial class EncryptAndSignEditor
    {
        /// <summary>
        /// Checking the self-extractable box writes this extension. Unchecking clears the field
        /// only while it still equals this value, ignoring case, so an extension the user typed
        /// survives.
        /// </summary>
        public const string Default_ExeExtention = ".exe";

        public EncryptAndSignEditor()
        {
            InitializeComponent();

            // The second grid column holds the passphrase and is hidden for recipients but shown
            // for signers. ParentPropertyPane lets a grid's text-box button open this pane's
            // expression builder.
            this.recipientDataGrid.ShowPassphraseColumn = false;
            this.recipientDataGrid.ParentPropertyPane = this;
            this.signDataGrid.ShowPassphraseColumn = true;
            this.signDataGrid.ParentPropertyPane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(EncryptAndSignEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(EncryptAndSignEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(EncryptAndSignEditor_ActivityValidating);
        }

        /// <summary>
        /// This hides the base Binder. It reads DataContext through an `as` cast, so it yields null
        /// when DataContext holds another type.
        /// </summary>
        public new EncryptAndSignBinder Binder
        {
            get { return this.DataContext as EncryptAndSignBinder; }
            set { this.DataContext = value; }
        }

        private void EncryptAndSignEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid starts false so that every early return leaves the activity invalid. Only
            // reaching the last line marks it valid.
            args.IsValid = false;

            if (this.Validate(this.txtSource, !string.IsNullOrEmpty(this.txtSource.Text), R.ErrorCryptographyMissingSource) == false) return;
            if (this.Validate(this.txtDestination, !string.IsNullOrEmpty(this.txtDestination.Text), R.ErrorCryptographyMissingDestination) == false) return;
            if (this.Validate(this.txtPublicKeyRing, !string.IsNullOrEmpty(this.txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing) == false) return;
            if (this.Validate(this.txtSecretKeyRing, !string.IsNullOrEmpty(this.txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing) == false) return;

            // With no recipients and the box explicitly unchecked, the check is forced to fail
            // with the missing-passphrase error. A null (indeterminate) IsChecked matches neither
            // this branch nor the next.
            if (Binder.RecipientsCollection.Count == 0 && (chbUsePassphrase.IsChecked == false))
            {
                if (this.Validate(this.pwPassphrase, false, R.ErrorCryptographyMissingPassphrase) == false) return;
            }

            // With no recipients and the box checked, an empty password such as "" gives the
            // missing-passphrase error.
            if (Binder.RecipientsCollection.Count == 0 && (chbUsePassphrase.IsChecked == true))
            {
                if (string.IsNullOrEmpty(pwPassphrase.Password))
                {
                    if (this.Validate(this.pwPassphrase, false, R.ErrorCryptographyMissingPassphrase) == false) return;
                }
            }

            // This runs whatever the recipient count. With the box checked, a whitespace-only
            // password such as "   " gives the wrong-passphrase error. It also catches an empty
            // password when recipients exist, because the earlier branches skip that case.
            if (chbUsePassphrase.IsChecked == true)
            {
                if (string.IsNullOrWhiteSpace(pwPassphrase.Password))
                {
                    if (this.Validate(this.pwPassphrase, false, R.ErrorCryptographyWrongPassphrase) == false) return;
                }
            }
            args.IsValid = true;
        }

        private void EncryptAndSignEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The PasswordBox value is copied to the binder by hand here, and only when
            // UsePassphrase is true. Otherwise Binder.Passphrase keeps whatever it held before
            // Save.
            if (Binder.UsePassphrase) Binder.Passphrase = pwPassphrase.Password;
            this.Binder.Save(args.Parameters, this);
        }

        private void EncryptAndSignEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as EncryptAndSignBinder;
            // The grids display the binder's own collections. Keys added by the selector handlers,
            // and rows removed by a grid's delete command, therefore change the binder directly.
            this.recipientDataGrid.dataGrid.ItemsSource = this.Binder.RecipientsCollection;
            this.signDataGrid.dataGrid.ItemsSource = this.Binder.SignersCollection;
            // This mirrors the save step: the password is restored only when UsePassphrase is set.
            if (this.Binder.UsePassphrase) this.pwPassphrase.Password = Binder.Passphrase;
            this.expFile.IsExpanded = true;
        }

        private void chbMakeSelfExtractableFile_Checked(object sender, RoutedEventArgs e)
        {
            this.txtAppendExtention.Text = Default_ExeExtention;
        }

        private void chbMakeSelfExtractableFile_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtAppendExtention.Text) && this.txtAppendExtention.Text.Equals(Default_ExeExtention, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.txtAppendExtention.Text = string.Empty;
            }
        }

        /// <summary>
        /// Show key selector for Recipient.
        /// </summary>
        private void btnSelectRecipient_Click(object sender, RoutedEventArgs e)
        {
            // Recipients choose from public keys only, and the selection goes to
            // RecipientsCollection.
            OpenKeySelector(false, true, true);
        }

        /// <summary>
        /// Show key selector for signers.
        /// </summary>
        private void btnSelectSigner_Click(object sender, RoutedEventArgs e)
        {
            // Signers choose from secret keys only, and the selection goes to SignersCollection.
            OpenKeySelector(true, false, false);
        }

        /// <summary>
        /// Opens the key selector.
        /// </summary>
        /// <param name="showSecretKeys">if set to <c>true</c> [show secret keys].</param>
        /// <param name="showPublicKeys">if set to <c>true</c> [show public keys].</param>
        /// <param name="isRecipient">if set to <c>true</c> [is recipient].</param>
        private void OpenKeySelector(bool showSecretKeys, bool showPublicKeys, bool isRecipient)
        {
            // Each key ring path must be non-empty and must name an existing file. Both checks on
            // a ring report the same error. The first failing check returns before any dialog is
            // created.
            if (Utilities.ValidateOutside(this.txtPublicKeyRing, !string.IsNullOrEmpty(this.txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing, this.ActionWindow) == false) return;
            if (Utilities.ValidateOutside(this.txtPublicKeyRing, System.IO.File.Exists(this.txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing, this.ActionWindow) == false) return;
            if (Utilities.ValidateOutside(this.txtSecretKeyRing, !string.IsNullOrEmpty(this.txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing, this.ActionWindow) == false) return;
            if (Utilities.ValidateOutside(this.txtSecretKeyRing, System.IO.File.Exists(this.txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing, this.ActionWindow) == false) return;

            KeySelector keySelector = new KeySelector(this.txtPublicKeyRing.Text, this.txtSecretKeyRing.Text, showSecretKeys, showPublicKeys);

            // The owner is set before the modal ShowDialog. isRecipient picks which collection the
            // chosen keys fill.
            keySelector.Owner = this.ActionWindow;
            if (isRecipient)
                keySelector.UserKeyHandler += new KeySelector.UserKeysHandler(keySelector_UserKeyHandlerRecipient);
            else
                keySelector.UserKeyHandler += new KeySelector.UserKeysHandler(keySelector_UserKeyHandlerSigner);

            // On cancel, the handler closes the dialog that raised the event.
            keySelector.UserKeyCancel += new KeySelector.UserKeysCancel(keySelector_UserKeyCancel);
            keySelector.ShowDialog();
        }

        /// <summary>
        /// Handles the UserKeyCancel event of the keySelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void keySelector_UserKeyCancel(object sender)
        {
            (sender as KeySelector).Close();
        }

        /// <summary>
        /// Handles the UserKeyHandler event of the keySelector control.
        /// </summary>
        /// <param name="keys">The selected keys.</param>
        private void keySelector_UserKeyHandlerRecipient(System.Collections.Generic.List<KeyData> keys)
        {
            Recipient recipient;
            foreach (KeyData key in keys)
            {
                // Each selected key becomes a new Recipient whose KeyId is the key's User.
                // Existing entries are not checked, so picking the same key twice adds two rows.
                recipient = new Recipient();
                recipient.KeyId = key.User;
                Binder.RecipientsCollection.Add(recipient);
            }

        }

        /// <summary>
        /// Handles the UserKeyHandler event of the keySelector control.
        /// </summary>
        /// <param name="keys">The selected keys.</param>
        private void keySelector_UserKeyHandlerSigner(System.Collections.Generic.List<KeyData> keys)
        {
            Signer signer;
            foreach (KeyData key in keys)
            {
                // Each selected key becomes a new Signer with KeyId set from User, added without
                // any duplicate check.
                signer = new Signer();
                signer.KeyId = key.User;
                Binder.SignersCollection.Add(signer);
            }
        }
    }
}
