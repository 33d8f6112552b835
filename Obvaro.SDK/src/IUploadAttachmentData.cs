namespace Obvaro.SDK
{
    /// <summary>
    /// An upload item that is an attachment of an Outlook message.
    /// </summary>
    public interface IUploadAttachmentData : IUploadItemData
    {
    }
}
