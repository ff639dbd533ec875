using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using AutoMate.Plugins.Cryptography.UI.Controls;
using System.IO;


namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    /// <summary>
    /// Interaction logic for SignEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(SignActivity))]
    public partial class SignEditor : AutoMate.Plugins.UI.WPF.ActivityPropertyPane
    {
        /// <summary>
        /// This Property defines the Default Extension name to be applied
        /// in case when the Sign data is going to be Self-Extrable mode.
        /// </summary>
        public const string Default_ExeExtention = ".exe";


        /// <summary>
        /// Gets or sets binder.
        /// </summary>
        /// <value>
        /// The binder.
        /// </value>
        public SignBinder Binder
        {
            get
            {
                return DataContext as SignBinder;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignEditor"/> class.
        /// </summary>
        public SignEditor()
        {
            InitializeComponent();
            signDataGrid.ShowPassphraseColumn = true;
            signDataGrid.ParentPropertyPane = this;
            ActivityChanged += SignEditor_ActivityChanged;
            ActivityChanging += SignEditor_ActivityChanging;
            ActivityValidating += SignEditor_ActivityValidating;
        }

        #region Events

        /// <summary>
        /// Handles the Validating event of the SignEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="AutoMate.Plugins.UI.ActivityValidateEventArgs"/> instance containing the event data.</param>
        private void SignEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Start as invalid so that any early return leaves the activity rejected. Only the
            // final line marks it valid.
            args.IsValid = false;
            if (!Validate(txtSource, !string.IsNullOrEmpty(txtSource.Text), R.ErrorCryptographyMissingSource))
                return;
            if (!Validate(txtDestination, !string.IsNullOrEmpty(txtDestination.Text), R.ErrorCryptographyMissingDestination))
                return;
            // Signing always needs both key rings. Only emptiness is checked here, while the
            // Select key button also checks that the files exist.
            if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing))
                return;
            if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing))
                return;
            // At least one signer is required.
            if (Binder.SignersCollection.Count <= 0)
            {
                // The Signature expander is opened so the signer grid is visible when its error is
                // shown. ValidatePlain is given false, so the error always appears here.
                signatureExpander.IsExpanded = true;
                if (!ValidatePlain(signDataGrid, false, R.ErrorCryptographyMissingSigner))
                    return;
            }

            args.IsValid = true;
        }

        /// <summary>
        /// ActivityChanging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void SignEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Unlike the decrypt editor, there is no password field to copy by hand, so saving is
            // delegated directly to the binder.
            Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Handles ActivityChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void SignEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The binder must be assigned before the grid is pointed at its SignersCollection.
            Binder = args.Binder as SignBinder;
            signDataGrid.dataGrid.ItemsSource = Binder.SignersCollection;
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
            // Both key rings are checked for being empty before File.Exists is called, because the
            // key selector opens both files.
            if (!Validate(txtPublicKeyRing, !string.IsNullOrEmpty(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing))
                return;
            if (!Validate(txtPublicKeyRing, File.Exists(txtPublicKeyRing.Text), R.ErrorCryptographyMissingPublicKeyRing))
                return;
            if (!Validate(txtSecretKeyRing, !string.IsNullOrEmpty(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing))
                return;
            if (!Validate(txtSecretKeyRing, File.Exists(txtSecretKeyRing.Text), R.ErrorCryptographyMissingSecretKeyRing))
                return;

            // The selector opens modally, owned by the action window. Chosen keys arrive through
            // UserKeyHandler.
            var keySelector = new KeySelector(txtPublicKeyRing.Text, txtSecretKeyRing.Text, true, false)
            {
                Owner = ActionWindow,
            };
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
            // Each selected key is appended as a new signer. Picking the same key again adds a
            // second entry.
            foreach (var key in keys)
            {
                var signer = new Signer
                {
                    KeyId = key.User
                };
                Binder.SignersCollection.Add(signer);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbSignType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbSignType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This cast assumes the order of cmbSignType's items matches the SignType members.
            var selectedType = (SignType)cmbSignType.SelectedIndex;
            if (selectedType == SignType.Default)
            {
                // With the Default sign type, neither a self-extracting file nor a TAR archive is
                // offered. Both boxes are disabled and cleared.
                chbMakeSelfExtractableFile.IsEnabled = false;
                // Changing IsChecked from true to false raises Unchecked, which also clears a
                // ".exe" extension.
                chbMakeSelfExtractableFile.IsChecked = false;
                chbMakeTARArchive.IsEnabled = false;
                chbMakeTARArchive.IsChecked = false;
                // The extension is cleared only when it is exactly ".exe", ignoring case. Any
                // other extension the user typed is kept.
                if (!string.IsNullOrEmpty(txtAppendExtention.Text)
                    && txtAppendExtention.Text.Equals(Default_ExeExtention, StringComparison.InvariantCultureIgnoreCase))
                {
                    txtAppendExtention.Text = string.Empty;
                }
            }
            else if (selectedType == SignType.None)
            {
                // With SignType.None, a self-extracting file is allowed but a TAR archive is not.
                chbMakeSelfExtractableFile.IsEnabled = true;
                chbMakeTARArchive.IsEnabled = false;
                chbMakeTARArchive.IsChecked = false;
            }
            else
            {
                // Every other sign type allows both options. Their checked states are left as they
                // are.
                chbMakeSelfExtractableFile.IsEnabled = true;
                chbMakeTARArchive.IsEnabled = true;
            }
        }

        /// <summary>
        /// Handles the Checked event of the chbMakeSelfExtractableFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void chbMakeSelfExtractableFile_Checked(object sender, RoutedEventArgs e)
        {
            // Any extension already typed is replaced with ".exe".
            txtAppendExtention.Text = Default_ExeExtention;
        }

        /// <summary>
        /// Handles the Unchecked event of the chbMakeSelfExtractableFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void chbMakeSelfExtractableFile_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only the ".exe" set by the Checked handler is removed. A custom extension survives
            // unchecking.
            if (!string.IsNullOrEmpty(txtAppendExtention.Text)
                && txtAppendExtention.Text.Equals(Default_ExeExtention, StringComparison.InvariantCultureIgnoreCase))
            {
                txtAppendExtention.Text = string.Empty;
            }
        }

        #endregion Functions
   }
}
