/*
 * Serves views for a virtual library that has one fixed base view: lookups return that view,
 * order-by and visible-field requests build a fresh SPVirtualBaseView over the same library, and
 * unsupported operations return null or throw NotImplementedException. The library and base view
 * are set once in the constructor and only read afterwards, so views created here never replace
 * _view.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPVirtualViewFactory : LibraryViewFactory
    {
        protected readonly ContentLibrary _library;
        protected readonly LibraryView _view;

        /// <summary>
        /// Uses a new SPVirtualBaseView of the library as the single base view.
        /// </summary>
        public SPVirtualViewFactory(ContentLibrary lib)
            : this(lib, new SPVirtualBaseView(lib))
        { }

        public SPVirtualViewFactory(ContentLibrary lib, LibraryView view)
        {
            _library = lib;
            _view = view;
        }

        public virtual LibraryView getNoView() { return _view; }

        public virtual LibraryView createRecursiveView(ContentNode node, bool useGroupBy)
        {
            return null;
        }

        public virtual LibraryView[] getViews() { return new LibraryView[] { _view }; }

        public virtual LibraryView createOrderByView(SortingField field, bool fromClient) { return new SPVirtualBaseView(_library, field); }

        public virtual LibraryView createVisibleFieldsView(FieldDefinition[] fields) { return new SPVirtualBaseView(_library, null, fields); }

        public virtual LibraryView createSearchView(QueryLibrary queryLibrary) { throw new NotImplementedException("SPVirtualViewFactory.createSearchView"); }

        public virtual LibraryView createServerView(LibraryView baseView, String displayName, bool isPersonal)
        {
            throw new NotImplementedException("SPVirtualViewFactory.createListView");
        }

        public virtual void deleteServerView(LibraryView view) { throw new NotImplementedException("SPVirtualViewFactory.deleteListView"); }

        public virtual LibraryView getSearchView() { return null; }

        public virtual LibraryView getDefaultView(Folder location) { return _view; }

        /// <summary>
        /// Matches only the base view's id using C# string equality, which is ordinal and
        /// case-sensitive, so any other id, including a differently cased one, gives null.
        /// </summary>
        public virtual LibraryView getView(String viewId) { return (viewId == _view.getId()) ? _view : null; }

        public virtual LibraryView getMyCheckedOutItemsView() { return null; }    //only refers to Document libraries

        public virtual LibraryView createRecentItemsView(LibraryView src, int cnt) { return src; }  //Only refers to document libraries

        public virtual LibraryView createAdditionalItemsView(Folder location, ContentNode[] nodes) { throw new NotImplementedException("SPVirtualViewFactory.combineWithAdditionalItems"); }

        public virtual LibraryView createQueryView(String displayName, String query) { throw new NotImplementedException(); }

        public virtual ITermsProvider getTagsProvider() { return null; }  //Only refers to document libraries

        /// <summary>
        /// With both views present, builds a new view taking order-by fields and visible fields
        /// each from the overriding view when it has them and from the base view otherwise; e.g. an
        /// overriding view with order-by fields but null visible fields yields its order-by plus
        /// the base view's visible fields. With one view null the other is returned as is, and with
        /// both null the factory's base view.
        /// </summary>
        public virtual LibraryView combineViews(LibraryView overridingView, LibraryView baseView, CamlLogicalOperator predicate)
        {
            return ((overridingView != null) && (baseView != null))
              ? new SPVirtualBaseView(_library, overridingView.getOrderByFields() ?? baseView.getOrderByFields(),
                  overridingView.getVisibleFields() ?? baseView.getVisibleFields()) : overridingView ?? baseView ?? _view;
        }

        public virtual LibraryView createQueryView(FieldDefinition field, Object value, CamlOperator op) { throw new NotImplementedException(); }

        public LibraryView createQueryView(String displayName, FieldDefinition field, Object value, CamlOperator op)
        { throw new NotImplementedException(); }

        public virtual ContentLibrary getLibrary() { return _library; }
    }
}
