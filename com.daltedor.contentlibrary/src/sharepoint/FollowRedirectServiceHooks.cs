using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;
using System.Net;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Optionally follows 301, 302 and 303 redirects by hand and can force HTTP/1.0 without
    /// keep-alive, based on configuration.
    /// </summary>
    public class FollowRedirectServiceHooks : BaseServiceHooks
    {
        private readonly SharePointConnection _conn;
        private readonly bool UseHttp1_0;
        private readonly bool FollowHttpRedirect;

        public FollowRedirectServiceHooks(SharePointConnection connection) : base(connection.ServiceHooks)
        {
            _conn = connection;

            FollowHttpRedirect = SPSiteConfiguration.FollowHttpRedirect.isTrue();
            UseHttp1_0 = SPSiteConfiguration.UseHttpProtocol1_0.isTrue();

            // Manual redirect handling also turns off the connection's own version redirect.
            if (FollowHttpRedirect)
                connection.AllowVersionRedirect = false;
        }

        public override RetryResult RetryHandler(string url, Exception ex, long statusStamp)
        {
            switch (NetExceptionUtils.getStatusCode(ex))
            {
                case HttpStatusCode.MovedPermanently:
                case HttpStatusCode.Found:
                case HttpStatusCode.SeeOther:

                    // Ping the new URI to fetch cookie headers for
                    // the redirect domain and urlEncoding headers for
                    // trailing query arguments.
                    if (FollowHttpRedirect && PingRedirect(url, ex))
                        return RetryResult.RETRY2;
                    break;
                // 307 is not pinged; it goes to the base handler.
                case HttpStatusCode.TemporaryRedirect:
                    break;
            }
            return base.RetryHandler(url, ex, statusStamp);
        }

        /// <summary>
        /// Ping the new URI to update its cookies.
        /// Some servers like Defender don't create a session for a redirect requests, therefore the next communication
        /// (our request) will fail with 'UnAuthorized'. The call to ping() calls the server and create the session.
        /// </summary>
        /// <returns>True if ping succeeds.</returns>
        private bool PingRedirect(string uri, Exception ex)
        {
            var we = ex as WebException;
            if (we == null || !(we.Response is HttpWebResponse))
                return false;

            // A missing or unresolvable Location header means there is nothing to ping.
            var newUri = WebHelpers.resolveLocationHeader(uri, (HttpWebResponse)we.Response) ?? "";
            if (string.IsNullOrEmpty(newUri))
                return false;
            try
            {
                HttpWebRequest req = _conn.CreateWebRequest(newUri);
                req.Method = "GET";
                req.ContentType = "text/xml; charset=utf-8";
                using (WebResponse response = req.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException we2)
            {
                Logger.Debug(we2, "Redirect to {0} failed.", newUri);
                // A WebException still counts as success: the server answered, so session cookies
                // may be set and the retry may work.
                return true;
            }
            catch (Exception e2)
            {
                Logger.Error(e2, "Redirect to {0} failed.", newUri);
            }
            return false;
        }

        #region proxy methods
        public override void OnGetWebRequest(WebRequest baseReq)
        {
            var req = baseReq as HttpWebRequest;
            if (req != null)
            {
                if (UseHttp1_0)
                {
                    req.KeepAlive = false;
                    req.ProtocolVersion = new Version("1.0");
                }

                if (FollowHttpRedirect)
                    req.AllowAutoRedirect = false;
            }
            // The base hook gets the cast result, which is null for requests that are not HTTP.
            base.OnGetWebRequest(req);
        }
        #endregion

    }
}
