using com.daltedor.contentlibrary;

namespace Obvaro.SDK
{
    /// <summary>
    /// Where an upload item goes in SharePoint and what already stands there under its name.
    /// </summary>
    public interface IUploadItemContentLibraryData
    {
        Folder DestinationFolder { get; set; }

        /// <summary>The existing document the item replaces, or null.</summary>
        Document Document { get; set; }

        ContentType ContentType { get; set; }

        /// <summary>The nodes in the destination folder that clash with the item's name.</summary>
        ContentNode[] UploadConflicts { get; }

        bool Exists { get; }

        void RefreshDocument();
    }
}
