/*
 * Presents one search hit as a SearchLibrary. The SPLibrary goes to the base class, and the
 * description, highlighted summary and rank are read from the wrapped SearchItem on every call, so
 * nothing is copied at construction.
 */
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.search;
using java.net;
using System;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SPSearchLibrary : SearchLibrary
    {

        private readonly SearchItem _item;
        private readonly string _queryUrl;

        internal SearchItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Neither argument is checked for null. A null item only shows up later, as a
        /// NullReferenceException from whichever getter runs first.
        /// </summary>
        internal SPSearchLibrary(string queryUrl, SPLibrary library, SearchItem item)
            : base(library)
        {
            _queryUrl = queryUrl;
            _item = item;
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
            // The explicit cast turns the item's Rank into the double that the base contract
            // returns.
            return (double)Item.Rank;
        }

        public override String getQueryUrl()
        {
            return _queryUrl;
        }
    }
}
