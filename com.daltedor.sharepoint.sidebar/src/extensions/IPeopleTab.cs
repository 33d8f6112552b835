using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    /// <summary>
    /// A views tab that can also show a business card and switch its updates mode.
    /// </summary>
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.sharepoint.sidebar.externaltabs.views.IViewsTab"})]
    public interface IPeopleTab : global::com.daltedor.sharepoint.sidebar.externaltabs.views.IViewsTab
    {
        void displayBizcard(com.daltedor.sharepoint.sidebar.extensions.ICardInfo arg0);
        // Takes two flags; the updates mode itself can be read back through isUpdateMode.
        void setUpdatesMode(bool arg0, bool arg1);
        bool isUpdateMode();
        // Refreshes the personal control shown in the tab (SidebarTab does it for every tab).
        void refreshPersonalControl();
    }
}
