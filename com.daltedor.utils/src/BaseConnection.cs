using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Services.Protocols;
using com.daltedor.utils.log;

namespace com.daltedor.utils
{
    /// <summary>
    /// Base class for all connections.
    /// </summary>
    public class BaseConnection
    {
        /// <summary>
        /// Called on the first certificate error for an authority. The array passes authority,
        /// sender, certificate, chain and policy errors in that order. It returns whether to
        /// accept.
        /// </summary>
        public interface SslCallback
        {
            bool execute(object[] parameters);
        }
        /// <summary>
        /// Static, so it is shared by every connection. When it is null, every certificate with
        /// errors is rejected.
        /// </summary>
        public static SslCallback onCertificateError;

        private string _userAgent;
        private IWebProxy _webProxy;
        private ICredentials _credentials;
        private string _siteUrl;
        private bool _preAuthenticate = true;
        private System.Net.CookieContainer _cookieContainer = WebHelpers.CreateCookieContainer();

        //
        // STATIC INIT - calling this makes sure the static setup of the service point manager has run.
        //

        public static void ForInit()
        {
        }

        /// <summary>
        /// CoarseLock makes prompts run one at a time, so one authority is never asked about twice
        /// at once. FineLock guards only _verifiedHosts, so unblockHost never waits on an open
        /// prompt.
        /// </summary>
        private static object CoarseLock = new object();
        private static object FineLock = new object();

        public static void unblockHost(string authority)
        {
            // With false, only this exact authority is cleared.
            unblockHost(authority, false);
        }

        public static void unblockHost(string authority, bool startsWith)
        {
            HostVerifyData veri;
            lock (FineLock)
            {
                // Only a rejection is removed, so the next error asks again. Accepted hosts stay
                // cached.
                if (_verifiedHosts.TryGetValue(authority, out veri) && !veri.isVerified)
                {
                    _verifiedHosts.Remove(authority);
                }

                if (startsWith)
                {
                    // The added dot means "site" matches "site.example" but not "siteextra". The
                    // exact authority itself was handled above.
                    authority = authority + ".";
                    // The keys are copied first because removing entries while enumerating the
                    // dictionary would throw.
                    string[] keys = new string[_verifiedHosts.Count];
                    _verifiedHosts.Keys.CopyTo(keys, 0);
                    foreach (string key in keys)
                    {
                        if (!CultureUtils.StartsWithIgnoreCase(key, authority))
                        {
                            continue;
                        }
                        if (_verifiedHosts[key].isVerified)
                        {
                            continue;
                        }
                        _verifiedHosts.Remove(key);
                    }
                }
            }
        }

        public static HostVerifyData getHostData(string authority)
        {
            HostVerifyData ret = null;
            // Reads under FineLock and returns null when the authority was never decided.
            lock (FineLock)
            {
                _verifiedHosts.TryGetValue(authority, out ret);
            }
            return ret;
        }

        public class HostVerifyData
        {
            public readonly bool isVerified;
            /// <summary>
            /// Taken from Environment.TickCount. The value wraps about every 24.9 days, so end
            /// minus start is only meaningful over short spans.
            /// </summary>
            public readonly long verifyStart;
            public readonly long verifyEnd;

            public HostVerifyData(long start, long end, bool isVerified)
            {
                this.isVerified = isVerified;
                verifyEnd = end;
                verifyStart = start;
            }
        }

        static BaseConnection()
        {
            // Global to the whole process. Requests send their body at once instead of waiting for
            // a 100-Continue reply.
            System.Net.ServicePointManager.Expect100Continue = false;

            // Added once per process by the static constructor. ForInit exists to trigger it.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += CertificateValidationCallback;

            //
            // When using HTTP 1.1 persistent connections, the maximum number of connections
            // permitted on a ServicePoint instance. The default number of connections is two.
            //
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            //
            // NoDelay
            // Nagle is disabled because Nagle tries to pack multiple write into a single IP packet.
            // This is great efficiency optimization for decades-old technology, dialup and p2p links.
            // However, in modern, high-bandwith low-latency systems with msec precision, Nagling
            // can have a significant performance impact.
            //
            System.Net.ServicePointManager.UseNagleAlgorithm = false;

        }

        private static bool CertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            SslCallback cb = onCertificateError;
            // A certificate with no errors is accepted without consulting the cache or the
            // callback.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }
            if (cb == null)
            {
                return false;
            }

            string authority = null;
            // Some callers pass the authority string directly. Otherwise it is taken from the
            // request URI, for example "host:8443".
            if (sender is string)
            {
                authority = (string)sender;
            }
            else if (sender is WebRequest && ((WebRequest)sender).RequestUri != null)
            {
                authority = ((WebRequest)sender).RequestUri.Authority;
            }
            if (authority == null)
            {
                Logger.Error("No URL found for {0}.", sender);
                return false;
            }

            Int64 verifyStart = System.Environment.TickCount;

            lock (CoarseLock)
            {

                lock (FineLock)
                {
                    HostVerifyData veri;
                    //
                    // The hash might have been accepted while we waited for the lock.
                    //
                    if (_verifiedHosts.TryGetValue(authority, out veri))
                    {
                        // Replays an earlier decision, whether accept or reject. It is the first
                        // lookup under the lock, so a second request for the same host reuses the
                        // first answer.
                        return veri.isVerified;
                    }
                }

                // Runs outside FineLock, so the cache stays readable during a slow prompt. The
                // result is stored even when it is false.
                bool res = cb.execute(new object[] { authority, sender, certificate, chain, sslPolicyErrors });

                lock (FineLock)
                {
                    Int64 verifyEnd = System.Environment.TickCount;
                    _verifiedHosts[authority] = new HostVerifyData(verifyStart, verifyEnd, res);
                }
                return res;
            }
        }
        /// <summary>
        /// Keys ignore case, so "Host" and "host" share one decision.
        /// </summary>
        private static Dictionary<string, HostVerifyData> _verifiedHosts = new Dictionary<string, HostVerifyData>(StringComparer.OrdinalIgnoreCase);

        public BaseConnection(string siteUrl, ICredentials creds, IWebProxy proxy)
        {
            _siteUrl = siteUrl;
            _credentials = creds;
            _webProxy = proxy;
        }

        public IWebProxy Proxy
        {
            get
            {
                return _webProxy;
            }
            set
            {
                _webProxy = value;
            }
        }

        /// <summary>
        /// Whether to use pre-authentication of logins.
        /// </summary>
        public bool PreAuthenticate
        {
            get
            {
                return _preAuthenticate;
            }
            set
            {
                _preAuthenticate = value;
            }
        }

        public virtual ICredentials Credentials
        {
            get
            {
                return _credentials;
            }
            set
            {
                _credentials = value;
            }
        }

        /// <summary>
        /// The site to connect to. This is the base portion that is always part of the URL, i.e., scheme, host and port.
        /// This should NOT include a trailing / - only the host portion.
        /// </summary>
        public string SiteUrl
        {
            get
            {
                return _siteUrl;
            }
            set
            {
                _siteUrl = value;
            }
        }

        public string UserAgent
        {
            get
            {
                // Falls back to the shared default whenever no agent has been set on this
                // connection.
                return _userAgent ?? Utils.getUserAgent();
            }
            set
            {
                _userAgent = value;
            }
        }

        /// <summary>
        /// Initializes a new service proxy object with the configuration in this connection.
        /// </summary>
        /// <param name="service">the service proxy instance to configure</param>
        /// <param name="relativeUrl">the relative URL of the service under the web service</param>
        public virtual void InitializeServiceReference(SoapHttpClientProtocol service, string relativeUrl)
        {
            service.Url = this.SiteUrl + relativeUrl;
            // Assigned only when the value differs.
            if (service.PreAuthenticate != PreAuthenticate)
            {
                service.PreAuthenticate = PreAuthenticate;
            }
            if (CookieContainer != null)
            {
                service.CookieContainer = CookieContainer;
            }
            // Always assigned, so a null from Credentials clears the proxy's credentials. Proxy,
            // by contrast, is only set when non-null.
            service.Credentials = Credentials;
            if (Proxy != null)
                service.Proxy = Proxy;
        }

        /// <summary>
        /// Initializes a new HttpWebRequest with the configuration of this connection.
        /// </summary>
        /// <param name="url">the absolute request URL</param>
        public virtual HttpWebRequest CreateHttpWebRequest(string url)
        {
            HttpWebRequest ret = (HttpWebRequest)HttpWebRequest.Create(url);
            WebHelpers.ConfigureRequest(ret, Proxy);
            ret.PreAuthenticate = PreAuthenticate;
            ret.Credentials = Credentials;
            if (CookieContainer != null)
                ret.CookieContainer = CookieContainer;
            // The default credentials are filled in after the connection's own credentials, so
            // they apply only when this connection has none.
            if (ret.Credentials == null)
            {
                ret.Credentials = CredentialCache.DefaultCredentials;
            }
            // This sets credentials on the proxy object itself, which may be shared with other
            // requests.
            if (ret.Proxy != null && ret.Proxy.Credentials == null)
            {
                ret.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }
            if (CultureUtils.NotEmpty(UserAgent))
                ret.UserAgent = UserAgent;
            return ret;
        }

        public CookieContainer CookieContainer
        {
            get
            {
                return _cookieContainer;
            }
            set
            {
                _cookieContainer = value;
            }
        }
    }
}
