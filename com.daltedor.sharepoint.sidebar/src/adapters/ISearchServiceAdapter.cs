namespace com.daltedor.sharepoint.sidebar.adapters
{
    /// <summary>
    /// The sidebar's search panel as a service for the tabs and views: scopes, query text,
    /// search mode and the search history.
    /// </summary>
    public interface ISearchServiceAdapter : ISidebarAdapter
    {
        void setSearchScopes(com.daltedor.sharepoint.sidebar.toolkit.SearchScope[] scopes, int currentScope);

        void selectScope(com.daltedor.sharepoint.sidebar.toolkit.SearchScope scope);

        com.daltedor.sharepoint.sidebar.toolkit.SearchScope getCurrentScope();

        void setSearchMode(bool isSearch);

        string getQueryText();

        void setQueryText(string text);

        void focus();

        SearchHistory getSearchHistory();

        /// <summary>
        /// Kinds of search the panel is in.
        /// </summary>
        public enum Mode
        {
            General,
            Outlook,
            SharePoint,
            cpj,
            cpk,
            cpl
        }
    }
}
