namespace Obvaro.SDK
{
    /// <summary>
    /// An upload item that is an Outlook message.
    /// </summary>
    public interface IUploadMailData : IUploadItemData
    {
        /// <summary>The message is an attachment of another message.</summary>
        bool IsAttachment { get; set; }

        /// <summary>The message is rights-protected.</summary>
        bool Restricted { get; }

        /// <summary>Outlook's identity of the message.</summary>
        string UniqueID { get; }
    }
}
