/*
 * Parses a configured site address into a normalized URL and an authentication type. The
 * constructor URL-decodes the input and keeps the part from http or https up to any query. It then
 * drops a default port and a final slash, and reads the authMode query parameter. The getters only
 * return what the constructor stored.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint {
    internal class SPSiteConfigData : ISiteConfigData {
        public static readonly long AssetLibrary = 268435456L;
        public static readonly long BigDocumentRepository = 16777216L;
        public static readonly long DataConnectionLibrary = 67108864L;
        public static readonly long DocumentLibrary = 33554432L;
        public static readonly long MySiteDocumentLibrary = 144115188075855872L;
        public static readonly long MySitePersonalDocLibSync = 288230376151711744L;
        public static readonly long MySiteSharedDocLibSync = 576460752303423488L;
        public static readonly long None = 0L;
        public static readonly long PersonalSite = 2L;
        public static readonly long PortalSite = 4L;
        public static readonly long ProcessRepository = 536870912L;
        public static readonly long ProfileSite = 72057594037927936L;
        public static readonly long ProjectWorkspace = 8L;
        public static readonly long SharePointSite = 1L;
        public static readonly long SlideLibrary = 134217728L;
        public static readonly long TemplateSource = 1152921504606846976L;
        private const string AuthenticationModeParam = "authMode";
        private const string AuthenticationModeBrowser = "browser";
        private const string AuthenticationModeCustom = "custom";
        private const string AuthenticationModeIntegrated = "windows";
        private const string AuthenticationModeCertificate = "certificate";
        private const string AuthenticationMode365 = "office365";

        private readonly string _url;
        private readonly string _title;
        private readonly AuthenticationType _authType;
        private readonly Regex _urlRegex = new Regex(@"http[s]?://[^?]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Removes :80 or :443 only when a query, a slash or the end follows, so a port such as
        /// :8080 is kept.
        /// </summary>
        private readonly Regex _defaultPortRegex = new Regex(@":(?:80|443)(?=\?|$|/)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches a slash right before a query or the end; because the URL match stops at '?',
        /// only one final slash is removed.
        /// </summary>
        private readonly Regex _trailSlash = new Regex(@"/(?=\?|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        internal SPSiteConfigData(string url, string title) {
            _title = title;
            // Decoding first lets an encoded address, and its query parameter, be matched by the
            // regexes and by the parameter lookup.
            url = HttpUtility.UrlDecode(url);

            var matchResult = _urlRegex.Match(url);
            // Without an http or https URL the constructor stops here: _url stays null, _authType
            // keeps the enum's default value, and authMode is never read.
            if(!matchResult.Success) return;

            _url = matchResult.Value;
            _url = _defaultPortRegex.Replace(_url, string.Empty);
            _url = _trailSlash.Replace(_url, string.Empty);

            var authModeValue = UriQueryBuilder.getParamValue(url, AuthenticationModeParam);
            // The parameter is read from the full decoded input and compared in lower case.
            // office365 maps to BROWSER just like browser, windows maps to INTEGRATED, and
            // anything else, custom and certificate included, maps to AUTO.
            switch(authModeValue.ToLowerInvariant()) {
                case AuthenticationModeBrowser:
                    _authType = AuthenticationType.BROWSER;
                    break;
                case AuthenticationMode365:
                    _authType = AuthenticationType.BROWSER;
                    break;
                case AuthenticationModeIntegrated:
                    _authType = AuthenticationType.INTEGRATED;
                    break;
                default:
                    _authType = AuthenticationType.AUTO;
                    break;
            }
        }

        public string getUrl() {
            return _url;
        }

        public string getTitle() {
            return _title;
        }

        public AuthenticationType getAuthenticationType() {
            return _authType;
        }
    }
}
