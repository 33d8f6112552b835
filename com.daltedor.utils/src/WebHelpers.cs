using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using com.daltedor.utils.log;

namespace com.daltedor.utils
{
    /// <summary>
    /// URL, cookie and HTTP request helpers shared by the connections.
    /// </summary>
    public static class WebHelpers
    {
        private static int _uploadBufferLimit = 4 * 1024 * 1024;
        private static bool _languageHeader;
        private static bool _emitStackTrace;
        private static bool _testCallsFromUI;

        // "/:w:/r/" style segment that SharePoint Online puts after the host in app links.
        private static readonly Regex AppSegment = new Regex("^/:[a-z]{1,2}:/r/", RegexOptions.IgnoreCase);

        #region settings

        public static int getUploadBufferLimit()
        {
            return _uploadBufferLimit;
        }

        public static void setUploadBufferLimit(int limit)
        {
            _uploadBufferLimit = limit;
        }

        public static void enableLanguageHeader(bool enable)
        {
            _languageHeader = enable;
        }

        public static bool isLanguageHeaderEnabled()
        {
            return _languageHeader;
        }

        public static void setEmitStackTraceRequests(bool emit)
        {
            _emitStackTrace = emit;
        }

        public static void testNetworksCallsFromUI(bool test)
        {
            _testCallsFromUI = test;
        }

        #endregion

        #region requests

        /// <summary>
        /// Applies the proxy (when given) and the global request options: the UI language as
        /// Accept-Language, a logged stack trace per request and the UI-thread check.
        /// </summary>
        public static void ConfigureRequest(HttpWebRequest request, IWebProxy proxy)
        {
            if (proxy != null)
                request.Proxy = proxy;
            if (_languageHeader)
                request.Headers[HttpRequestHeader.AcceptLanguage] = CultureInfo.CurrentUICulture.Name;
            if (_emitStackTrace)
                Logger.Debug("Request to {0} from:{1}{2}", request.RequestUri, Environment.NewLine, new StackTrace(1));
            if (_testCallsFromUI && System.Windows.Forms.Application.MessageLoop)
                Logger.Error(new AccessFromUIThreadException(), "Request to {0}", request.RequestUri);
        }

        public static CookieContainer CreateCookieContainer()
        {
            // Sign-in cookies (FedAuth, rtFa) are often larger than the default 4 KB limit.
            return new CookieContainer { MaxCookieSize = 64 * 1024, PerDomainCapacity = 100 };
        }

        /// <summary>
        /// Sets the cookies of a Set-Cookie style header; a malformed header is logged, not thrown.
        /// </summary>
        public static void SafeSetCookies(this CookieContainer container, Uri uri, string cookieHeader)
        {
            try
            {
                container.SetCookies(uri, cookieHeader);
            }
            catch (CookieException e)
            {
                Logger.Warn(e, "Cannot set cookies for {0}", uri);
            }
        }

        public static NetworkCredential getBasicCredentials(this WebRequestProvider provider, string url)
        {
            var creds = provider.Credentials;
            return creds == null ? null : creds.GetCredential(new Uri(url), "Basic");
        }

        /// <summary>
        /// Writes body as UTF-8 with the given content type; returns the request for chaining.
        /// </summary>
        public static HttpWebRequest SetBody(this HttpWebRequest request, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
            request.ContentType = contentType;
            request.ContentLength = bytes.Length;
            using (var s = request.GetRequestStream())
                s.Write(bytes, 0, bytes.Length);
            return request;
        }

        public static HttpWebRequest SetFormBody(this HttpWebRequest request, string form)
        {
            return SetBody(request, "application/x-www-form-urlencoded", form);
        }

        /// <summary>
        /// Writes the command bytes and then the whole body stream into the request.
        /// </summary>
        public static void SetVMWRequestStream(Stream bodyStream, HttpWebRequest request, byte[] commandBytes)
        {
            using (var s = request.GetRequestStream())
            {
                if (commandBytes != null)
                    s.Write(commandBytes, 0, commandBytes.Length);
                if (bodyStream != null)
                    bodyStream.CopyTo(s);
            }
        }

        public static string GetResponseText(HttpWebRequest request)
        {
            using (var resp = (HttpWebResponse)request.GetResponse())
                return resp.GetResponseText();
        }

        public static string GetResponseText(HttpWebRequest request, out WebHeaderCollection headers, out HttpStatusCode status)
        {
            using (var resp = (HttpWebResponse)request.GetResponse())
            {
                headers = resp.Headers;
                status = resp.StatusCode;
                return resp.GetResponseText();
            }
        }

        /// <summary>
        /// Reads the body in the response's character set, UTF-8 when none is given.
        /// </summary>
        public static string GetResponseText(this HttpWebResponse response)
        {
            var encoding = Encoding.UTF8;
            try
            {
                if (response.CharacterSet.NotEmpty())
                    encoding = Encoding.GetEncoding(response.CharacterSet);
            }
            catch (ArgumentException)
            {
            }
            using (var sr = new StreamReader(response.GetResponseStream(), encoding))
                return sr.ReadToEnd();
        }

        public static IDictionary<string, object> GetJsonResponse(this HttpWebRequest request)
        {
            return GetResponseText(request).readJson();
        }

        public static void DownloadResponseStrmToStream(Stream response, Stream output)
        {
            response.CopyTo(output);
        }

        /// <summary>
        /// The Location header of resp resolved against uri; null when there is none.
        /// </summary>
        public static string resolveLocationHeader(string uri, HttpWebResponse resp)
        {
            var location = resp.Headers[HttpResponseHeader.Location];
            if (!location.NotEmpty())
                return null;
            Uri result;
            return Uri.TryCreate(new Uri(uri), location, out result) ? result.AbsoluteUri : null;
        }

        /// <summary>
        /// Sends an OPTIONS request with the cookies to formsUrl. A server that wants forms sign-in
        /// answers with the X-Forms_Based_Auth_Required and X-Forms_Based_Auth_Return_Url headers,
        /// which become data[0] (start page) and data[1] (return page).
        /// </summary>
        public static OfficeFormsResult getOfficeFormsBasedAuthURLs(WebRequestProvider provider, string formsUrl, string[] cookies)
        {
            HttpWebResponse resp = null;
            try
            {
                var request = (HttpWebRequest)provider.createWebRequest(formsUrl);
                request.Method = "OPTIONS";
                request.AllowAutoRedirect = false;
                request.Headers["X-FORMS_BASED_AUTH_ACCEPTED"] = "t";
                request.CookieContainer = CreateCookieContainer();
                if (cookies != null)
                    foreach (var cookie in cookies)
                        request.CookieContainer.SafeSetCookies(request.RequestUri, cookie);
                resp = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                resp = e.Response as HttpWebResponse;
                if (resp == null)
                {
                    Logger.Warn(e, "Forms authentication check of {0} failed", formsUrl);
                    return new OfficeFormsResult(-1, null);
                }
            }
            using (resp)
            {
                var required = resp.Headers["X-Forms_Based_Auth_Required"];
                var returnUrl = resp.Headers["X-Forms_Based_Auth_Return_Url"];
                return new OfficeFormsResult((int)resp.StatusCode,
                    required.NotEmpty() && returnUrl.NotEmpty() ? new[] { required, returnUrl } : null);
            }
        }

        /// <summary>
        /// Office 365 sign-in cookies for url, first through the client object model, then through
        /// the claims sign-in flow. A failure gives status 401 and no cookies.
        /// </summary>
        public static OfficeFormsResult getCookies(WebRequestProvider provider, string url)
        {
            OfficeFormsResult result = null;
            try
            {
                result = CSOMHelpers.getCookies(provider, url) ?? new Office365AuthHelpers(provider, url).getCookies();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Getting Office 365 cookies for {0} failed", url);
            }
            return result ?? new OfficeFormsResult((int)HttpStatusCode.Unauthorized, null);
        }

        /// <summary>
        /// The proxy address for url: the override when set, else the system proxy; null for a
        /// direct connection.
        /// </summary>
        public static string getNetProxy(string url, string proxyOverride)
        {
            if (proxyOverride.NotEmpty())
                return proxyOverride;
            var uri = new Uri(url);
            var proxy = WebRequest.GetSystemWebProxy();
            if (proxy == null || proxy.IsBypassed(uri))
                return null;
            var proxyUri = proxy.GetProxy(uri);
            return proxyUri == null || proxyUri == uri ? null : proxyUri.AbsoluteUri;
        }

        #endregion

        #region urls

        /// <summary>
        /// Scheme and authority of url, e.g. "https://host:8080"; throws for a non-absolute url.
        /// </summary>
        public static string getRootSite(this string url)
        {
            return new Uri(url).GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// Like getRootSite, but an empty or non-absolute url is returned as it is.
        /// </summary>
        public static string getHostPartAndSchema(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.GetLeftPart(UriPartial.Authority) : url;
        }

        public static string getHostPartOfUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : url;
        }

        /// <summary>
        /// The absolute path of url without query or fragment; a relative url is taken from the
        /// server root.
        /// </summary>
        public static string getPathFromUrl(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                return uri.AbsolutePath;
            var end = url.IndexOfAny(new[] { '?', '#' });
            var path = end >= 0 ? url.Substring(0, end) : url;
            return path.StartsWith("/") ? path : "/" + path;
        }

        /// <summary>
        /// "https://tenant-my.sharepoint.com" becomes "https://tenant.sharepoint.com".
        /// </summary>
        public static string removeOffice365MySiteMark(string site)
        {
            return site == null ? null : Regex.Replace(site, "-my(?=\\.)", string.Empty, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Whether the first path segment of url is one of the path-based site collection roots
        /// (e.g. "sites", "teams").
        /// </summary>
        public static bool IsPathBasedSiteCollectionUrl(string url, string[] wildCards)
        {
            var segments = getPathFromUrl(url).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return segments.Length > 1 && Array.Exists(wildCards, w => w.Trim().EqualsIgnoreCase(segments[0]));
        }

        /// <summary>
        /// The site collection url holding url: "https://host/sites/name" for a path-based one,
        /// else "https://host".
        /// </summary>
        public static string GetRootSiteCollectionUrl(string url, string[] wildCards)
        {
            var root = getRootSite(url);
            if (!IsPathBasedSiteCollectionUrl(url, wildCards))
                return root;
            var segments = getPathFromUrl(url).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return root + "/" + segments[0] + "/" + segments[1];
        }

        /// <summary>
        /// Whether url is prefix itself or lies under it, ignoring case and a trailing slash.
        /// </summary>
        public static bool urlStartsWith(this string url, string prefix)
        {
            if (url == null || prefix == null)
                return false;
            prefix = prefix.TrimEnd('/');
            if (!url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return false;
            return url.Length == prefix.Length || "/?#".IndexOf(url[prefix.Length]) >= 0;
        }

        /// <summary>
        /// With unescape, both urls are compared in unescaped form, so an encoded url matches a
        /// plain prefix.
        /// </summary>
        public static bool urlStartsWith(string url, string prefix, bool unescape)
        {
            return unescape ? urlStartsWith(UnescapeDataStringEx(url), UnescapeDataStringEx(prefix)) : urlStartsWith(url, prefix);
        }

        /// <summary>
        /// Compares only the first length characters of url.
        /// </summary>
        public static bool urlStartsWith(string url, string prefix, int length)
        {
            return url != null && urlStartsWith(url.Length > length ? url.Substring(0, length) : url, prefix);
        }

        /// <summary>
        /// Of the urls that url lies under, the longest one; string.Empty when there is none.
        /// </summary>
        public static string getBestMatchingUrl(string[] urls, string url)
        {
            var best = string.Empty;
            foreach (var candidate in urls)
                if (candidate != null && candidate.TrimEnd('/').Length > best.TrimEnd('/').Length && urlStartsWith(url, candidate))
                    best = candidate;
            return best;
        }

        /// <summary>
        /// The first of urls on the same host as url; null when there is none.
        /// </summary>
        public static string getMatchingUrlByHost(string[] urls, string url)
        {
            var host = getHostPartOfUrl(url);
            foreach (var candidate in urls)
                if (getHostPartOfUrl(candidate).EqualsIgnoreCase(host))
                    return candidate;
            return null;
        }

        /// <summary>
        /// The value of a query parameter of url, decoded; null when the parameter is absent.
        /// </summary>
        public static string getQueryParamFromUrl(string url, string name)
        {
            if (url == null)
                return null;
            var match = Regex.Match(url, "[?&]" + Regex.Escape(name) + "=([^&#]*)", RegexOptions.IgnoreCase);
            return match.Success ? HttpUtility.UrlDecode(match.Groups[1].Value) : null;
        }

        /// <summary>
        /// Drops the "/:w:/r" app segment of a SharePoint Online link, so
        /// "https://t.sharepoint.com/:w:/r/sites/a/doc.docx" becomes ".../sites/a/doc.docx".
        /// </summary>
        public static string removeAppSegment(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? removeAppSegment(uri).Uri.AbsoluteUri : url;
        }

        public static UriBuilder removeAppSegment(Uri url)
        {
            var builder = new UriBuilder(url);
            builder.Path = AppSegment.Replace(builder.Path, "/");
            return builder;
        }

        /// <summary>
        /// A list page url carrying the folder in RootFolder (or id) becomes the folder url, e.g.
        /// ".../Shared Documents/Forms/AllItems.aspx?RootFolder=/sites/a/Shared Documents/F" gives
        /// "https://host/sites/a/Shared Documents/F". Other urls are returned as they are.
        /// </summary>
        public static string getUrlWithNormalizedRootFolderPath(string url)
        {
            return getUrlWithNormalizedRootFolderPath(url, false);
        }

        public static string getUrlWithNormalizedRootFolderPath(string url, bool escapeSpecial)
        {
            var folder = getQueryParamFromUrl(url, "RootFolder");
            if (!folder.NotEmpty() && url != null && url.IndexOf(".aspx?", StringComparison.OrdinalIgnoreCase) >= 0)
                folder = getQueryParamFromUrl(url, "id");
            Uri uri;
            if (!folder.NotEmpty() || !folder.StartsWith("/") || !Uri.TryCreate(url, UriKind.Absolute, out uri))
                return url;
            return uri.GetLeftPart(UriPartial.Authority) + (escapeSpecial ? escapeSpecialCharacters(folder) : folder);
        }

        /// <summary>
        /// Normalizes url for display or comparison: backslashes become slashes and the url is
        /// turned into its unescaped form (escape false) or its escaped form (escape true). With
        /// normalizeOfficeAppsUrl the "/:w:/r" app segment is dropped; with normalizeHostName the
        /// host is lower-cased and, unless keepSchemeInHostName, the scheme is dropped. A trailing
        /// slash is kept.
        /// </summary>
        public static string normalizeUrl(this string url, bool escape = false, bool normalizeHostName = false,
                                          bool normalizeOfficeAppsUrl = false, bool keepSchemeInHostName = false)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            url = UnescapeDataStringEx(url.Trim().Replace('\\', '/'));
            var match = Regex.Match(url, "^([a-z][a-z0-9+.-]*://)([^/?#]*)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success)
                return escape ? partialEscapeUrl(url) : url;
            string scheme = match.Groups[1].Value, host = match.Groups[2].Value, rest = match.Groups[3].Value;
            if (normalizeOfficeAppsUrl)
                rest = AppSegment.Replace(rest, "/");
            if (escape)
                rest = partialEscapeUrl(rest);
            if (normalizeHostName)
            {
                host = host.ToLowerInvariant();
                scheme = keepSchemeInHostName ? scheme.ToLowerInvariant() : string.Empty;
            }
            return scheme + host + rest;
        }

        /// <summary>
        /// Percent-encodes what may not stand in a url (spaces, non-ASCII, quotes ...) and leaves
        /// reserved characters and existing escapes alone. With escapeSpecialCharacters, '%' and
        /// '#' are first taken as parts of names and escaped too.
        /// </summary>
        public static string partialEscapeUrl(string url, bool escapeSpecialCharacters = false)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            if (escapeSpecialCharacters)
                url = WebHelpers.escapeSpecialCharacters(url);
            var sb = new StringBuilder(url.Length);
            foreach (var b in Encoding.UTF8.GetBytes(url))
            {
                var c = (char)b;
                if (b < 0x80 && (char.IsLetterOrDigit(c) || "-._~:/?#[]@!$&'()*+,;=%".IndexOf(c) >= 0))
                    sb.Append(c);
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes the characters SharePoint allows in file and folder names but that have a
        /// meaning in urls: '%' and '#'.
        /// </summary>
        public static string escapeSpecialCharacters(string text)
        {
            return text == null ? null : text.Replace("%", "%25").Replace("#", "%23");
        }

        public static string unescapeSpecialCharacters(this string text)
        {
            return text == null ? null : text.Replace("%23", "#").Replace("%25", "%");
        }

        /// <summary>
        /// Uri.UnescapeDataString that passes null through.
        /// </summary>
        public static string UnescapeDataStringEx(this string text)
        {
            return text == null ? null : Uri.UnescapeDataString(text);
        }

        /// <summary>
        /// Uri.EscapeDataString without its length limit; null passes through.
        /// </summary>
        public static string EscapeDataStringEx(string text)
        {
            if (text == null)
                return null;
            const int chunk = 32000;
            var sb = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i += chunk)
            {
                var len = Math.Min(chunk, text.Length - i);
                // Keep a surrogate pair in one chunk.
                if (len == chunk && char.IsHighSurrogate(text[i + len - 1]))
                    len--;
                sb.Append(Uri.EscapeDataString(text.Substring(i, len)));
                i -= chunk - len;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes every character of illegalChars from filename.
        /// </summary>
        public static string removeFileIllegalChars(string filename, char[] illegalChars)
        {
            if (filename == null)
                return null;
            var sb = new StringBuilder(filename.Length);
            foreach (var c in filename)
                if (Array.IndexOf(illegalChars, c) < 0)
                    sb.Append(c);
            return sb.ToString();
        }

        #endregion
    }
}
