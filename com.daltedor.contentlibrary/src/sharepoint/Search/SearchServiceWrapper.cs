/*
 * Runs search queries and checks availability against one of two search endpoints on a site's
 * connection, chosen once by the enterprise flag. The null variant reports offline and returns no
 * reader, which the accessor treats as no search service.
 */
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SearchServiceWrapper : ISearchServiceWrapper
    {
        public const string ONLINE = "ONLINE";

        private bool _isEnterpriseSearch;
        private SPSite _site;
        
        /// <summary>
        /// The connection is fetched on every access, and the flag picks the Search endpoint when
        /// true and the SPSearch endpoint when false.
        /// </summary>
        private SharePointConnection.SearchService Search { get { return _isEnterpriseSearch ? _site.getConnection(true).Search : _site.getConnection(true).SPSearch; } }
        internal SearchServiceWrapper(SPSite site, bool isEnterpriseSearch)
        {
            _site = site;
            _isEnterpriseSearch = isEnterpriseSearch; 
        }

        public SharePointSearchDataReader ExecuteReader(string queryXml)
        {
            return Search.ExecuteReader(queryXml);
        }

        /// <summary>
        /// The service counts as online only when Status returns exactly "ONLINE". A WebException
        /// gives false. A SharePointException whose inner message contains "unauthorized" (ignoring
        /// case) leads to one Webs call and one retry of Status. Any other exception type
        /// propagates to the caller.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                try
                {
                    return Search.Status() == ONLINE;
                }
                catch (System.Net.WebException)
                {
                    Logger.Debug("SearchService {0} : IsOnline failed", Search.Asmx);
                }
                catch (SharePointException ex)
                {
                    // An exception without an inner exception gives an empty description, which
                    // never matches "unauthorized", so there is no retry.
                    var description = ex.InnerException != null ? ex.InnerException.Message : String.Empty;
                    if (description.ContainsIgnoreCase("unauthorized"))
                    {
                        try
                        {
                            // Any failure of this call is swallowed, and only the retry below
                            // decides the result.
                            _site.getConnection(true).Webs.GetActivatedFeatures();
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            return Search.Status() == ONLINE;
                        }
                        catch (System.Net.WebException)
                        {
                            Logger.Debug("SearchService {0} : IsOnline failed", Search.Asmx);
                        }
                        catch (SharePointException eag)
                        {
                            description = eag.InnerException != null ? eag.InnerException.Message : String.Empty;
                        }
                    }
                    // Logs the latest description, which the retry replaces if it fails with a
                    // SharePointException.
                    Logger.Debug("SearchService {0} : IsOnline failed : {1}", Search.Asmx, description);
                }

                return false;
            }
        }        
    }

    /// <summary>
    /// IsOnline is always false and ExecuteReader always returns null; one shared instance serves
    /// every caller.
    /// </summary>
    internal class NullSearchServiceWrapper : ISearchServiceWrapper
    {
        internal static NullSearchServiceWrapper Instance { get { return _instance; } }

        private static NullSearchServiceWrapper _instance = new NullSearchServiceWrapper();        

        SharePointSearchDataReader ISearchServiceWrapper.ExecuteReader(string queryXml)
        {
            Logger.Debug("NullSearchServiceWrapper.ExecuteReader() - no search service detected");
            return null;
        }

        public bool IsOnline { get { return false; } }
    }
}
