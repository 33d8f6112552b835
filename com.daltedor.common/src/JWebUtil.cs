/*
 * Static helpers for a SharePoint-style sign-in flow run from an Eclipse workbench. Some split
 * user names into domain and account, build preview and access URLs from stored item properties,
 * and take URLs, query strings and cookie headers apart. Others match local IPv4 addresses against
 * allowed networks. The nested LocationHandler is built once per sign-in attempt: its constructor
 * may fetch an Office forms result with the given cookies and fixes the start and target URLs,
 * after which navigated URLs are tested against that state with isTargetMatch and isAuthFailed.
 */
using com.daltedor.contentlibrary;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.common
{
    public class JWebUtil : global::java.lang.Object
    {
        public const int DefaultSubnetMask = -256;
        public const string PreviewLoginSites = "PreviewLoginSites";
        public const string PreviewLoginUrlProp = "PreviewLoginUrl";
        public const string PreviewLoginUrlCompletedProp = "PreviewLoginUrlCompleted";
        public const string UseAccessRequest = "UseAccessRequest";
        public const int HTTP_TEMPORARY_REDIRECT = 307;
        /// <summary>
        /// Placeholder in a stored preview login URL that the preview URL getters replace with the
        /// actual site URL.
        /// </summary>
        public const string siteUrlPlaceHolder = "--site-url--";
        public static string EXT_ASPX = ".aspx";
        public static string AboutBlankUrl = "about:blank";
        /// <summary>
        /// The logger is created with getCallerId(), which lazily fills callerId, so it does not
        /// depend on callerId being set earlier.
        /// </summary>
        static readonly global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(JWebUtil).TypeHandle).getName(), getCallerId());
        private static global::ikvm.@internal.CallerID callerId;

        public JWebUtil()
        {
        }

        /// <summary>
        /// Errors are logged, not thrown. Every call passes the same fixed browser id, and Eclipse
        /// browser support hands back the open browser that has that id, so pages share one browser
        /// instead of opening new ones.
        /// </summary>
        public static void openEmbeddedBrowser(string url, string title)
        {
            try
            {
                string browserId = "SidebarSameBrowserForEveryOperation";
                int style = 14;
                org.eclipse.ui.browser.IWebBrowser webBrowser = org.eclipse.ui.PlatformUI.getWorkbench().getBrowserSupport().createBrowser(style, browserId, title, title);
                webBrowser.openURL(new global::java.net.URL(url));
            }
            catch (org.eclipse.ui.PartInitException ex)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "", ex);
            }
            catch (global::java.net.MalformedURLException ex)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "", ex);
            }
        }

        /// <summary>
        /// Collects the value of each KeyValue in order. With pairs from parseCookiePair, each
        /// value is the whole "name=value" text, so the array is ready to send as cookies.
        /// </summary>
        public static string[] getCookiesArray(global::java.util.List cookies)
        {
            var values = new global::java.util.ArrayList(cookies.size());
            for (global::java.util.Iterator iterator = cookies.iterator(); iterator.hasNext(); )
            {
                KeyValue keyValue = (KeyValue)iterator.next();
                values.add(keyValue.value);
            }
            return (string[])values.toArray(new string[0]);
        }

        /// <summary>
        /// Passes a null result through unchanged; the status is logged only when a result exists.
        /// </summary>
        public static OfficeFormsResult fetchOfficeFormsResult(WebRequestProvider provider, string formsUrl, string[] cookies)
        {
            OfficeFormsResult officeFormsBasedAuthURLs = WebHelpers.getOfficeFormsBasedAuthURLs(provider, formsUrl, cookies);
            if (officeFormsBasedAuthURLs != null)
            {
                Log.fine(JTextUtil.format("JWebUtil.fetchOfficeFormsResult: status is '{0}'", new object[] { global::java.lang.Integer.valueOf(officeFormsBasedAuthURLs.httpStatus) }));
            }
            return officeFormsBasedAuthURLs;
        }

        /// <summary>
        /// The key is the trimmed text before the first '=' (code 61), and the value is the whole
        /// untrimmed input, so " a=1" gives key "a" and value " a=1". The input must contain '=',
        /// or the substring call throws; parseCookies checks this first.
        /// </summary>
        public static KeyValue parseCookiePair(string cookie)
        {
            string key = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(cookie, 0, global::java.lang.String.instancehelper_indexOf(cookie, 61)));
            return new KeyValue(key, cookie);
        }

        public static string getDomain(string userName)
        {
            if (JTextUtil.IsNullOrEmpty(userName))
            {
                return userName;
            }
            int index = global::java.lang.String.instancehelper_lastIndexOf(userName, 92);
            if (index != -1)
            {
                return global::java.lang.String.instancehelper_substring(userName, 0, index);
            }
            index = global::java.lang.String.instancehelper_lastIndexOf(userName, 64);
            if (index != -1)
            {
                return global::java.lang.String.instancehelper_substring(userName, index + 1);
            }
            return "";
        }

        public static string getUserWithoutDomain(string userName)
        {
            if (JTextUtil.IsNullOrEmpty(userName))
            {
                return userName;
            }
            int index = global::java.lang.String.instancehelper_lastIndexOf(userName, 92);
            if (index != -1)
            {
                return global::java.lang.String.instancehelper_substring(userName, index + 1);
            }
            index = global::java.lang.String.instancehelper_lastIndexOf(userName, 64);
            if (index != -1)
            {
                return global::java.lang.String.instancehelper_substring(userName, 0, index);
            }
            return userName;
        }

        public static string getPreviewLoginUrl(ProvisionedItem elem, string siteUrl)
        {
            string property = elem.getProperty("PreviewLoginSites", "PreviewLoginUrl");
            string result;
            if (JTextUtil.notEmpty(property))
            {
                result = global::java.lang.String.instancehelper_replace(property, "--site-url--", siteUrl);
            }
            else
            {
                int useAccessRequest = JTextUtil.isTrue(elem.getProperty("PreviewLoginSites", "UseAccessRequest")) ? 1 : 0;
                result = siteUrl + "/_layouts/15/" + ((useAccessRequest == 0) ? "AccessDenied.aspx" : "AccessRequests.aspx");
            }
            return result;
        }

        public static string getUserNameWithDomain(string userName, string serverName)
        {
            if (JTextUtil.IsNullOrEmpty(userName))
            {
                return userName;
            }
            string domain = getDomain(userName);
            if (JTextUtil.IsNullOrEmpty(domain))
            {
                string wwwPrefix = "www.";
                if (JTextUtil.startsWithIgnoreCase(serverName, wwwPrefix))
                {
                    serverName = global::java.lang.String.instancehelper_substring(serverName, global::java.lang.String.instancehelper_length(wwwPrefix), global::java.lang.String.instancehelper_length(serverName));
                }
                int dotIndex = global::java.lang.String.instancehelper_indexOf(serverName, ".");
                if (-1 != dotIndex)
                {
                    serverName = global::java.lang.String.instancehelper_substring(serverName, 0, dotIndex);
                }
                domain = serverName;
            }
            return domain + '\\' + getUserWithoutDomain(userName);
        }

        /// <summary>
        /// Uses the PreviewLoginUrlCompleted property when it is set, with the same placeholder
        /// replacement. Otherwise it falls back to the full rules of getPreviewLoginUrl.
        /// </summary>
        public static string getPreviewLoginUrlCompleted(ProvisionedItem elem, string siteUrl)
        {
            string property = elem.getProperty("PreviewLoginSites", "PreviewLoginUrlCompleted");
            string result;
            if (JTextUtil.notEmpty(property))
            {
                result = global::java.lang.String.instancehelper_replace(property, "--site-url--", siteUrl);
            }
            else
            {
                result = getPreviewLoginUrl(elem, siteUrl);
            }
            return result;
        }

        public static string getUserNameWithDomain(ConnectionInfoEx connectionInfo)
        {
            string user = connectionInfo.getUser();
            if (JTextUtil.IsNullOrEmpty(user))
            {
                return getUserNameWithDomain(global::java.lang.System.getenv("USERNAME"), global::java.lang.System.getenv("USERDOMAIN"));
            }
            string domain = getDomain(user);
            if (JTextUtil.IsNullOrEmpty(domain))
            {
                try
                {
                    var url = new java.net.URL(connectionInfo.getUrl());
                    domain = url.getHost();
                }
                catch (java.net.MalformedURLException ex)
                {
                    Log.log(global::java.util.logging.Level.SEVERE, "", ex);
                }
            }
            return getUserNameWithDomain(user, domain);
        }

        public static string fixImagePath(string input, string siteUrl)
        {
            string regex = "<img([^>]+?)src=\"/";
            global::java.util.regex.Pattern pattern = global::java.util.regex.Pattern.compile(regex);
            global::java.util.regex.Matcher matcher = pattern.matcher(input);
            global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
            while (matcher.find())
            {
                string replacement = JTextUtil.format("<img{0}src=\"{1}/", new object[] { matcher.group(1), siteUrl });
                // appendReplacement copies the text since the last match and then the rebuilt tag;
                // appendTail adds whatever follows the final match.
                matcher.appendReplacement(stringBuffer, replacement);
            }
            matcher.appendTail(stringBuffer);
            return stringBuffer.toString();
        }

        public static string removeImageTags(string html)
        {
            return replaceImageTags(html, "");
        }

        private static int IPV4ToInt(global::java.net.InetAddress ip)
        {
            byte[] address = ip.getAddress();
            return ((int)address[0] << 24) | ((int)address[1] << 16) | ((int)address[2] << 8) | ((int)address[3] << 0);
        }

        public static bool localIPAddressInAllowedRange(string[] allowedRanges, string subnetMask)
        {
            int mask;
            try
            {
                // InetAddress.getByName also accepts host names, which it resolves through DNS; a
                // failure to resolve leads to the default mask.
                mask = IPV4ToInt(global::java.net.InetAddress.getByName(subnetMask));
            }
            catch (global::java.net.UnknownHostException)
            {
                mask = DefaultSubnetMask;
            }
            for (global::java.util.Iterator iterator = getLocalIPv4Addresses().iterator(); iterator.hasNext(); )
            {
                global::java.net.InetAddress inetAddress = (global::java.net.InetAddress)iterator.next();
                int localAddress = IPV4ToInt(inetAddress);
                for (int i = 0; i < allowedRanges.Length; i++)
                {
                    string range = allowedRanges[i];
                    int allowedAddress = 0;
                    try
                    {
                        allowedAddress = IPV4ToInt(global::java.net.InetAddress.getByName(global::java.lang.String.instancehelper_trim(range)));
                    }
                    catch (global::java.net.UnknownHostException)
                    {
                        Log.warning("Allowed network address " + range + " is not valid.");
                    }
                    if ((allowedAddress & mask) == (localAddress & mask))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool isTopLevelSiteURL(string fullUrl)
        {
            if (JTextUtil.IsNullOrEmpty(fullUrl))
            {
                return false;
            }
            try
            {
                global::java.net.URL url = new global::java.net.URL(fullUrl);
                return JTextUtil.IsNullOrEmpty(JFileUtil.removeTrailingSlash(url.getPath()));
            }
            catch (global::java.net.MalformedURLException)
            {
                return false;
            }
        }

        public static string getTopLevelSiteURL(string fullUrl)
        {
            if (JTextUtil.IsNullOrEmpty(fullUrl))
            {
                return null;
            }
            try
            {
                global::java.net.URL url = new global::java.net.URL(fullUrl);
                string urlText = url.toString();
                return global::java.lang.String.instancehelper_substring(urlText, 0, global::java.lang.String.instancehelper_lastIndexOf(urlText, url.getPath()));
            }
            catch (global::java.net.MalformedURLException)
            {
                return null;
            }
        }

        public static string getAuthority(string fullUrl)
        {
            if (JTextUtil.IsNullOrEmpty(fullUrl)) return null;
            try
            {
                global::java.net.URL url = new global::java.net.URL(fullUrl);
                return url.getAuthority();
            }
            catch (global::java.net.MalformedURLException)
            {
                return null;
            }
        }

        /// <summary>
        /// Empty input gives "", but a malformed URL gives null, so callers must handle both
        /// values.
        /// </summary>
        public static string getSiteHost(string siteUrl)
        {
            if (JTextUtil.IsNullOrEmpty(siteUrl)) return "";
            try
            {
                global::java.net.URL url = new global::java.net.URL(siteUrl);
                return url.getHost();
            }
            catch (global::java.net.MalformedURLException)
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces each whole &lt;img ...&gt; tag that has a quoted src (single or double quotes)
        /// with the replacement. replaceAll treats '$' and '\\' in the replacement as group syntax.
        /// </summary>
        public static string replaceImageTags(string html, string replacement)
        {
            string regex = "<img[\\s\\S]+?src\\s*?=\\s*?[\"'](\\s*?[\\S]+?\\s*?)[\"'][\\s\\S]*?>";
            return global::java.lang.String.instancehelper_replaceAll(html, regex, replacement);
        }

        /// <summary>
        /// Walks every interface and gathers its non-loopback IPv4 addresses, dropping duplicates.
        /// If enumeration throws, the exception is logged and the addresses collected so far are
        /// returned, so the list may be empty.
        /// </summary>
        private static global::java.util.List getLocalIPv4Addresses()
        {
            var addresses = new global::java.util.ArrayList();
            try
            {
                global::java.util.Enumeration networkInterfaces = global::java.net.NetworkInterface.getNetworkInterfaces();
                while (networkInterfaces.hasMoreElements())
                {
                    global::java.net.NetworkInterface networkInterface = (global::java.net.NetworkInterface)networkInterfaces.nextElement();
                    global::java.util.Enumeration inetAddresses = networkInterface.getInetAddresses();
                    while (inetAddresses.hasMoreElements())
                    {
                        global::java.net.InetAddress inetAddress = (global::java.net.InetAddress)inetAddresses.nextElement();
                        if (!inetAddress.isLoopbackAddress() && inetAddress is global::java.net.Inet4Address && !addresses.contains(inetAddress))
                        {
                            addresses.add(inetAddress);
                        }
                    }
                }
            }
            catch (global::java.net.SocketException ex)
            {
                Log.severe("Socket exception in getLocalIPv4Address:" + ex.getLocalizedMessage());
            }
            return addresses;
        }

        /// <summary>
        /// Any parse error on either side makes the URLs unequal instead of throwing.
        /// </summary>
        public static bool isSameUrl(string a, string b)
        {
            try
            {
                return new global::java.net.URL(a).equals(new global::java.net.URL(b));
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        public static global::java.util.Map splitQuery(string query)
        {
            var linkedHashMap = new global::java.util.LinkedHashMap();
            string[] pairs = global::java.lang.String.instancehelper_split(query, "&");
            for (int i = 0; i < pairs.Length; i++)
            {
                string pair = pairs[i];
                // The single empty pair of an empty query (or one between "&&") adds nothing, and a
                // key without '=' takes an empty value, as "a=" does.
                if (global::java.lang.String.instancehelper_length(pair) == 0) continue;
                // Appending '=' lets the split below give a key with an empty value, so "flag" is
                // stored as "flag" -> "". URLDecoder also turns '+' into a space and throws on a
                // bad escape such as "%zz".
                if (global::java.lang.String.instancehelper_indexOf(pair, "=") == -1) pair = pair + "=";
                int separatorIndex = global::java.lang.String.instancehelper_indexOf(pair, "=");
                // A repeated key keeps its first position but takes the last value. For example,
                // "a=1&b=x%20y" gives {a=1, b="x y"} in that order.
                linkedHashMap.put(global::java.net.URLDecoder.decode(global::java.lang.String.instancehelper_substring(pair, 0, separatorIndex), "UTF-8"), global::java.net.URLDecoder.decode(global::java.lang.String.instancehelper_substring(pair, separatorIndex + 1), "UTF-8"));
            }
            return linkedHashMap;
        }

        /// <summary>
        /// Splits a cookie header on ';' and skips parts without '='. Each kept part becomes a
        /// KeyValue with a non-empty key: "a=1; b=2; flag" gives two entries, with keys "a" and
        /// "b".
        /// </summary>
        public static global::java.util.List parseCookies(string cookies)
        {
            var result = new global::java.util.ArrayList();
            string[] parts = global::java.lang.String.instancehelper_split(cookies, ";");
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (global::java.lang.String.instancehelper_indexOf(part, 61) == -1) continue;
                KeyValue keyValue = parseCookiePair(part);
                if (JTextUtil.notEmpty(keyValue.key) && JTextUtil.notEmpty(keyValue.value))
                {
                    Log.fine(JTextUtil.format("JWebUtil.parseCookies. Parsed cookie: {0}={1}", new object[] { keyValue.key, keyValue.value }));
                    result.add(keyValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Lazily creates the single CallerID on first use. The static logger initializer calls it,
        /// so it must not depend on other static state.
        /// </summary>
        internal static global::ikvm.@internal.CallerID getCallerId()
        {
            if (callerId == null) callerId = new LoggerCallerId();
            return callerId;
        }

        /// <summary>
        /// Holds the URLs for one browser sign-in attempt, fixed in the constructor, and decides
        /// whether a navigated URL means the sign-in finished or failed.
        /// </summary>
        public class LocationHandler : global::java.lang.Object
        {
            public LocationHandler(WebRequestProvider requestProvider, string url, string formsElementPath, string siteElementPath, bool closeEmptyBrowser, global::java.util.List invalidHttpStatuses, bool skipOfficeFormsAuth, bool useOfficeFormsAuth, global::java.util.List cookies)
            {
                // A sign-in failure is detected by navigation to this forms sign-in page under the
                // site URL; isAuthFailed compares against it.
                this._authFailedUrl = url + "/_forms/default.aspx?wa=wsignin1.0";
                this._formsUrl = url + formsElementPath;
                this._closeEmptyBrowser = closeEmptyBrowser;
                this._requestProvider = requestProvider;
                this._formsAuthSucceeded = false;
                // When Office forms auth is skipped, no request is made, the site is taken as
                // valid, and hasValidCookies stays false.
                if (skipOfficeFormsAuth)
                {
                    this._validSiteUrl = true;
                }
                else
                {
                    OfficeFormsResult officeFormsResult = this.fetchOfficeFormsResult(JWebUtil.getCookiesArray(cookies));
                    // The site counts as invalid when the returned status is in the caller's list
                    // of invalid statuses.
                    this._validSiteUrl = !invalidHttpStatuses.contains(global::java.lang.Integer.valueOf(officeFormsResult.httpStatus));
                    // When forms auth is wanted, the probe did not return 200 and it supplied
                    // exactly two URLs, they become the start and target. Matching is then exact
                    // only, and the constructor stops here, so hasValidCookies stays false.
                    if (useOfficeFormsAuth && officeFormsResult.httpStatus != 200 && officeFormsResult.data.Length == 2)
                    {
                        this._startUrl = officeFormsResult.data[0];
                        this._targetUrl = officeFormsResult.data[1];
                        this._matchPrefix = false;
                        JWebUtil.Log.fine(JTextUtil.format("JWebUtil.LocationHandler: _validSiteUrl: {0} _startUrl: {1} _targetUrl: {2} httpStatus={3}", new object[] { global::java.lang.Boolean.valueOf(this._validSiteUrl), this._startUrl, this._targetUrl, global::java.lang.Integer.valueOf(officeFormsResult.httpStatus) }));
                        return;
                    }
                    // A 200 from the probe means the given cookies already work, which
                    // hasValidCookies reports.
                    if (officeFormsResult.httpStatus == 200)
                    {
                        this._formsAuthSucceeded = true;
                    }
                }
                if (JFileUtil.isHttpUrl(siteElementPath))
                {
                    this._startUrl = siteElementPath;
                    this._targetUrl = url;
                }
                else
                {
                    string siteUrl = url + siteElementPath;
                    this._targetUrl = siteUrl;
                    this._startUrl = siteUrl;
                }
                this._matchPrefix = true;
                JWebUtil.Log.fine(JTextUtil.format("JWebUtil.LocationHandler: _validSiteUrl: {0} _startUrl: {1} _targetUr: {2}", new object[] { global::java.lang.Boolean.valueOf(this._validSiteUrl), this._startUrl, this._targetUrl }));
            }

            /// <summary>
            /// A URL matches when it equals the target ignoring case, or starts with the target
            /// while prefix matching is on. It also matches when it contains any of the
            /// ';'-separated return URLs from the browser auth configuration, or when it is
            /// about:blank and empty browsers should close.
            /// </summary>
            private bool isTargetMatchInternal(string url)
            {
                string returnUrls = ((BaseConfigurationElement)BrowserAuthenticationConfiguration.BrowserAuthReturnUrl).getValue();
                if (!global::java.lang.String.instancehelper_equalsIgnoreCase(url, this._targetUrl))
                {
                    if (!this._matchPrefix || !JFileUtil.urlStartsWith(url, this._targetUrl))
                    {
                        if (!JTextUtil.notEmpty(returnUrls) || !JTextUtil.containsAnyIgnoreCase(url, global::java.lang.String.instancehelper_split(returnUrls, ";")))
                        {
                            if (!this._closeEmptyBrowser || !global::java.lang.String.instancehelper_equalsIgnoreCase(url, AboutBlankUrl))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }

            public virtual bool isTargetMatch(string url)
            {
                JWebUtil.Log.fine("JWebUtil.LocationHandler.isTargetMatch " + url);
                if (!this.isTargetMatchInternal(url))
                {
                    if (!this.isTargetMatchInternal(global::java.lang.String.instancehelper_replace(url, "/_layouts/15/", "/_layouts/")))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Sends the cookies to the forms URL built in the constructor from url plus
            /// formsElementPath.
            /// </summary>
            public virtual OfficeFormsResult fetchOfficeFormsResult(string[] cookies)
            {
                return JWebUtil.fetchOfficeFormsResult(this._requestProvider, this._formsUrl, cookies);
            }

            public virtual bool hasValidCookies()
            {
                return this._formsAuthSucceeded;
            }

            public virtual string getTargetUrl()
            {
                return this._targetUrl;
            }

            public virtual string getStartUrl()
            {
                return this._startUrl;
            }

            public virtual bool isValidSiteurl()
            {
                return this._validSiteUrl;
            }

            /// <summary>
            /// True when the URL equals the forms sign-in page ignoring case, or, with prefix
            /// matching on, starts with it. After the two-URL Office forms case, only exact
            /// equality counts.
            /// </summary>
            public virtual bool isAuthFailed(string url)
            {
                if (!global::java.lang.String.instancehelper_equalsIgnoreCase(url, this._authFailedUrl))
                {
                    if (!this._matchPrefix || !JFileUtil.urlStartsWith(url, this._authFailedUrl))
                    {
                        return false;
                    }
                }
                return true;
            }

            private WebRequestProvider _requestProvider;

            private readonly string _formsUrl;

            private string _startUrl;

            private string _targetUrl;

            private readonly string _authFailedUrl;

            private readonly bool _closeEmptyBrowser;

            /// <summary>
            /// True unless start and target came from the Office forms result;
            /// isTargetMatchInternal and isAuthFailed both check it.
            /// </summary>
            private bool _matchPrefix;

            private bool _validSiteUrl;

            private bool _formsAuthSucceeded;
        }

        /// <summary>
        /// The concrete CallerID that getCallerId creates for the class logger.
        /// </summary>
        private sealed class LoggerCallerId : global::ikvm.@internal.CallerID
        {
            internal LoggerCallerId()
            {
            }
        }
    }
}
