namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// Success is first, so an unset status reads as success.
    /// </summary>
    public enum OperationStatus
    {
        Success,
        Failed,
        Canceled,

        // Other name the callers use.
        Ok = Success
    }
}
