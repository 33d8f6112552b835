using System;
using System.Net;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A chain of handlers that sees every request and response of a connection and decides
    /// whether a failed call is retried. StatusStamp counts the re-logins done on the chain.
    /// </summary>
    public interface ServiceHooks
    {
        long StatusStamp { get; }

        void OnGetWebRequest(WebRequest req);

        void OnGetWebRespone(WebRequest req, WebResponse resp);

        /// <summary>Asked before RetryHandler on each failure.</summary>
        RetryResult FirstRetryHandler(string url, Exception ex, long statusStamp);

        RetryResult RetryHandler(string url, Exception ex, long statusStamp);
    }
}
