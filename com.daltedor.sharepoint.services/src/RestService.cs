using System;
using System.Net;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A SharePoint REST endpoint under the connection's site: queries go to the GET address,
    /// posted queries and bodies to the POST address.
    /// </summary>
    public class RestService
    {
        private readonly SharePointConnection _conn;
        private readonly string _getUrl;
        private readonly string _postUrl;

        public RestService(SharePointConnection conn, string getUrl, string postUrl)
        {
            _conn = conn;
            _getUrl = getUrl;
            _postUrl = postUrl;
        }

        protected SharePointConnection Connection
        {
            get { return _conn; }
        }

        /// <summary>
        /// Posts the query body to the POST address and returns the reply text.
        /// </summary>
        public string Query(string query)
        {
            return _conn.postRestRequest(_conn.GetAbsoluteUrl(_postUrl, false), false, query);
        }

        /// <summary>
        /// Posts the body to the GET address followed by path, e.g. "/my/Feed/Post".
        /// </summary>
        protected string ExecutePostQuery(string path, string body)
        {
            return _conn.postRestRequest(_conn.GetAbsoluteUrl(_getUrl + path, false), false, body);
        }

        /// <summary>
        /// True when the GET address answers; any failure counts as offline.
        /// </summary>
        public bool IsOnline()
        {
            var url = _conn.GetAbsoluteUrl(_getUrl, false);
            try
            {
                _conn.RetryWebCall<string>(url, () => WebHelpers.GetResponseText(_conn.CreateWebRequest(url)));
                return true;
            }
            catch (Exception e)
            {
                Logger.Debug(e, "REST service {0} is not available", url);
                return false;
            }
        }
    }
}
