namespace AutoMate.Plugins.Cryptography.Actions
{
    /// <summary>
    /// How a file is signed; the order is that of the panes' "Sign type" items.
    /// </summary>
    public enum SignType
    {
        Default,
        None,
        DetachedSignature
    }
}
