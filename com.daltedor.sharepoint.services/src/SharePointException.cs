/*
 * Defines a SharePoint error type that pairs a message with an integer code readable through
 * ErrorCode. Static factories build it for fixed input-validation failures, for SOAP faults
 * (taking the text from the fault detail) and for HTTP redirects and authorization failures.
 * HandleException is the translating entry point: it throws the converted exception for SOAP
 * faults and for 401/403 web responses, and returns normally for anything else, so callers must
 * still deal with the original exception in that case.
 */
using com.daltedor.sharepoint.services.Properties;
using System;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.services
{
    public class SharePointException : Exception, ExceptionErrorCode
    {

        public const int ThresholdError = -2147024860;
        public const int ParseSPUrlError = 5;
        public const int E_ACCESS_DENIED = -2147024891;
        /// <summary>
        /// Assigned only in constructors; those that take no code leave it at 0.
        /// </summary>
        private readonly int errorcode;

        public int ErrorCode
        {
            get { return errorcode; }
        }

        public SharePointException()
        {
            errorcode = 0;
        }

        public SharePointException(int err)
        {
            errorcode = err;
        }

        public SharePointException(String mes) : base(mes) { }

        public SharePointException(String mes, int err) : base(mes)
        {
            errorcode = err;
        }

        public SharePointException(String mes, Exception e) : base(mes, e) { }

        public SharePointException(String mes, Exception e, int err) : base(mes, e)
        {
            errorcode = err;
        }

        internal static SharePointException CreateSharePointException(SoapException ex)
        {
            // Takes the code from the fault; it is passed to the new exception whichever branch
            // supplies the message.
            int err = ExceptionUtils.getSoapErrorCode(ex);
            String message = string.Empty;
            if (err == 25) // for com error. we already have costume message
                message = ex.Message;
            else if (ex.Detail != null)
            {
                // The detail node belongs to its owner document, so the namespace manager is built
                // on that document's name table before prefixed XPath can resolve.
                var detailNamespace = new XmlNamespaceManager(ex.Detail.OwnerDocument.NameTable);
                detailNamespace.AddNamespace("soap", "http://schemas.microsoft.com/sharepoint/soap/");
                XmlNode errorNode = ex.Detail.SelectSingleNode("soap:errorstring", detailNamespace);
                // Prefers the SharePoint errorstring element; without it, all text under the
                // detail is used.
                if (errorNode != null)
                    message = errorNode.InnerText;
                else
                    message = ex.Detail.InnerText;
            }
            // Falls back to the fault's own message when neither branch produced text, for example
            // a null Detail with a code other than 25.
            if (String.IsNullOrEmpty(message) && ex.Message.NotEmpty())
                message = String.Format(Messages.MoreDetailsFormat, Messages.GeneralFailure, ex.Message);
            return new SharePointException(message, ex, err);
        }

        internal static SharePointException getUnexpectedException(string extraInfo)
        {
            return new SharePointException("An unexpected error has occurred. " + extraInfo, 0);
        }

        internal static SharePointException getUnexpectedException()
        {
            return getUnexpectedException(String.Empty);
        }

        internal static SharePointException getListNotSpecifiedException()
        {
            return new SharePointException("ListName is not specified.", 1);
        }

        internal static SharePointException getlistItemNotSpecifiedException()
        {
            return new SharePointException("listItemID is not specified.", 2);
        }

        internal static SharePointException getConnectionStringException()
        {
            return new SharePointException("ConnectionString is not set.", 3);
        }

        internal static SharePointException getSiteNotSpecifiedException()
        {
            return new SharePointException("Site URL is not set.", 4);
        }

        internal static SharePointException getEmptyItemException(string itemName)
        {
            String message = String.Format(Messages.ItemIsEmptyOrMissing, itemName);
            // The code is a fixed value, independent of itemName.
            return new SharePointException(message, -2147024883);
        }

        public static SharePointException getFileIsBlockedException(string itemName)
        {
            String message = String.Format(Messages.FileBlockedByAdmin, itemName);
            return new SharePointException(message, -2147221018);
        }

        internal static SharePointException GetUnauthorizedException()
        {
            return new SharePointException("Wrong user or password.", 401);
        }

        internal static SharePointException getCannotUseIntegratedSecurityException()
        {
            return new SharePointException(Messages.CannotUseIntegratedSecurity, 499);
        }

        internal static SharePointException GetMovedException(String originalUrl, WebException webException)
        {
            // Reads Response without a null check, so this expects a WebException that carries a
            // response.
            WebHeaderCollection headers = webException.Response.Headers;
            String newUrl = null;
            // Only the first header matching Location case-insensitively is used, and the loop
            // stops there.
            foreach (String headerName in headers)
            {
                if (!headerName.EqualsIgnoreCase("Location"))
                    continue;

                newUrl = SetUrl(originalUrl, webException.Response.ResponseUri, headers[headerName]);
                break;
            }
            // Without a Location header the web exception's text is kept; otherwise the suggested
            // URL is formatted, preceded by a newline.
            String message = newUrl == null
                ? webException.Message
                : "\n" + String.Format(Messages.TryAnotherUrl, newUrl);
            return new SharePointException(message, 301);
        }

        // set newUrl's host with the originalUrl's virtual directory
        private static String SetUrl(String originalUrl, Uri responseUri, String newUrl)
        {
            // When the response path equals originalUrl (case-insensitive), the Location value is
            // returned unchanged.
            if (responseUri.AbsolutePath.EqualsIgnoreCase(originalUrl))
                return newUrl;

            var uri = new Uri(originalUrl);
            var newUri = new Uri(newUrl);
            return newUri.Scheme + "://" + newUri.Authority + uri.AbsolutePath;
        }

        internal static void HandleException(Exception exception)
        {
            if (exception is WebException)
            {
                var webEx = (WebException)exception;
                var resp = webEx.Response as HttpWebResponse;
                // Both 401 and 403 responses map to the same wrong-credentials exception with code
                // 401; other statuses, or a missing HTTP response, throw nothing here.
                if (resp != null && (resp.StatusCode == HttpStatusCode.Unauthorized || resp.StatusCode == HttpStatusCode.Forbidden))
                    throw GetUnauthorizedException();
            }
            else if (exception is SoapException)
            {
                // SOAP faults are always rethrown as converted exceptions, keeping the fault as
                // the inner exception.
                throw CreateSharePointException((SoapException)exception);
            }

        }

    }
}
