/*
 * Extends the folder proxy to DocumentSet, forwarding getAccessUrl to the wrapped set and
 * returning null when no real node is held.
 */
namespace com.daltedor.contentlibrary.proxy
{
	public class DocumentSetProxy : FolderProxy, DocumentSet
	{
		public DocumentSetProxy(DocumentSet docset)
			: base(docset)
		{
		}

		protected DocumentSet RealDocumentSet
		{
			get { return (DocumentSet)RealNode; }
		}

		public virtual string getAccessUrl(bool useDocumentId)
		{
			return RealDocumentSet != null ? RealDocumentSet.getAccessUrl(useDocumentId) : null;
		}
	}
}
