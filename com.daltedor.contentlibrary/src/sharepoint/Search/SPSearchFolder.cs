/*
 * Presents a folder found by search: identity comes from the wrapped real folder through the base
 * class, while the description, highlighted summary and rank come from the search hit, and the
 * query URL is the query string passed in.
 */
using System;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.contentlibrary.sharepoint.Search {
    internal class SPSearchFolder : SearchFolder {
        protected SPLibrary _library;
        private SearchItem _item;
        private String _query;

        internal virtual SPLibrary Library { get { return _library; } }

        internal SPSearchFolder(String query, SearchItem item, SPLibrary library, Folder realFolder): base(realFolder) {
            _item = item;
            _library = library;
            _query = query;
        }

        public override string getId()
        {
            return base.getId();
        }

        public override string getDescription()
        {
            return _item.Description;
        }

        public override string getHitHighlightedSummary()
        {
            return _item.HitHighlightedSummary;
        }

        public override double getRank()
        {
            // The hit's rank is converted to double for the SearchFolder contract.
            return (double)_item.Rank;
        }

        public override string getQueryUrl()
        {
            return _query;
        }
    }
}
