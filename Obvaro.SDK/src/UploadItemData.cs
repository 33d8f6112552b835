using com.daltedor.utils;

namespace Obvaro.SDK
{
    /// <summary>
    /// Base of the upload items. The text indexer reads and writes Properties, so a value set as
    /// item["key"] is the property "key" and the reverse.
    /// </summary>
    public class UploadItemData : IUploadItemData
    {
        private readonly IWrappedMap _fields = new WrappedMap();
        private readonly IProperties _properties = new PropertyBag();

        public IUploadItemContentLibraryData ContentLibraryData { get; protected set; }

        public IWrappedMap Fields
        {
            get { return _fields; }
        }

        public bool IsUploaded { get; set; }

        public OverwriteAction OverwriteAction { get; set; }

        public string DestinationName { get; set; }

        public bool ChooseContentType { get; set; }

        public IProperties Properties
        {
            get { return _properties; }
        }

        public UploadMethod UploadMethod { get; set; }

        public string this[string name]
        {
            get { return _properties.getString(name); }
            set { _properties.setProperty(name, value); }
        }
    }
}
