namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What a search result set holds.
    /// </summary>
    public enum eSearchFor
    {
        Documents
    }
}
