/*
 * Adds search-hit data (description, highlighted summary, rank, query URL) that subclasses must
 * supply, on top of a DocumentProxy that still forwards all document calls.
 */
using System;
using com.daltedor.contentlibrary.proxy;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.search
{
	public abstract class SearchDocument : DocumentProxy, SearchNode
	{
        public SearchDocument(Document doc)
            : base(doc) { }

        public abstract String getDescription();

        public abstract String getHitHighlightedSummary();

        public abstract double getRank();

        public abstract String getQueryUrl();

        public virtual ContentNode getUnderlyingNode()
        {
            return getRealNode();
        }

        /// <summary>
        /// Dispatches to visitSearchDocument, replacing DocumentProxy's visitDocumentProxy.
        /// </summary>
        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitSearchDocument(this);
        }
    }
}
