using System;
using System.Net;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Base of the SharePoint web-service proxies: every request and response passes through
    /// HooksHandler, and a failed call is made again as long as the hooks ask for it.
    /// </summary>
    public class CustomSoapHttpClientProtocol : SoapHttpClientProtocol
    {
        public ServiceHooks HooksHandler { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var req = base.GetWebRequest(uri);
            if (HooksHandler != null)
                HooksHandler.OnGetWebRequest(req);
            return req;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            var resp = base.GetWebResponse(request);
            if (HooksHandler != null)
                HooksHandler.OnGetWebRespone(request, resp);
            return resp;
        }

        protected new object[] Invoke(string methodName, object[] parameters)
        {
            return BaseServiceHooks.RetryWebCall(HooksHandler, Url, () =>
            {
                try
                {
                    return base.Invoke(methodName, parameters);
                }
                // Mono's web services leave the status and its description out of the message of a refused call.
                catch (WebException e) when (e.Response is HttpWebResponse r && e.Message.Contains("{0}"))
                {
                    throw new WebException(string.Format(e.Message, (int)r.StatusCode, r.StatusDescription), e.InnerException, e.Status, e.Response);
                }
            });
        }
    }
}
