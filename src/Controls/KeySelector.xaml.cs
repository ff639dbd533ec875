namespace AutoMate.Plugins.Cryptography.UI.Controls
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using Org.BouncyCastle.Bcpg.OpenPgp;

    /// <summary>
    /// Interaction logic for KeySelector.xaml: lists the master keys of the pane's OpenPGP key
    /// rings and hands the ones the user picks to the pane.
    /// </summary>
    public partial class KeySelector : Window
    {
        public delegate void UserKeysHandler(List<KeyData> keys);

        public delegate void UserKeysCancel(object sender);

        /// <summary>
        /// Raised on OK with the picked keys.
        /// </summary>
        public event UserKeysHandler UserKeyHandler;

        /// <summary>
        /// Raised on Cancel with the selector as sender; the pane closes it.
        /// </summary>
        public event UserKeysCancel UserKeyCancel;

        /// <summary>
        /// Reads the key ring files, binary or ASCII-armoured, and lists the secret keys, the
        /// public keys or both.
        /// </summary>
        public KeySelector(string publicKeyRingPath, string secretKeyRingPath, bool showSecretKeys, bool showPublicKeys)
        {
            InitializeComponent();

            var keys = new List<KeyData>();
            if (showSecretKeys)
            {
                using (var stream = PgpUtilities.GetDecoderStream(File.OpenRead(secretKeyRingPath)))
                    keys.AddRange(new PgpSecretKeyRingBundle(stream).GetKeyRings().Select(ring => ToKeyData(ring.GetPublicKey())));
            }
            if (showPublicKeys)
            {
                using (var stream = PgpUtilities.GetDecoderStream(File.OpenRead(publicKeyRingPath)))
                    keys.AddRange(new PgpPublicKeyRingBundle(stream).GetKeyRings().Select(ring => ToKeyData(ring.GetPublicKey())));
            }
            lstKeys.ItemsSource = keys;
        }

        private static KeyData ToKeyData(PgpPublicKey key)
        {
            return new KeyData
            {
                User = key.GetUserIds().FirstOrDefault(),
                Key = key.KeyId.ToString("X16", CultureInfo.InvariantCulture),
                Bits = key.BitStrength.ToString(CultureInfo.InvariantCulture)
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (UserKeyHandler != null)
                UserKeyHandler(lstKeys.SelectedItems.Cast<KeyData>().ToList());
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (UserKeyCancel != null)
                UserKeyCancel(this);
        }
    }
}
