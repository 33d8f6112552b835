/*
 * Declares a sidebar tab hosting several views. It offers one selected view, breadcrumbs updated
 * for a view, a history parent and a filter-as-you-type image.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.sharepoint.sidebar.tabs.ISidebarTab"})]
    public interface IViewsTab : global::com.daltedor.sharepoint.sidebar.tabs.ISidebarTab
    {
        void selectTab();
        string getSelectedViewKey();
        // Views can be looked up by int index or by string id.
        com.daltedor.sharepoint.sidebar.externaltabs.views.IView getView(int arg0);
        com.daltedor.sharepoint.sidebar.externaltabs.views.IView getViewById(string arg0);
        void setSelectedView(com.daltedor.sharepoint.sidebar.externaltabs.views.IView arg0);
        string getViewStateKey();
        bool isViewDisplayed(com.daltedor.sharepoint.sidebar.externaltabs.views.IView arg0);
        com.daltedor.sharepoint.sidebar.IHistoryItem getHistroyParent();
        void updateBreadcrumbs(com.daltedor.sharepoint.sidebar.externaltabs.views.IView arg0);
        global::org.eclipse.swt.graphics.Image getFilterAsYouTypeImage();
    }
}
