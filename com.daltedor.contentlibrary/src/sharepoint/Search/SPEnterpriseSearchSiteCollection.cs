using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    /// <summary>
    /// Generic representation of ContentSiteCollection properties that isn't supoorted by Enterprise Search
    /// </summary>
    internal class SPEnterpriseSearchSiteCollection: SPEnterpriseSearchSite, ContentSiteCollection
    {
        public SPEnterpriseSearchSiteCollection(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item)
        {

        }

        /// <summary>
        /// A site collection is its own root, which stops the walk through the library's site that
        /// SPEnterpriseSearchSite.getRootSite makes.
        /// </summary>
        public override ContentSite getRootSite()
        {
            return this;
        }
     
    }
}
