/*
 * Presents a site as a query node whose children are the results of a ContentQuery run by the
 * site's QueryManager, optionally including subsites. getLibraries and getSites rerun that search
 * and sort the returned nodes by type with a CollectItemsVisitor. An optional extra property
 * source, set after construction, is consulted before the wrapped site's properties.
 */
using com.daltedor.utils;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using SLog = com.daltedor.utils.log.Logger;
using com.daltedor.contentlibrary.proxy;

namespace com.daltedor.contentlibrary.search
{
    public class QuerySite : SiteProxy, ContentQueryNode
    {
        private IPropertiesBase _extraProps;

        protected ContentQuery _query;
        private readonly bool _includeSubSites;

        /// <summary>
        /// Subsites are included by default.
        /// </summary>
        public QuerySite(ContentSite site, ContentQuery query) : this(site, query, true) {}

        public QuerySite(ContentSite site, ContentQuery query, bool includeSubSites)
            : base(site)
        {
            // Dereferences both site and query, so neither may be null.
            SLog.Debug("SearchResultsSite({0}, {1})",  site.getName(), query.getQueryContext());
            _query = query;
            _includeSubSites = includeSubSites;
        }

        public void setExtraProperties(IPropertiesBase extraProps)
        {
            _extraProps = extraProps;
        }

        override public string getString(string propertyName)
        {
            // Extra properties win when they return non-null; for example, if they return null for
            // a name, the wrapped site's value is used.
            string prop = _extraProps != null ? _extraProps.getString(propertyName) : null;
            return prop ?? base.getString(propertyName);
        }      
       
        /// <summary>
        /// Method which returns the Search terms or some other query context relevant to this search
        /// </summary>
        public string getQueryContext() { return _query.getQueryContext(); }

        /// <summary>
        /// Returns the URL of the underlying site.
        /// </summary>
        public string getQueryUrl() { return RealSite.getUrl(); }

        /// <summary>
        /// Check that two queries are the same, used for lookups so that we don't have to deal with query strings
        /// </summary>
        /// <param name="that">query to compare against this query</param>
        public bool equals(ContentQueryNode that)
        {
            QuerySite search = that as QuerySite;

            // includeSubSites takes part in equality, so the same query with and without subsites
            // gives two distinct nodes.
            return search != null && search.getId() == getId() && search.getQueryContext() == getQueryContext() && search.includeSubSites() == includeSubSites();
        }

        public bool includeSubSites()
        {
            return _includeSubSites;
        }

        public override ContentNode getParent()
        {
            return RealSite;
        }
       
        public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            // Passes this node as the search scope together with the subsite flag; args is not
            // used.
            return RealSite.getQueryManager().search(this, _query, _includeSubSites, refresh, monitor);
        }

        public override ContentLibrary[] getLibraries(QueryArguments args)
        {
            CollectItemsVisitor cmpVisitor = new CollectItemsVisitor();
            // Each call runs the whole search again with no refresh and a NullContentTaskProgress,
            // then keeps only the libraries among the updated nodes; getSites does the same for
            // sites.
            cmpVisitor.visit(getChildren(args, ChangeRefreshType.None, new NullContentTaskProgress()).getUpdatedNodes());
            return cmpVisitor.Libraries;
        }

        public override ContentSite[] getSites(QueryArguments args)
        {
            CollectItemsVisitor cmpVisitor = new CollectItemsVisitor();
          
            cmpVisitor.visit(getChildren(args, ChangeRefreshType.None, new NullContentTaskProgress()).getUpdatedNodes());
            return cmpVisitor.Sites;
        }

        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitQuerySite(this);
        }
    }
}
