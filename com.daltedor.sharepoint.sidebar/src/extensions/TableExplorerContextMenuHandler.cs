namespace com.daltedor.sharepoint.sidebar.extensions
{
    /// <summary>
    /// Contributed context-menu handler of the documents table: adds its ContextMenuActions for
    /// the explorer's current selection to the list of actions about to be shown.
    /// </summary>
    public interface TableExplorerContextMenuHandler
    {
        void menuAboutToShow(com.daltedor.sharepoint.sidebar.SidebarSharepointExplorer exp, java.util.List actions);
    }
}
