/*
 * Chooses and remembers which search service a site's queries go to. Sites before SharePoint 2013
 * probe enterprise search and basic search during construction, and an offline probe is replaced
 * by the null wrapper. Newer sites go straight to the null wrapper. The first query tries
 * enterprise search, then basic search, and stores the first one that answers for all later
 * queries.
 */
using System;
using System.Linq;
using com.daltedor.sharepoint.services;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder;
using com.daltedor.contentlibrary.search;
using com.daltedor.utils;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SharePointSearchAcessor
    {
        #region Search Service Constants
        private SharePointConnection _connection;
        
        public const string ERROR_NO_RESPONSE = "ERROR_NO_RESPONSE";
        public const string SUCCESS = "SUCCESS";
        #endregion
        #region Search Service Members

        public bool IsOnline { get { return _isOnline; } }

        /// <summary>
        /// Once set, whether in the constructor or by the first ExecuteReader call, every later
        /// query goes to this wrapper and the fallback chain is skipped.
        /// </summary>
        private ISearchServiceWrapper _searchService = null;
        private ISearchServiceWrapper _searchWrapper = null;
        private ISearchServiceWrapper _spSearchWrapper = null;
        /// <summary>
        /// Set when either probe reports online and never reset afterwards.
        /// </summary>
        private bool _isOnline = false;
        #endregion

        /// <summary>
        /// Construction makes network calls, because each probe asks its service for its status.
        /// </summary>
        public SharePointSearchAcessor(SPSite site)
        {
            _connection = site.getConnection(true);
            if (site.IsBeforeSharePoint2013)
            {
                _searchWrapper = ProduceWrapper(site, true);
                _spSearchWrapper = ProduceWrapper(site, false);
            }
            else
            {
                Logger.Debug("SharePointSearchAcessor does not support Rest API {0} - version : {1}", _connection, site.getVersion());
                _searchService = NullSearchServiceWrapper.Instance;
            }
        }

        /// <summary>
        /// A null reader counts as no service; the null wrapper always returns one.
        /// </summary>
        private bool NoSearchServiceDetected(SharePointSearchDataReader queryResult)
        {
            if (queryResult == null)
                return true;

            return queryResult.Status == ERROR_NO_RESPONSE;
        }

        private bool NoSearchServiceDetected(string queryResult)
        {
            if (queryResult == null)
                return true;

            try
            {
                XmlDocument xmlResponseFromAsmx = new XmlDocument();
                xmlResponseFromAsmx.LoadXml(queryResult);

                XmlNamespaceManager ns = new XmlNamespaceManager(xmlResponseFromAsmx.NameTable);
                ns.AddNamespace("Demi", "urn:Microsoft.Search.Response");

                XmlNode node = xmlResponseFromAsmx.SelectSingleNode("//Demi:Status/text()", ns);
                return (node.Value == ERROR_NO_RESPONSE);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "IsNoSearchService failure");                
            }

            return true;
        }

        private ISearchServiceWrapper ProduceWrapper(SPSite site, bool isEnterpriseSearch)
        {
            ISearchServiceWrapper wrapper = new SearchServiceWrapper(site, isEnterpriseSearch);
            if (!wrapper.IsOnline)
                wrapper = NullSearchServiceWrapper.Instance;
            else
                _isOnline = true;

            return wrapper;
        }

        /// <summary>
        /// Only a null reader or an ERROR_NO_RESPONSE status triggers fallback. Example: if
        /// enterprise answers ERROR_NO_RESPONSE and basic answers, basic is stored and its reader
        /// returned. If both fail, the null wrapper is stored and the second reader is still
        /// returned.
        /// </summary>
        internal SharePointSearchDataReader ExecuteReader(SPQuery query, string[] urls, bool useLibrarySearch)
        {
            try
            {
                string queryXml = query.FormatQuery(urls, useLibrarySearch);

                if (_searchService != null)                
                    return _searchService.ExecuteReader(queryXml);                

                ISearchServiceWrapper searchService = _searchWrapper;
                var reader = searchService.ExecuteReader(queryXml);
                if (NoSearchServiceDetected(reader))
                {
                    searchService = _spSearchWrapper;
                    reader = searchService.ExecuteReader(queryXml);
                    if (NoSearchServiceDetected(reader))
                        searchService = NullSearchServiceWrapper.Instance;
                }

                _searchService = searchService;
                return reader;
            }
            catch (Exception)
            {
                // Failures from formatting or executing are logged with the URLs joined by ", "
                // (null when none are given), then rethrown with the original stack.
                string siteCollection = null;

                if (urls != null && urls.Length > 0)
                    siteCollection = String.Join(", ", urls);                

                Logger.Error("ExecuteReader({0}) with query context {1} failed", siteCollection, query.getQueryContext());
                throw;
            }
        }        
    }
}
