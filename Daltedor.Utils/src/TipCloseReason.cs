namespace Daltedor.Utils
{
    /// <summary>
    /// How an InfoTip was closed; None when it was closed without the user choosing anything.
    /// </summary>
    public enum TipCloseReason
    {
        None,
        CloseButton,
        ActionButton,
        Link
    }
}
