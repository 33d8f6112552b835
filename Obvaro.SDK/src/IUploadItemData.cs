using com.daltedor.utils;

namespace Obvaro.SDK
{
    /// <summary>
    /// One item of an upload: where and under which name it goes, how a clash is settled, the
    /// column values to set (Fields) and free properties that handlers pass on to each other.
    /// </summary>
    public interface IUploadItemData
    {
        IUploadItemContentLibraryData ContentLibraryData { get; }

        /// <summary>Column values by field name, each a MetaDataValue.</summary>
        IWrappedMap Fields { get; }

        bool IsUploaded { get; set; }

        OverwriteAction OverwriteAction { get; set; }

        string DestinationName { get; set; }

        bool ChooseContentType { get; set; }

        IProperties Properties { get; }

        UploadMethod UploadMethod { get; set; }

        /// <summary>A property of the item as text (see Properties).</summary>
        string this[string name] { get; set; }
    }
}
