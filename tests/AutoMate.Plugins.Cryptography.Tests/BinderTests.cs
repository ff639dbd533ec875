/*
 * Checks that each action binder survives a save-and-reopen round trip. Each fact sets values on a
 * binder built from an empty step, fills the shared file and signing values through Files and
 * Signing, and adds key rows. Reopen then saves into a fresh dictionary, builds the same binder
 * type from it, and compares the two property dumps that Values produces. Values also fails on any
 * writable property left at its default and on any empty key list, so a value the test forgot to
 * set is caught. The last fact checks that saving again over the same dictionary drops removed
 * rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AutoMate.Plugins.Cryptography.Actions;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using Xunit;

namespace AutoMate.Plugins.Cryptography.Tests
{
    /// <summary>
    /// A pane's values reach the step through its binder's Save, and a reopened step shows them
    /// through a binder made from the saved parameters.
    /// </summary>
    public class BinderTests
    {
        /// <summary>
        /// Binders are built from this empty dictionary as a step with no saved parameters; the
        /// tests save into dictionaries of their own rather than into this one.
        /// </summary>
        private static readonly Dictionary<string, string> NewStep = new Dictionary<string, string>();

        [Fact]
        public void CreateValuesComeBack()
        {
            Reopen(new CreateBinder(NewStep) { ContainerName = "keys", MachineLevel = true, KeySize = 4096 });
        }

        [Fact]
        public void DeleteValuesComeBack()
        {
            Reopen(new DeleteBinder(NewStep) { ContainerName = "keys", MachineLevel = true });
        }

        [Fact]
        public void GenerateKeyFilesValuesComeBack()
        {
            Reopen(new GenerateKeyFilesBinder(NewStep)
            {
                ContainerName = "keys", MachineLevel = true, PublicKeyFile = @"c:\pub.key", OverwritePublicKeyFile = true,
                PrivateKeyFile = @"c:\prv.key", OverwritePrivateKeyFile = true
            });
        }

        [Fact]
        public void DecryptValuesComeBack()
        {
            var binder = Files(new DecryptBinder(NewStep)
            {
                EncryptionType = LegacyEncryptType.SMIME, SymmetricAlgorithm = "AES256", KeyEmail = "a@example.org",
                Passphrase = "secret", DecryptUsing = CryptMode.PrivateKeyFile, ContainerName = "keys", MachineLevel = true,
                PrivateKeyFile = @"c:\prv.key", ExtractTarArchive = true, RemoveExtension = ".pgp"
            });
            // Values asserts that every key list is non-empty, so each binder's key collections
            // need at least one row before Reopen.
            binder.RecipientsCollection.Add(new Recipient { KeyId = "Alice <alice@example.org>", Passphrase = "a" });

            // The drop-down is filled only when it opens, so the saved name is listed until then.
            Assert.Equal(new[] { "keys" }, Reopen(binder).KeyContainerNames);
        }

        [Fact]
        public void DecryptAndVerifyValuesComeBack()
        {
            var binder = Files(new DecryptAndVerifyBinder(NewStep)
            {
                Passphrase = "secret", AutoVerify = true, ExtractTarArchive = true, RemoveExtension = ".pgp"
            });
            binder.RecipientsCollection.Add(new Recipient { KeyId = "Alice", Passphrase = "a" });
            // Values compares its lists in order, so the two signers must come back as Bob then
            // Carol.
            binder.SignersCollection.Add(new Signer { KeyId = "Bob" });
            binder.SignersCollection.Add(new Signer { KeyId = "Carol" });
            Reopen(binder);
        }

        [Fact]
        public void EncryptAndSignValuesComeBack()
        {
            // Signing calls Files first, so this binder carries the file values, the signing
            // values and the values set here.
            var binder = Signing(new EncryptAndSignBinder(NewStep)
            {
                UsePassphrase = true, Passphrase = "secret", SymmetricAlgorithm = "CAST5", ProtectionLevel = "High", InputText = true
            });
            binder.RecipientsCollection.Add(new Recipient { KeyId = "Alice" });
            Reopen(binder);
        }

        [Fact]
        public void SignValuesComeBack()
        {
            Reopen(Signing(new SignBinder(NewStep) { SignType = SignType.DetachedSignature }));
        }

        [Fact]
        public void VerifyValuesComeBack()
        {
            var binder = Files(new VerifyBinder(NewStep)
            {
                SignType = SignType.None, SignatureFile = @"c:\file.sig", AutoVerify = true, ExtractTarArchive = true, RemoveExtension = ".sig"
            });
            binder.SignersCollection.Add(new Signer { KeyId = "Bob" });
            Reopen(binder);
        }

        [Fact]
        public void RemovedRowsDoNotComeBackWhenSavedOverTheOldParameters()
        {
            var binder = new SignBinder(NewStep);
            binder.SignersCollection.Add(new Signer { KeyId = "Bob" });
            binder.SignersCollection.Add(new Signer { KeyId = "Carol" });
            var parameters = new Dictionary<string, string>();
            // The first save writes both signer rows into the dictionary.
            binder.Save(parameters, null);

            binder.SignersCollection.RemoveAt(0);
            // Saving the one remaining row into the same dictionary must clear the rows saved
            // before; otherwise Bob would come back on reopening.
            binder.Save(parameters, null);

            Assert.Equal(new[] { "Carol" }, new SignBinder(parameters).SignersCollection.Select(s => s.KeyId));
        }

        private static T Files<T>(T binder) where T : FileBinder
        {
            binder.Source = @"c:\in.txt";
            binder.Destination = @"c:\out";
            binder.Dataset = "files";
            binder.PublicKeyRing = @"c:\pubring.gpg";
            binder.SecretKeyRing = @"c:\secring.gpg";
            // Each flag is set to true because false is its default, which Values would reject.
            binder.UseNewFeatures = binder.UseOldPackets = binder.IfNewerThan = binder.IfOlderThan = binder.OverwriteIfExists = true;
            return binder;
        }

        private static T Signing<T>(T binder) where T : SigningBinder
        {
            Files(binder);
            // This signer row is added on top of any rows the caller adds later, as in
            // EncryptAndSignValuesComeBack.
            binder.SignersCollection.Add(new Signer { KeyId = "Bob", Passphrase = "b" });
            binder.HashAlgorithm = "SHA256";
            binder.CompressionAlgorithm = "ZLIB";
            binder.ArmorData = binder.TextCompatibilityMode = binder.MakeTarArchive = binder.MakeSelfExtractableFile = true;
            binder.AppendExtension = ".exe";
            return binder;
        }

        /// <summary>
        /// Saves the binder, makes one from the saved parameters as the host does when the step is
        /// reopened, and checks that all its values came back. Every value the test set must be
        /// away from its default, so that none goes unchecked.
        /// </summary>
        private static T Reopen<T>(T binder) where T : ActivityBinder
        {
            var parameters = new Dictionary<string, string>();
            binder.Save(parameters, null);
            // The binder type is built through its constructor that takes the saved dictionary,
            // which is how reopening a step is mimicked here.
            var reopened = (T)Activator.CreateInstance(typeof(T), parameters);

            // Both lists come from GetProperties on the same type, so their entries line up and
            // compare in the same order.
            Assert.Equal(Values(binder), Values(reopened));
            return reopened;
        }

        private static List<string> Values(ActivityBinder binder)
        {
            var values = new List<string>();
            foreach (var property in binder.GetType().GetProperties())
            {
                var value = property.GetValue(binder);
                // Key lists are dumped row by row as "Name: KeyId / Passphrase", so a lost
                // passphrase or a reordered row shows up as a difference.
                if (value is IEnumerable<LegacyKey> keys)
                {
                    Assert.NotEmpty(keys);
                    values.AddRange(keys.Select(k => property.Name + ": " + k.KeyId + " / " + k.Passphrase));
                }
                else if (property.CanWrite)
                {
                    // The default is a new instance for value types (0, false, or an enum's zero
                    // value) and null for reference types; for example KeySize = 4096 passes and
                    // is dumped as "KeySize = 4096".
                    Assert.NotEqual(property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null, value);
                    values.Add(property.Name + " = " + value);
                }
            }
            return values;
        }
    }
}
