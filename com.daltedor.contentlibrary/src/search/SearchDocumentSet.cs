using System;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.search
{
	/// <summary>
	/// Base class for a DocumentSet that appears as a search result.
	/// </summary>
	public abstract class SearchDocumentSet : com.daltedor.contentlibrary.proxy.DocumentSetProxy, SearchNode
	{
		/// <summary>
		/// Search hit data is supplied by subclasses through the abstract members below.
		/// </summary>
		public SearchDocumentSet(DocumentSet docSet)
			: base(docSet)
		{
		}

		public abstract String getDescription();

		public abstract String getHitHighlightedSummary();

		public abstract double getRank();

		public abstract String getQueryUrl();

		/// <summary>
		/// Get the content node for this search result.
		/// </summary>
		public ContentNode getUnderlyingNode()
		{
			// The underlying node is the proxied real node, not the proxy.
			return getRealNode();
		}

		public override void accept(ContentNodeVisitor visitor)
		{
			visitor.visitSearchDocumentSet(this);
		}

		public override String getString(String propertyName)
		{
			// Always reports itself as a document set, whatever the wrapped node says.
			if (propertyName == "folder.IsDocumentSet")
				return bool.TrueString;
			return base.getString(propertyName);
		}
	}
}
