/*
 * Abstract site proxy for a search hit whose subclasses supply description, highlighted summary,
 * rank and query URL. accept routes to visitSearchSite, and getUnderlyingNode exposes the wrapped
 * site through getRealNode.
 */
using com.daltedor.contentlibrary.visitors;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.search
{
    public abstract class SearchSite : com.daltedor.contentlibrary.proxy.SiteProxy, SearchNode
    {
        public SearchSite(ContentSite site) : base(site) {}

		public abstract string getDescription();

		public abstract string getHitHighlightedSummary();

		public abstract double getRank();

		public abstract string getQueryUrl();

        /// <inheritdoc />
        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitSearchSite(this);
        }

        /// <inheritdoc />
        public ContentNode getUnderlyingNode()
        {
            return getRealNode();
        }
    }
}
