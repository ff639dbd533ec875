namespace AutoMate.Resources.Plugins.Cryptography
{
    /// <summary>
    /// The messages the panes show when a step is not filled in as it must be.
    /// </summary>
    public static class R
    {
        public const string ErrorCryptographyMissingContainerName = "Enter the name of the key container.";
        public const string ErrorCryptographyMissingDataset = "Enter the name of the dataset.";
        public const string ErrorCryptographyMissingDestination = "Enter the destination.";
        public const string ErrorCryptographyMissingKeyEmail = "Enter the e-mail address of the key.";
        public const string ErrorCryptographyMissingPassphrase = "Enter the passphrase.";
        public const string ErrorCryptographyMissingPrivateKeyFile = "Enter the private key file.";
        public const string ErrorCryptographyMissingPublicKeyFile = "Enter the public key file.";
        public const string ErrorCryptographyMissingPublicKeyRing = "Enter an existing public key ring file.";
        public const string ErrorCryptographyMissingRecipient = "Add at least one recipient.";
        public const string ErrorCryptographyMissingSecretKeyRing = "Enter an existing secret key ring file.";
        public const string ErrorCryptographyMissingSignatureFile = "Enter the signature file.";
        public const string ErrorCryptographyMissingSigner = "Add at least one signer.";
        public const string ErrorCryptographyMissingSource = "Enter the source.";
        public const string ErrorCryptographyWrongPassphrase = "The passphrase cannot be made of spaces only.";
    }
}
