/*
 * Extends the public sidebar SDK interface with the operations the sidebar drives itself. These
 * include navigation to URLs, view items, favorites, sites and history, and view switching. They
 * also cover file operations such as upload, copy, cut, paste, delete, check-in and check-out, as
 * well as item lookup and selection, preview handling, search, synchronous operation execution,
 * sharing and favorites management. Many item operations take a params array of view items, so one
 * call covers one item or many.
 */
using System;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"Obvaro.SDK.ISidebar"})]
    public interface ISidebarInternal : global::Obvaro.SDK.ISidebar
    {
        void setTestMode(bool arg0);
        void gotoLocation(string arg0);
        string getCurrentLocationUrl();
        void refresh();
        // navigateTo has five overloads: a view item, a favorite, a virtual base view item, a site
        // configuration, and a site configuration with a bool. The argument's static type picks
        // the overload, so passing a bare null is ambiguous and needs a cast.
        void navigateTo(global::com.daltedor.sharepoint.view.ViewItem arg0);
        void navigateToFavoriteOffline(global::com.daltedor.sharepoint.view.FavoriteViewItem arg0);
        void navigateTo(com.daltedor.sharepoint.sidebar.favorites.IFavorite arg0);
        void navigateTo(global::com.daltedor.sharepoint.view.BaseViewItem.VirtualBaseViewItem arg0);
        void navigateTo(ISiteConfiguration arg0);
        void navigateTo(ISiteConfiguration arg0, bool arg1);
        void navigateBack();
        void navigateForward();
        void navigateUp();
        void navigateHome();
        void navigateToAllFavorites();
        global::com.daltedor.contentlibrary.LibraryViewFactory getViewsFactory();
        bool changeView(global::com.daltedor.contentlibrary.LibraryView arg0);
        void createFolder(string arg0);
        // delete takes a plain array and a bool rather than a params list, so callers build the
        // array themselves.
        void delete(global::com.daltedor.sharepoint.view.ViewItem[] arg0, bool arg1);
        // The attribute types the returned list as upload item data; uploadFiles below takes the
        // same string arguments but returns a typed array.
        [global::IKVM.Attributes.SignatureAttribute("([Ljava/lang/String;)Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
        global::java.util.List upload(params string[] arg0);
        global::Obvaro.SDK.IUploadItemData[] uploadFiles(params string[] arg0);
        void copy(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void copyAsLink(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void copyAddress(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void copyAsLinkWithDocumentID(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void cut(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void paste();
        void openPropertiesForm(com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesMode arg0, params global::com.daltedor.sharepoint.view.ViewItem[] arg1);
        // Per the attribute, the collection holds strings.
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Collection<Ljava/lang/String;>;")]
        global::java.util.Collection getContextMenuIds();
        // checkOut returns a bool, while discardCheckOut and checkIn return void.
        bool checkOut(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void discardCheckOut(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void checkIn(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        void select(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        global::com.daltedor.sharepoint.view.ViewItem getViewItemByName(string arg0);
        global::com.daltedor.sharepoint.view.ViewItem[] getViewItems();
        global::com.daltedor.sharepoint.view.ViewItem[] getSelectedItems();
        global::com.daltedor.sharepoint.view.ViewItem[] getRefreshedItems(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        string showPreview(global::com.daltedor.sharepoint.view.DocumentItem arg0);
        string waitPreviewResponse(string arg0, string arg1, double arg2);
        void deletePreviewResponse(string arg0);
        void closePreview();
        bool isPreviewOpen();
        global::org.eclipse.swt.widgets.Shell getShell();
        global::com.daltedor.contentlibrary.ContentType getCurrentLocationContentTypeByName(string arg0);
        void documentSearch(string arg0, bool arg1);
        bool executeOperationSync(global::com.daltedor.common.OperationBase arg0);
        void share(params global::com.daltedor.sharepoint.view.ViewItem[] arg0);
        // This setSocialServer takes only a string; the configuration provider's version adds a
        // bool and a properties bag.
        void setSocialServer(string arg0);
        global::com.daltedor.sharepoint.sidebar.favorites.IFavorite addFavorite(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite arg0, global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode arg1, bool arg2);
        // Takes a params array, so one favorite or many go in a single call.
        void deleteFavorite(params global::com.daltedor.sharepoint.sidebar.favorites.IFavorite[] arg0);
    }
}
