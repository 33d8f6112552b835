using System;
using System.Text.RegularExpressions;
using System.Net;
using System.Web.Services.Protocols;

using R = System.Text.RegularExpressions.Regex;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Classifies exceptions from SOAP and HTTP calls. Any exception type not checked here yields
    /// false.
    /// </summary>
    public class ErrorUtil
    {
        /// <summary>
        /// Checks if specified exception has a 404 error code, meaning the URL is not found.
        /// </summary>
        /// <param name="ex">The exception to check.</param>
        /// <returns>True if it's a 404 error.</returns>
        public static bool IsNotFoundException(Exception ex)
        {
            bool b = false;
            if (ex is System.Web.HttpException)
            {
                System.Web.HttpException hEx = ((System.Web.HttpException)ex);
                int code = hEx.GetHttpCode();
                b = (code == 404);
            }
            else if (ex is SharePointException)
            {
                // A SharePointException is judged by its inner exception, recursively. One with no
                // inner exception yields false.
                if (ex.InnerException != null)
                    b = ErrorUtil.IsNotFoundException(ex.InnerException);
            }
            else if (ex is WebException)
            {
                WebException wEx = ((WebException)ex);
                // Only a ProtocolError status carries an HTTP response to inspect. Timeouts, DNS
                // or connection failures yield false.
                if (wEx.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse httpWebResponse = ((HttpWebResponse)wEx.Response);
                    // 410 Gone is treated as not found, the same as 404.
                    b = httpWebResponse.StatusCode == HttpStatusCode.NotFound ||
                        httpWebResponse.StatusCode == HttpStatusCode.Gone;
                }
            }
            return b;
        }

        /// <summary>
        /// Return true if this exception is caused by calling a method that does not exists.
        /// </summary>
        public static bool MethodNotFound(string name, SoapException ex)
        {
            // Any exception while building or matching the pattern, such as a null ex, is reported
            // as false.
            try
            {
                // matched for strings similar to: "the value of HTTP Header SOAPAction: http://schemas.microsoft.com/sharepoint/soap/AddWebParts."
                string r = @"the\s+value\s+of\s+HTTP\s+Header\s+SOAPAction\s*:\s*http://schemas.microsoft.com/sharepoint/soap/" + name + @"\s*\.\s*$";
                // name is inserted into the pattern unescaped, so regex metacharacters in it act
                // as pattern syntax. The pattern only matches at the end of the message.
                return R.IsMatch(ex.Message, r, RegexOptions.Compiled);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Checks if specified exception has a 401 error code, meaning the user doesn't have access to the URL.
        /// </summary>
        /// <param name="ex">The exception to check.</param>
        /// <returns>True if it's a 401 or 403 error.</returns>
        public static bool IsUnauthorizedAccessException(Exception ex)
        {
            bool b = false;
            if (ex is System.Web.HttpException)
            {
                System.Web.HttpException hEx = ((System.Web.HttpException)ex);
                int code = hEx.GetHttpCode();
                // 403 Forbidden counts as access denied along with 401.
                b = (code == 401 || code == 403);
            }
            else if (ex is System.UnauthorizedAccessException)
            {
                // Any UnauthorizedAccessException counts, whatever its message.
                b = true;
            }
            else if (ex is SharePointException)
            {
                if (ex.InnerException != null)
                    b = ErrorUtil.IsUnauthorizedAccessException(ex.InnerException);
            }
            else if (ex is WebException)
            {
                WebException wEx = ((WebException)ex);
                if (wEx.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse httpWebResponse = ((HttpWebResponse)wEx.Response);
                    b = httpWebResponse.StatusCode == HttpStatusCode.Unauthorized ||
                        httpWebResponse.StatusCode == HttpStatusCode.Forbidden;
                }
            }
            return b;
        }
    }
}
