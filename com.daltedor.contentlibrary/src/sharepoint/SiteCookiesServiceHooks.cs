/*
 * Keeps the connection's cookie container in step with the cookies that the registered cookie
 * handlers supply, and retries failed requests when those cookies change. The constructor loads
 * the cookies once. RetryHandler retries when the status stamp test passes or a reload finds
 * changes; otherwise it asks each handler to refresh on the error. OnGetWebRequest waits for
 * handlers that are still connecting. _lastCookieValues holds the set last applied. Any change
 * advances the status stamp and expires the old cookies before the new ones are set. Each step
 * locks on the hooks object.
 */
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;
using System.Collections.Generic;
using System.Net;

namespace com.daltedor.contentlibrary.sharepoint
{
    public class SiteCookiesServiceHooks : BaseServiceHooks
    {
        private readonly SharePointConnection _conn;
        /// <summary>
        /// Maps each handler key to the cookie string last written into the container for the root
        /// site.
        /// </summary>
        private Dictionary<string, string> _lastCookieValues = new Dictionary<string, string>();

        public SiteCookiesServiceHooks(SharePointConnection connection) : base(connection.ServiceHooks)
        {
            _conn = connection;
            RefreshCookiesFromHandlers();
        }

        public override RetryResult RetryHandler(string url, Exception ex, long statusStamp)
        {
            // The lock serializes the stamp test and reload, so failing requests on other threads
            // do not reload cookies at the same time.
            lock (this)
            {
                if (TestStatusStamp(statusStamp))
                    return RetryResult.RETRY1;
                if (RefreshCookiesFromHandlers())
                    return RetryResult.RETRY1;
            }

            bool cookiesRefreshed = false;
            // The |= operator does not short-circuit, so every handler gets refreshOnError even
            // after one reports a refresh.
            foreach (ContentSiteCookieHandler cookieHandler in ContentSiteConnection.getCookieHandlers()) {
                cookiesRefreshed |= cookieHandler.refreshOnError(url, ex);
            }

            if (cookiesRefreshed)
            {
                RefreshCookiesFromHandlers();
                return RetryResult.RETRY2;
            }

            return base.RetryHandler(url, ex, statusStamp);
        }

        public override void OnGetWebRequest(WebRequest req)
        {
            base.OnGetWebRequest(req);

            var url = req.RequestUri.ToString();
            bool cookiesChanged = false;
            foreach (ContentSiteCookieHandler cookieHandler in ContentSiteConnection.getCookieHandlers())
            {
                // The call comes before ||, so each handler is waited on even after an earlier one
                // reported a change.
                cookiesChanged = cookieHandler.waitIfConnecting(url) || cookiesChanged;
            }

            if (cookiesChanged)
            {
                lock (this)
                {
                    RefreshCookiesFromHandlers();
                }
            }
        }

        /// <summary>
        /// Adapter through which cookie handlers reach the connection's raw requests, cookie
        /// container and credentials. A new one is built for each handler call, so its property bag
        /// does not outlive that call.
        /// </summary>
        private class SPConnRequestProvider : WebRequestProvider
        {
            private readonly SharePointConnection _conn;
            private readonly PropertyBag _props = new PropertyBag();

            public SPConnRequestProvider(SharePointConnection conn)
            {
                _conn = conn;
            }

            public object createWebRequest(string url)
            {
                return _conn.RawCreateWebRequest(url);
            }

            public CookieContainer CookieContainer
            {
                get { return _conn.CookieContainer; }
            }

            public ICredentials Credentials
            {
                get { return _conn.Credentials; }
            }

            public string getCookies()
            {
                return SPConnectionInfo.getCookies(_conn);
            }

            public string getPassword(string url)
            {
                return _conn.Credentials.GetCredential(new Uri(url), "Basic").Password;
            }

            #region IProperties
            public string[] getPropertyNames()
            {
                return _props.getPropertyNames();
            }

            public object getProperty(string propertyName)
            {
                return _props.getProperty(propertyName);
            }

            public IProperties setProperty(string propertyName, object value)
            {
                _props.setProperty(propertyName, value);
                return this;
            }

            public IProperties addPropertySource(IProperties source)
            {
                _props.addPropertySource(source);
                return this;
            }

            public string getString(string propertyName)
            {
                return _props.getString(propertyName);
            }

            public bool isTrue(string propertyName)
            {
                return _props.isTrue(propertyName);
            }
            #endregion
        }

        /// <summary>
        /// Returns true when the combined handler cookies differ from the last applied set. When a
        /// later handler repeats a key, its value wins.
        /// </summary>
        private bool RefreshCookiesFromHandlers()
        {
            var cookieValues = new Dictionary<string, string>();
            bool cookiesChanged;
            lock (this)
            {
                cookiesChanged = false;
                var url = new Uri(_conn.RootSite);
                // refresh the cookies using the cookie handlers
                foreach (ContentSiteCookieHandler cookieHandler in ContentSiteConnection.getCookieHandlers()) {
                    try
                    {
                        // get the new cookie value
                        foreach (KeyValue keyValue in cookieHandler.getCookies(new SPConnRequestProvider(_conn), _conn.SiteUrl))
                        {
                            // Once a change is found, the comparison is skipped, but the remaining
                            // values are still collected.
                            if (cookiesChanged || !_lastCookieValues.ContainsKey(keyValue.key) || !_lastCookieValues[keyValue.key].Equals(keyValue.value, StringComparison.Ordinal))
                            {
                                cookiesChanged = true;
                            }
                            cookieValues[keyValue.key] = keyValue.value;
                        }
                    }
                    catch (Exception e) {
                        Logger.Error(e, "Obtaining cookies for Url {0} failed.", url);

                        // An unauthorized error propagates to the caller. Any other error is
                        // logged, and that handler's cookies are left out of the new set.
                        if (ExceptionUtils.isUnauthorized(e))
                            throw;
                    }
                }

                if (!cookiesChanged)
                {
                    // the cookies might have been reduced rather than added.
                    // in such case, we won't need go over every key and compare the values.
                    cookiesChanged = (cookieValues.Count != _lastCookieValues.Count);
                }

                if (cookiesChanged)
                {
                    // new values to the cookies then set them
                    IncStatusStamp();
                    // This must run before _lastCookieValues is replaced, because it expires
                    // cookies named by the old keys.
                    RemoveExternalCookies(_conn);
                    _lastCookieValues = cookieValues;
                    foreach (string value in _lastCookieValues.Values)
                        WebHelpers.SafeSetCookies(_conn.CookieContainer, url, value);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Marks as expired every cookie for the root site whose name equals a key in the current
        /// _lastCookieValues, comparing names by ordinal.
        /// </summary>
        private void RemoveExternalCookies(SharePointConnection conn)
        {
            var url = new Uri(conn.RootSite);
            var httpcookies = conn.CookieContainer.GetCookies(url);
            foreach (string key in _lastCookieValues.Keys)
            {
                foreach (Cookie c in httpcookies)
                {
                    if (string.Equals(c.Name, key, StringComparison.Ordinal))
                    {
                        c.Expired = true;
                        Logger.Debug("Url '{0}': Expiring cookie '{1}'", url, c);
                    }
                }
            }
        }
    }
}
