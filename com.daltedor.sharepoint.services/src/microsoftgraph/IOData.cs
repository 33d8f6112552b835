namespace com.daltedor.sharepoint.services.microsoftgraph
{
    /// <summary>
    /// An object read from Microsoft Graph: its Graph id and its web address.
    /// </summary>
    public interface IOData
    {
        string getId();

        string getUrl();
    }
}
