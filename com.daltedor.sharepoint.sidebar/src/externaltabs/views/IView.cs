/*
 * Declares one view inside a views tab. It covers its SWT control and toolbar, images for active,
 * inactive and hover states plus menu icons, and activation callbacks. It also covers update and
 * busy indicators, search scopes with a current index, listeners, and history items. dispose pairs
 * with isDisposed.
 */
using org.eclipse.swt.widgets;
using org.eclipse.swt.graphics;
using com.daltedor.sharepoint.sidebar.toolkit;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views {
    public interface IView
    {
        void refresh(bool b);
        void registerAdapterFactories(object obj);
        void dispose();
        Image getActiveImage();
        Image getInactiveImage();
        bool hasUpdates();
        string getUpdatesTooltip();
        string getName();
        string getId();
        void onDeactivate(bool arg0);
        bool isSelectable();
        void onActivate();
        void onSocialServerResolved(bool arg0);
        void addListener(com.daltedor.sharepoint.sidebar.externaltabs.views.IViewListener arg0);
        Image getHoverImage();
        string getImageText();
        Image getActiveMenuIcon();
        Image getHoverMenuIcon();
        Control getControl();
        bool isBusy();
        bool isDisposed();
        int getCurrentScopeIndex();
        void setCurrentScopeIndex(int arg0);
        bool isActive();
        SearchScope[] getSearchScopes();
        void removeListener(com.daltedor.sharepoint.sidebar.externaltabs.views.IViewListener arg0);
        bool hasActions();
        bool shouldBeSaved();
        /// <summary>
        /// createHistoryItem takes a bool and returns a single item, while createSubHistoryItems
        /// returns several at once.
        /// </summary>
        IViewHistoryItem createHistoryItem(bool arg0);
        IViewHistoryItem[] createSubHistoryItems();
        IHistoryItem getHistoryParent();
        BaseToolBar getViewsToolBar();
    }
}
