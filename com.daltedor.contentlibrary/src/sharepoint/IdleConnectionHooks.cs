/*
 * Retries a request that failed because a kept-alive connection was closed or dropped. It closes
 * the connection group of the most recent web request and advances the shared status stamp.
 * OnGetWebRequest records each HttpWebRequest so that RetryHandler has a group to close. Any other
 * failure goes to the base hooks, which are chained from the connection's existing ServiceHooks.
 */
using com.daltedor.sharepoint.services;
using System;
using System.Net;

namespace com.daltedor.contentlibrary.sharepoint
{
    public class IdleConnectionHooks : BaseServiceHooks
    {
        /// <summary>
        /// The last request seen by OnGetWebRequest, or null if that request was not an
        /// HttpWebRequest; in that case a connection failure cannot be handled here.
        /// </summary>
        private HttpWebRequest _req;

        public IdleConnectionHooks(SharePointConnection connection) : base(connection.ServiceHooks) { }

        public override RetryResult RetryHandler(string url, Exception ex, long statusStamp)
        {
            // When TestStatusStamp accepts the stamp the failed request carried, the request is
            // retried at once and no connection group is closed again.
            if (TestStatusStamp(statusStamp))
                return RetryResult.RETRY1;

            var we = ex as WebException;
            // Only ConnectionClosed and KeepAliveFailure are handled here, and only after a
            // request has been recorded; every other status goes to the base handler.
            if (_req != null && we != null && (we.Status == WebExceptionStatus.ConnectionClosed || we.Status == WebExceptionStatus.KeepAliveFailure))
            {
                // This is a known issue in .net ( http://support.microsoft.com/kb/915599 )
                _req.ServicePoint.CloseConnectionGroup(_req.ConnectionGroupName);
                // The stamp is advanced after the group is closed, so it is the value
                // TestStatusStamp checks when later failures are handled.
                IncStatusStamp();
                return RetryResult.RETRY1;
            }
            else return base.RetryHandler(url, ex, statusStamp);
        }

        public override void OnGetWebRequest(WebRequest req)
        {
            // Keeps the most recent HttpWebRequest,
            // so the retry handler can close its connection group.
            _req = req as HttpWebRequest;
            base.OnGetWebRequest(req);
        }
    }
}
