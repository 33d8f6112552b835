/*
 * Static helpers that classify exceptions and pull error details out of them. Several walk the
 * InnerException chain to the first WebException, SoapException or ExceptionErrorCode and read an
 * HTTP status, a numeric error code or a localized message from it. The status and error-code
 * getters return -1 when nothing applies, and isCommunicationException and isUnauthorized build on
 * getStatusCode. The message lookups return an empty string for statuses or socket errors they do
 * not map. NetExceptionUtils exposes the same status as an HttpStatusCode extension.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml;
using com.daltedor.utils.Properties;

namespace com.daltedor.utils {
    public static class ExceptionUtils {
        // common HRESULTS for SharePoint
        public const int AccessIsDenied = unchecked((int) 0x80070005); // -2147024891 
        /// <summary>
        /// Value getSoapErrorCode returns for a fault whose code is the SOAP envelope's Client
        /// code.
        /// </summary>
        public const int SoapClientError = 25;

        public static bool isWebException(this Exception e) {
            return e is WebException;
        }

        public static object GetExceptionData(Exception e, object key) {
            return e != null ? e.Data[key] : null;
        }

        /// <summary>
        /// True only when the chain holds a WebException that carries no HTTP status, meaning a
        /// transport failure rather than an error response; getStatusCode repeats the same walk.
        /// </summary>
        public static bool isCommunicationException(Exception ex) {
            while( ex != null && !(ex is WebException) )
                ex = ex.InnerException;
            return ex != null && getStatusCode(ex) == -1;
        }

        /// <summary>
        /// Never returns. The Exception return type lets a call stand in a throw statement to
        /// satisfy definite-assignment and return-path checks.
        /// </summary>
        public static Exception throwAccessFromUIThreadException() {
            throw new AccessFromUIThreadException();
        }

        public static bool isAccessFromUIThreadException(Exception e) {
            return e is AccessFromUIThreadException;
        }

        public static Exception throwApplicationException(string msg) {
            throw new ApplicationException(msg);
        }

        public static bool isApplicationException(Exception e) {
            return e is ApplicationException;
        }

        public static bool isIOException(Exception e) {
	        return e is IOException;
        }

        public static bool isInvalidOperationException(Exception e) {
            return e is InvalidOperationException;
        }

        public static bool isServerSideSoapException(Exception e) {
            return e is SoapException && ((SoapException) e).Code == SoapException.ServerFaultCode;
        }

        // No better way to handle different versions of WSS
        public static int getSoapErrorCode(SoapException ex) {
            if( ex == null ) return -1;

            // An envelope Client fault takes priority and maps to SoapClientError, whatever the
            // detail element holds.
            if( ex.Code != null && !ex.Code.IsEmpty && ex.Code.Name == "Client" && ex.Code.Namespace == "http://schemas.xmlsoap.org/soap/envelope/" )
                return SoapClientError;

            // Otherwise the detail's errorcode element is read as hexadecimal, e.g. text
            // 0x80070005 yields -2147024891, equal to AccessIsDenied; text that is not hex makes
            // Convert.ToInt32 throw FormatException.
            if( ex.Detail != null ) {
                XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(ex.Detail.OwnerDocument.NameTable);
                xmlnsManager.AddNamespace("soap", "http://schemas.microsoft.com/sharepoint/soap/");

                XmlNode errorCodeNode = ex.Detail.SelectSingleNode("soap:errorcode", xmlnsManager);
                if( errorCodeNode != null )
                    return Convert.ToInt32(errorCodeNode.InnerText, 16);
            }

            // this thing happens since WSS3.0 SP2
            // Error: The file %uri% already exists....(HRESULT: 0x80040E14)
            // Version: Forefront Protection 2010 for SharePoint
            string[] parts = (ex.Message ?? "").Split(' ');
            // Stays -1 when no token ends with "HRESULT:", and also when a failed parse has reset
            // res to 0 and the loop goes on.
            int res = -1;
            // Scans for a token ending in "HRESULT:" and parses the next one as hex after trimming
            // trailing ')', e.g. "(HRESULT: 0x80040E14)" gives -2147217900. The last token is
            // never tested as a marker because it has no successor.
            for( int i = 0; i < parts.Length - 1; i++ )
                if( parts[i].EndsWithIgnoreCase("HRESULT:") && parts[i + 1].TrimEnd(')').InvTryParse(NumberStyles.HexNumber, out res) )
                    break;

            return res;
        }

        /// <summary>
        /// Walks to the first ExceptionErrorCode or SoapException. That exception's own ErrorCode
        /// wins unless it is 0 or -1; otherwise the SOAP parse decides, which yields -1 when
        /// nothing was found or the found exception is not a SoapException.
        /// </summary>
        public static int getErrorCode(Exception ex) {
            string msg = ex?.Message ?? string.Empty;
            while (ex != null && !(ex is ExceptionErrorCode || ex is SoapException))
                ex = ex.InnerException;

            int code = -1;

            // ReSharper disable once MergeSequentialPatterns
            if( ex is ExceptionErrorCode )
                code = ((ExceptionErrorCode)ex).ErrorCode;

            return (code != 0 && code != -1) ? code : getSoapErrorCode(ex as SoapException);
        }

        /// <summary>
        /// Only a ProtocolError WebException carrying an HttpWebResponse has a status, e.g. a 404
        /// reply gives 404, while a timeout or a chain without any WebException gives -1.
        /// </summary>
        public static int getStatusCode(Exception ex) {
            while( ex != null && !(ex is WebException) )
                ex = ex.InnerException;

            WebException webEx = (WebException) ex;
            if( webEx == null || webEx.Status != WebExceptionStatus.ProtocolError || !(webEx.Response is HttpWebResponse) )
                return -1;

            return (int) ((HttpWebResponse)webEx.Response).StatusCode;
        }

        /// <summary>
        /// Tests only the exception itself, not its inner chain. Protocol errors and responses with
        /// an HTTP status get an empty string, so only transport-level statuses map to messages;
        /// unlisted statuses are also empty.
        /// </summary>
        public static string getNetWebExceptionMessage(Exception ex) {
            WebException webEx = ex as WebException;
            if( webEx == null || webEx.Status == WebExceptionStatus.ProtocolError || webEx.Response is HttpWebResponse )
                return string.Empty;

            switch( webEx.Status ) {
                case WebExceptionStatus.ConnectFailure:
                    return ErrorMessages.ConnectFailure;
                case WebExceptionStatus.ConnectionClosed:
                    return ErrorMessages.ConnectionClosed;
                case WebExceptionStatus.KeepAliveFailure:
                    return ErrorMessages.KeepAliveFailure;
                case WebExceptionStatus.NameResolutionFailure:
                    return ErrorMessages.NameResolutionFailure;
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    return ErrorMessages.ProxyNameResolutionFailure;
                case WebExceptionStatus.ReceiveFailure:
                    return ErrorMessages.ReceiveFailure;
                case WebExceptionStatus.RequestProhibitedByProxy:
                    return ErrorMessages.RequestProhibitedByProxy;
                case WebExceptionStatus.SecureChannelFailure:
                    return ErrorMessages.SecureChannelFailure;
                case WebExceptionStatus.SendFailure:
                    return ErrorMessages.SendFailure;
                case WebExceptionStatus.Timeout:
                    return ErrorMessages.Timeout;
                case WebExceptionStatus.TrustFailure:
                    return ErrorMessages.TrustFailure;
                case WebExceptionStatus.UnknownError:
                    return ErrorMessages.UnknownError;
            }
            return string.Empty;
        }

        /// <summary>
        /// Any UnauthorizedAccessException in the chain counts; otherwise a 401 status from the
        /// first WebException decides. A null ex falls through to a -1 status and returns false.
        /// </summary>
        public static bool isUnauthorized(Exception ex) {

            for( Exception e = ex; e != null; e = e.InnerException )
                if( e is UnauthorizedAccessException ) return true;

            return ex.getStatusCode() == HttpStatusCode.Unauthorized;
        }

        /// <summary>
        /// Reads only the exception itself, not inner ones; TimedOut reuses the same Timeout
        /// message as the web-exception path.
        /// </summary>
        public static string getNetSocketErrorMessage(Exception ex) {
            SocketException socketEx = ex as SocketException;
            if( socketEx == null )
                return string.Empty;
            switch( socketEx.SocketErrorCode ) {
                case SocketError.AddressAlreadyInUse:
                    return ErrorMessages.AddressAlreadyInUse;
                case SocketError.ConnectionReset:
                    return ErrorMessages.ConnectionReset;
                case SocketError.NetworkDown:
                    return ErrorMessages.NetworkDown;
                case SocketError.NetworkReset:
                    return ErrorMessages.NetworkReset;
                case SocketError.NetworkUnreachable:
                    return ErrorMessages.NetworkUnreachable;
                case SocketError.SocketError:
                    return ErrorMessages.SocketError;
                case SocketError.ConnectionRefused:
                    return ErrorMessages.ConnectionRefused;
                case SocketError.HostNotFound:
                    return ErrorMessages.HostNotFound;
                case SocketError.HostUnreachable:
                    return ErrorMessages.HostUnreachable;
                case SocketError.HostDown:
                    return ErrorMessages.HostDown;
                case SocketError.TimedOut:
                    return ErrorMessages.Timeout;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Extension form of getStatusCode; its -1 result casts to an HttpStatusCode with no named
    /// member.
    /// </summary>
    public static class NetExceptionUtils {
        public static System.Net.HttpStatusCode getStatusCode(this Exception ex) {
            return (HttpStatusCode) ExceptionUtils.getStatusCode(ex);
        }
    }
}
