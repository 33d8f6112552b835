using System;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Request parts for the items of one library folder, or of the folder and everything below it
    /// when recursive. Items come ordered by getOrderByFields; without a row limit every row is read.
    /// </summary>
    public class SPLibraryRequestBuilder : BaseRequestBuilder
    {
        private readonly bool _isRecursive;

        public SPLibraryRequestBuilder(Folder folder, bool isRecursive) : this(folder, isRecursive, int.MaxValue)
        {
        }

        public SPLibraryRequestBuilder(Folder folder, bool isRecursive, int rowLimit)
            : base((SPLibrary)folder.getLibrary(), folder, rowLimit)
        {
            _isRecursive = isRecursive;
        }

        public virtual SortingField[] getOrderByFields()
        {
            return SortingField.Id.asArray();
        }

        public override XmlNode GetQuery()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Query>" + SPXmlUtils.GetCAMLOrderBy(false, getOrderByFields()) + "</Query>");
            return doc.DocumentElement;
        }

        public override XmlNode GetQueryOptions()
        {
            return SPXmlUtils.getOptionsXml(ContentNodePathHelper.getPathEscapedSpecial(Folder), _isRecursive);
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender)
        {
            return SPUtils.SplitLookupFields(Library, null, false, !forStreamRender, getOrderByFields());
        }
    }
}
