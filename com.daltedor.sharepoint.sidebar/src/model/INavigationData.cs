/*
 * Declares one navigation location: its view item and base location, the library, folder, site and
 * site configuration behind it, its view and query, items and breadcrumbs, tag filter, history
 * flags and search history. It also carries group and team channel context. It extends
 * IPropertiesBase, the string constants name location traits, and a nested mirror class repeats
 * all twelve of them.
 */
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using com.daltedor.social;

namespace com.daltedor.sharepoint.sidebar.model {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.utils.IPropertiesBase"})]
    public interface INavigationData : IPropertiesBase
    {
        public const string IsHomeLocation = "IsHomeLocation";
        public const string IsSortableLocation = "IsSortableLocation";
        // The identifier and the text differ here: the constant is LocationSupportsItemsRefresh
        // but its value is LocationHasRefresh, so anything matching literal text has to use the
        // value.
        public const string LocationSupportsItemsRefresh = "LocationHasRefresh";
        public const string IsVirtualLocation = "IsVirtualLocation";
        public const string IsDefaultViewLocation = "IsDefaultViewLocation";
        public const string IsGroupByViewLocation = "IsGroupByViewLocation";
        public const string RecentItemsViewId = "RecentItemsViewId";
        public const string IsRecentViewLocation = "IsRecentViewLocation";
        public const string HasModifiedViewQuery = "HasModifiedViewQuery";
        public const string IsSearchEnabledLocation = "IsSearchEnabledLocation";
        public const string IsOffice365GroupsLocation = "IsOffice365GroupsLocation";
        // Here too the text differs from the identifier: the value is
        // IsAllFavoritesGroupsLocation.
        public const string IsAllFavoritesLocation = "IsAllFavoritesGroupsLocation";
        // getLocation appears twice, once with no argument and once with a bool.
        com.daltedor.sharepoint.view.ViewItem getLocation();
        // Mirror of the twelve keys, hidden from Java. Every value, including the two whose text
        // differs from the identifier, has to stay equal to the interface's.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public static class __Fields
        {
            public const string IsHomeLocation = "IsHomeLocation";
            public const string IsSortableLocation = "IsSortableLocation";
            public const string LocationSupportsItemsRefresh = "LocationHasRefresh";
            public const string IsVirtualLocation = "IsVirtualLocation";
            public const string IsDefaultViewLocation = "IsDefaultViewLocation";
            public const string IsGroupByViewLocation = "IsGroupByViewLocation";
            public const string RecentItemsViewId = "RecentItemsViewId";
            public const string IsRecentViewLocation = "IsRecentViewLocation";
            public const string HasModifiedViewQuery = "HasModifiedViewQuery";
            public const string IsSearchEnabledLocation = "IsSearchEnabledLocation";
            public const string IsOffice365GroupsLocation = "IsOffice365GroupsLocation";
            public const string IsAllFavoritesLocation = "IsAllFavoritesGroupsLocation";
        }
        IOffice365Group getOffice365Group();
        Folder getChannelFolder();
        IOffice365TeamChannel getTeamChannel();
        LibraryView getBaseView();
        ITerm[] getTagsFilter();
        // isQuery sits beside getQuery, which returns the ContentQueryNode.
        bool isQuery();
        ViewItemsList getViewItems();
        ViewItem getViewItemById(string arg0);
        ISettingsEnum getConfigurationChange();
        bool matchesPreviousLocation(INavigationData arg0, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason arg1);
        bool isNavigationFailed();
        ContentLibrary getLibrary();
        Folder getFolder();
        global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getSiteConfiguration();
        ContentSite getSite();
        global::com.daltedor.sharepoint.sidebar.favorites.IFavorite getLocationFavorite(bool arg0);
        ContentQueryNode getQuery();
        ContentNode getNewTopLevelFolder();
        LibraryView getView();
        bool hasHistoryBack();
        bool hasHistoryForward();
        SearchHistory getSearchHistory();
        global::com.daltedor.sharepoint.view.ViewItem[] getBreadCrumbs();
        bool showItemsIndicator();
        global::com.daltedor.sharepoint.view.ViewItem getLocation(bool arg0);
        global::com.daltedor.sharepoint.view.BaseViewItem getBaseLocation();
        // setNewTopLevelFolder is the only setter here; it takes a ContentNode, the same type that
        // getNewTopLevelFolder returns.
        void setNewTopLevelFolder(global::com.daltedor.contentlibrary.ContentNode arg0);
        global::com.daltedor.sharepoint.view.BrowseUpItem getBackLink();
    }
}
