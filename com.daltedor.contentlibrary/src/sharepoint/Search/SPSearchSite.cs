/*
 * Presents one search hit as a SearchSite. The ContentSite goes to the base class, and the getters
 * forward to the stored SearchItem on each call.
 */
using System;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SPSearchSite : SearchSite
    {

        private readonly SearchItem _item;
        private readonly String _query;

        internal SearchItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// The query comes first here, unlike the library adapter's argument order. None of the
        /// arguments is checked for null.
        /// </summary>
        internal SPSearchSite(String query, ContentSite site, SearchItem item)
            : base(site)
        {
            _item = item;
            _query = query;

        }

        public override String getDescription()
        {
            return Item.Description;
        }

        public override String getHitHighlightedSummary()
        {
            return Item.HitHighlightedSummary;
        }

        public override double getRank()
        {
            return (double)Item.Rank;
        }

        /// <summary>
        /// Returns the query exactly as passed in. Nothing here builds or encodes a URL from it.
        /// </summary>
        public override String getQueryUrl()
        {
            return _query;
        }
    }
}
