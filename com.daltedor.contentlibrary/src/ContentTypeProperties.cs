/*
 * Content-type flag keys; all but ObvaroUIHidden carry the
 * com.daltedor.contentlibrary.ContentType. prefix, so DocumentSet is
 * com.daltedor.contentlibrary.ContentType.IsDocumentSet.
 */
namespace com.daltedor.contentlibrary
{
    public class ContentTypeProperties 
    {
        public const string Prefix = "com.daltedor.contentlibrary.ContentType.";
        public const string ObvaroUIHidden = "ObvaroUIHidden";
        public const string DocumentSet = Prefix + "IsDocumentSet";
        public const string DocumentLink = Prefix + "IsDocumentLink";
        public const string IsRootFolder = Prefix + "IsRootFolder";
        public const string IsItemContentType = Prefix + "IsItemContentType";
        public const string IsVirtualContentType = Prefix + "IsVirtualContentType";
        public const string SupportsNewDocument = Prefix + "SupportsNewDocument";

    }
}
