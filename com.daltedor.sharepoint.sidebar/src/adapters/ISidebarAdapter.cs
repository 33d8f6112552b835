namespace com.daltedor.sharepoint.sidebar.adapters
{
    /// <summary>
    /// Marks the services a sidebar installs in the IServiceRegistry for its parts (navigation,
    /// tab host, search).
    /// </summary>
    public interface ISidebarAdapter
    {
    }
}
