/*
 * Like SPVirtualViewFactory, but returns the base view as the search view rather than null.
 */
namespace com.daltedor.contentlibrary.sharepoint.Search
{
    class SPEnterpriseSearchViewFactory : SPVirtualViewFactory
    {
        public SPEnterpriseSearchViewFactory(ContentLibrary lib)
            : base(lib)
        {
        }

        public override LibraryView getSearchView() { return _view; }
    }
}
