using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace com.daltedor.utils
{
    /// <summary>
    /// A connection that builds web requests for one site and sends REST (JSON) and CSOM (XML)
    /// posts and gets through them. Requests carry the connection's credentials, proxy, cookies,
    /// client certificate and connection group, and redirects are not followed unless
    /// AllowAutoRedirect is set.
    /// </summary>
    public class RESTConnection : BaseConnection
    {
        /// <summary>
        /// The authentication scheme seen on the connection. Basic, NTLM, Kerberos and Digest are
        /// what a request was answered with; AuthType reports them as BASIC_SC and
        /// WINDOWS_INTEGRATED.
        /// </summary>
        public enum AuthenticationType
        {
            Unknown,
            Basic,
            NTLM,
            Kerberos,
            Digest,
            WINDOWS_INTEGRATED,
            BASIC_SC,
            FBA_SC
        }

        /// <summary>
        /// The scheme a connection authenticated with and whether the server keeps that
        /// authentication for the connection (Persistent-Auth).
        /// </summary>
        protected class AuthConfig
        {
            public readonly AuthenticationType _authenticationType;
            public readonly bool _persistentAuth;

            public AuthConfig(AuthenticationType authenticationType, bool persistentAuth)
            {
                _authenticationType = authenticationType;
                _persistentAuth = persistentAuth;
            }
        }

        private const string JsonVerbose = "application/json;odata=verbose";

        /// <summary>
        /// supportedSslProtocols names the SSL/TLS protocols to allow, as for setSupportedSslProtocols.
        /// </summary>
        public RESTConnection(string supportedSslProtocols) : base(null, null, null)
        {
            setSupportedSslProtocols(supportedSslProtocols);
        }

        /// <summary>
        /// Allows the protocols named in value (SecurityProtocolType names such as "Tls12",
        /// separated by ',', ';', '|' or spaces) for all connections of the process. An empty value,
        /// or one naming no known protocol, leaves the current setting.
        /// </summary>
        public static void setSupportedSslProtocols(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            SecurityProtocolType protocols = 0;
            foreach (string name in value.Split(new[] { ',', ';', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SecurityProtocolType p;
                if (Enum.TryParse(name.Trim(), true, out p)) protocols |= p;
            }
            if (protocols != 0)
                ServicePointManager.SecurityProtocol = protocols;
        }

        public bool AllowAutoRedirect { get; set; }

        public X509Certificate ClientCertificate { get; set; }

        public bool UnsafeAuthenticatedConnectionSharing { get; set; }

        /// <summary>
        /// Scheme and authority of the site, e.g. "https://host:8080".
        /// </summary>
        public string RootSite
        {
            get { return SiteUrl.getRootSite(); }
        }

        /// <summary>
        /// The connection group requests are pooled in; empty for the default pool.
        /// </summary>
        public string ConnectionGroupName
        {
            get { return CreateSecureGroupName(); }
        }

        protected virtual string CreateSecureGroupName()
        {
            return string.Empty;
        }

        protected virtual AuthConfig GetAuthConfig()
        {
            return null;
        }

        /// <summary>
        /// The scheme the connection authenticated with: Basic as BASIC_SC, NTLM and Kerberos as
        /// WINDOWS_INTEGRATED; Unknown until known.
        /// </summary>
        public AuthenticationType AuthType
        {
            get
            {
                AuthConfig config = GetAuthConfig();
                if (config == null) return AuthenticationType.Unknown;
                switch (config._authenticationType)
                {
                    case AuthenticationType.Basic: return AuthenticationType.BASIC_SC;
                    case AuthenticationType.NTLM:
                    case AuthenticationType.Kerberos: return AuthenticationType.WINDOWS_INTEGRATED;
                    default: return config._authenticationType;
                }
            }
        }

        /// <summary>
        /// The form digest posts must carry as X-RequestDigest; null when the server needs none.
        /// </summary>
        public virtual string GetXRequestDigest()
        {
            return null;
        }

        /// <summary>
        /// url as it is when absolute, else joined to the site url, or to RootSite when fromRoot.
        /// </summary>
        public string GetAbsoluteUrl(string url, bool fromRoot)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return url;
            string baseUrl = fromRoot ? RootSite : SiteUrl;
            return baseUrl.TrimEnd('/') + "/" + (url ?? string.Empty).TrimStart('/');
        }

        /// <summary>
        /// A request for url with the connection's settings, not seen by any hook.
        /// </summary>
        public HttpWebRequest RawCreateWebRequest(string absoluteUrl)
        {
            HttpWebRequest req = CreateHttpWebRequest(absoluteUrl);
            req.AllowAutoRedirect = AllowAutoRedirect;
            if (ClientCertificate != null)
                req.ClientCertificates.Add(ClientCertificate);
            string group = ConnectionGroupName;
            if (CultureUtils.NotEmpty(group))
                req.ConnectionGroupName = group;
            req.UnsafeAuthenticatedConnectionSharing = UnsafeAuthenticatedConnectionSharing;
            return req;
        }

        public virtual HttpWebRequest CreateWebRequest(string absoluteUrl)
        {
            return RawCreateWebRequest(absoluteUrl);
        }

        public HttpWebRequest CreateWebRequest(string url, bool fromRoot)
        {
            return CreateWebRequest(GetAbsoluteUrl(url, fromRoot));
        }

        /// <summary>
        /// Runs func once; connections with retry rules override this to repeat failed calls.
        /// </summary>
        public virtual T RetryWebCall<T>(string url, Functor<T> func)
        {
            return func();
        }

        public T RetryWebCall<T>(Functor<T> func)
        {
            return RetryWebCall(null, func);
        }

        /// <summary>
        /// A POST (or the given method) to url carrying body: XML bodies as text/xml, others as
        /// verbose OData JSON, with the form digest when there is one. headers are added last and
        /// may replace Accept and Content-Type.
        /// </summary>
        public HttpWebRequest CreateRestPostRequest(string url, IDictionary<string, string> headers, bool login, string body, string method)
        {
            HttpWebRequest req = CreateWebRequest(url);
            req.Method = string.IsNullOrEmpty(method) ? "POST" : method;
            req.Accept = JsonVerbose;
            string contentType = body != null && body.TrimStart().StartsWith("<") ? "text/xml" : JsonVerbose;
            string digest = GetXRequestDigest();
            if (!string.IsNullOrEmpty(digest))
                req.Headers["X-RequestDigest"] = digest;
            contentType = AddHeaders(req, headers, contentType);
            return req.SetBody(contentType, body);
        }

        public string postRestRequest(string url, bool login, string body)
        {
            return postRestRequest(url, null, login, body);
        }

        /// <summary>
        /// Posts body to url and returns the reply text. With login the call goes through
        /// RetryWebCall, so the connection's sign-in and retry rules apply.
        /// </summary>
        public string postRestRequest(string url, IDictionary<string, string> headers, bool login, string body)
        {
            Functor<string> call = () => WebHelpers.GetResponseText(CreateRestPostRequest(url, headers, login, body, null));
            return login ? RetryWebCall(url, call) : call();
        }

        /// <summary>
        /// Posts the first count bytes of buffer to url as binary content and returns the reply
        /// text.
        /// </summary>
        public string postRestRequestForUpload(string url, byte[] buffer, int count)
        {
            return RetryWebCall(url, () =>
            {
                HttpWebRequest req = CreateWebRequest(url);
                req.Method = "POST";
                req.Accept = JsonVerbose;
                req.ContentType = "application/octet-stream";
                string digest = GetXRequestDigest();
                if (!string.IsNullOrEmpty(digest))
                    req.Headers["X-RequestDigest"] = digest;
                req.ContentLength = count;
                using (Stream s = req.GetRequestStream())
                    s.Write(buffer, 0, count);
                return WebHelpers.GetResponseText(req);
            });
        }

        /// <summary>
        /// GETs url and returns the reply text, asking for verbose OData JSON when useOData, plain
        /// JSON otherwise.
        /// </summary>
        public string getRestResponse(string url, IDictionary<string, string> headers, bool login, bool useOData)
        {
            Functor<string> call = () =>
            {
                HttpWebRequest req = CreateWebRequest(url);
                req.Method = "GET";
                req.Accept = useOData ? JsonVerbose : "application/json";
                AddHeaders(req, headers, null);
                return WebHelpers.GetResponseText(req);
            };
            return login ? RetryWebCall(url, call) : call();
        }

        /// <summary>
        /// Adds headers to req; returns the content type to use, contentType unless headers
        /// name one.
        /// </summary>
        private static string AddHeaders(HttpWebRequest req, IDictionary<string, string> headers, string contentType)
        {
            if (headers == null) return contentType;
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    contentType = header.Value;
                else if (string.Equals(header.Key, "Accept", StringComparison.OrdinalIgnoreCase))
                    req.Accept = header.Value;
                else
                    req.Headers[header.Key] = header.Value;
            }
            return contentType;
        }
    }
}
