namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Called with each new connection before it is used, so the caller can adjust its settings.
    /// </summary>
    public delegate void OnCreateConnection(SharePointConnection connection);
}
