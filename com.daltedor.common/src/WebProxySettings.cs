/*
 * Finds the web proxy for a URL, supplies its credentials, and reruns network operations that a
 * proxy rejects for lack of credentials. getProxyData takes the proxy address either from the net
 * proxy lookup or from Eclipse proxy data, and wraps it in ProxyServerData. That object's
 * getCredentials looks first at the in-memory values, then at the proxy data, then at the
 * preference store. retryWithProxy runs an operation; on an HTTP 407 failure it asks the user
 * through ProxyCredentialsJob, stores the answer under preference keys built from the proxy
 * address, and runs the operation again. The static username and password fields are shared by the
 * credential lookup and the retry decision.
 */
namespace com.daltedor.common
{
    #region Imports
    using com.daltedor.configurations;
    using com.daltedor.contentlibrary;
    using com.daltedor.utils;
    #endregion
    
    
    /// <summary>
    /// <p>Java name: com/daltedor/common/WebProxySettings</p>
    /// </summary>
    public class WebProxySettings : global::java.lang.Object
    {
        
        /// <summary>
        /// Assigned in the static constructor, so it is ready before any static method logs.
        /// </summary>
        private static global::java.util.logging.Logger Log;
        
        public const int MAX_PROXY_RETRIES = 3;
        
        /// <summary>
        /// Process-wide credentials set only by saveInMemoryUserAndPassword. They take priority
        /// over stored preferences whenever net proxy settings are not in use.
        /// </summary>
        private static string inMemoryUserName;
        
        private static string inMemoryPassword;
        
        /// <summary>
        /// Returns null when the key is absent, and callers treat that null as "not stored".
        /// </summary>
        public static string loadString(string key)
        {
            return ((global::org.osgi.service.prefs.Preferences)com.daltedor.common.Activator.getPreferences()).get(key, default(string));
        }
        
        public static void removeString(string key)
        {
            ((global::org.osgi.service.prefs.Preferences)com.daltedor.common.Activator.getPreferences()).remove(key);
        }
        
        /// <summary>
        /// Writes the value and flushes at once, so a stored credential persists without a later
        /// save.
        /// </summary>
        public static void saveString(string key, string str)
        {
            ((global::org.osgi.service.prefs.Preferences)com.daltedor.common.Activator.getPreferences()).put(key, str);
            // A failed flush is logged and swallowed, and the put before it is not undone, so
            // callers cannot tell whether the value reached the backing store.
            try
            {
                ((global::org.osgi.service.prefs.Preferences)com.daltedor.common.Activator.getPreferences()).flush();
            }
            catch (global::org.osgi.service.prefs.BackingStoreException t)
            {
                global::com.daltedor.common.WebProxySettings.Log.log(global::java.util.logging.Level.SEVERE, "Cannot save IPersistentPreferenceStore", t);
                return;
            }
        }
        
        private static string getHostUri(global::org.eclipse.core.net.proxy.IProxyData data)
        {
            string host = "http://" + data.getHost();
            if (data.getPort() != -1)
            {
                host = host + ":" + data.getPort();
            }
            return global::java.net.URLDecoder.decode(host, "UTF-8");
        }
        
        /// <summary>
        /// Runs op, and after each failure that the private overload accepts it prompts for
        /// credentials and runs op again. Any other failure goes to Utils.rethrow.
        /// </summary>
        public static object retryWithProxy(global::com.daltedor.contentlibrary.SiteWebProxyData proxyServer, global::org.eclipse.swt.widgets.Shell parent, global::com.daltedor.common.RunnableWithResult op)
        {
            // Counts prompts only. The post-increment check lets retryCount 0, 1 and 2 through, so
            // op runs at most four times with at most three prompts.
            int retryCount = 0;
            while (true)
            {
                try
                {
                    return op.run();
                }
                catch (global::System.Exception t)
                {
                    if (retryCount++ < 3 && global::com.daltedor.common.WebProxySettings.retryWithProxy(proxyServer, t, parent))
                    {
                        continue;
                    }
                    global::com.daltedor.utils.Utils.rethrow(t);
                }
            }
        }
        
        /// <summary>
        /// Returns true only when the caller should retry. It returns false when there is no proxy,
        /// when the failure is not a 407, or when credentials already come from memory or proxy
        /// data, since asking again would not change them.
        /// </summary>
        private static bool retryWithProxy(global::com.daltedor.contentlibrary.SiteWebProxyData proxyServer, global::System.Exception t, global::org.eclipse.swt.widgets.Shell parent)
        {
            if (!(proxyServer != default(global::com.daltedor.contentlibrary.SiteWebProxyData)) || !global::com.daltedor.common.WebProxySettings.isCausedByProxyCredentials(t))
            {
                return false;
            }
            if (global::com.daltedor.common.WebProxySettings.isPreferencesProxyCredentials(proxyServer.getAddress()))
            {
                return false;
            }
            // One-element array shared with ProxyCredentialsJob so the dialog's return code comes
            // back to this thread. It is read right after syncUIExec returns.
            int[] retVal = new int[1];
            new global::com.daltedor.common.WebProxySettings.ProxyCredentialsJob(proxyServer, parent, retVal).syncUIExec(true);
            // A result of 1 hands the original exception to Utils.rethrow instead of retrying.
            // Other results fall through to a retry; after a result of 0, the prompted values are
            // already stored in preferences.
            if (retVal[0] == 1)
            {
                global::com.daltedor.utils.Utils.rethrow(t);
            }
            return true;
        }
        
        /// <summary>
        /// 407 is the HTTP status "Proxy Authentication Required".
        /// </summary>
        private static bool isCausedByProxyCredentials(global::System.Exception t)
        {
            return global::com.daltedor.utils.ExceptionUtils.getStatusCode(t) == 407;
        }
        
        /// <summary>
        /// Reports whether credentials come from memory or from Eclipse proxy data rather than from
        /// a prompt. Any exception, such as a malformed URL, is logged and yields false.
        /// </summary>
        public static bool isPreferencesProxyCredentials(string url)
        {
            try
            {
                // When net proxy settings are in use this method always answers false, so a 407
                // can always lead to a prompt.
                if (com.daltedor.common.Activator.useNetProxySettings())
                {
                    return false;
                }
                // Both in-memory values must be non-empty; a username without a password does not
                // count.
                if (com.daltedor.common.JTextUtil.notEmpty(global::com.daltedor.common.WebProxySettings.inMemoryPassword) && com.daltedor.common.JTextUtil.notEmpty(global::com.daltedor.common.WebProxySettings.inMemoryUserName))
                {
                    return true;
                }
                // Eclipse proxy data counts only when both user id and password are non-null.
                global::java.net.URL urlObj = new global::java.net.URL(url);
                global::org.eclipse.core.net.proxy.IProxyData proxyData = com.daltedor.common.Activator.getProxyData(urlObj);
                return proxyData != default(global::org.eclipse.core.net.proxy.IProxyData) && (proxyData.getUserId() != default(string) && proxyData.getPassword() != default(string));
            }
            catch (global::System.Exception t)
            {
                global::com.daltedor.common.WebProxySettings.Log.log(global::java.util.logging.Level.SEVERE, "", t);
                return false;
            }
        }
        
        static WebProxySettings()
        {
            global::com.daltedor.common.WebProxySettings.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.WebProxySettings>.Value.getName());
        }
        
        public WebProxySettings()
        {
        }
        
        public static void saveInMemoryUserAndPassword(string username, string password)
        {
            com.daltedor.common.WebProxySettings.inMemoryUserName = username;
            com.daltedor.common.WebProxySettings.inMemoryPassword = password;
        }
        
        /// <summary>
        /// Returns null when no proxy applies to the URL, or when anything throws, for example a
        /// malformed URL; the failure is logged.
        /// </summary>
        public static global::com.daltedor.contentlibrary.SiteWebProxyData getProxyData(string url)
        {
            try
            {
                global::java.net.URL urlObj = new global::java.net.URL(url);
                bool useNetProxy = com.daltedor.common.Activator.useNetProxySettings();
                global::org.eclipse.core.net.proxy.IProxyData proxyData = com.daltedor.common.Activator.getProxyData(urlObj);
                string proxyUri;
                // With net proxy settings on, the address comes from WebHelpers.getNetProxy using
                // the SidebarConfiguration.ProxyOverride value, and proxyData is kept only for
                // later credential lookup.
                if (useNetProxy)
                {
                    proxyUri = com.daltedor.utils.WebHelpers.getNetProxy(global::java.lang.String.valueOf(url), ((global::com.daltedor.configurations.BaseConfigurationElement)com.daltedor.configurations.SidebarConfiguration.ProxyOverride).getValue());
                }
                else if ((object)proxyData == null)
                {
                    proxyUri = null;
                }
                else
                {
                    proxyUri = com.daltedor.common.WebProxySettings.getHostUri(proxyData);
                }
                // An empty or null address means a direct connection, so null is returned.
                if (com.daltedor.common.JTextUtil.notEmpty(proxyUri))
                {
                    com.daltedor.common.WebProxySettings.Log.fine("Found proxy " + proxyUri + " for host " + (object)urlObj);
                    return new global::com.daltedor.common.WebProxySettings.ProxyServerData(proxyUri, useNetProxy, proxyData);
                }
                com.daltedor.common.WebProxySettings.Log.fine("No proxy needed for host " + (object)urlObj);
            }
            catch (global::System.Exception t)
            {
                global::com.daltedor.common.WebProxySettings.Log.log(global::java.util.logging.Level.SEVERE, "", t);
            }
            return default(global::com.daltedor.contentlibrary.SiteWebProxyData);
        }
        
        /// <summary>
        /// With silent set, op runs exactly once with no prompt and no retry, so its exception
        /// reaches the caller directly.
        /// </summary>
        public static object retryWithProxy(global::com.daltedor.contentlibrary.SiteWebProxyData proxyServer, bool silent, global::org.eclipse.swt.widgets.Shell parent, global::com.daltedor.common.RunnableWithResult op)
        {
            if (silent)
            {
                return op.run();
            }
            return global::com.daltedor.common.WebProxySettings.retryWithProxy(proxyServer, parent, op);
        }
        
        /// <summary>
        /// Proxy address together with the source needed to find its credentials later. proxyData
        /// may be null when net proxy settings chose the address.
        /// </summary>
        internal class ProxyServerData : global::java.lang.Object, global::com.daltedor.contentlibrary.SiteWebProxyData
        {
            
            private string valueUrl;
            
            private bool useNetProxy;
            
            private global::org.eclipse.core.net.proxy.IProxyData proxyData;
            
            internal ProxyServerData(string str, bool b, global::org.eclipse.core.net.proxy.IProxyData ipd)
            {
                this.valueUrl = str;
                this.useNetProxy = b;
                this.proxyData = ipd;
            }
            
            public virtual string getAddress()
            {
                return this.valueUrl;
            }
            
            /// <summary>
            /// Looks up credentials in this order: the in-memory values, then the Eclipse proxy
            /// data, then the preference store keyed by the address. It returns null unless both
            /// username and password end up non-empty.
            /// </summary>
            public virtual global::com.daltedor.contentlibrary.SiteCredentials getCredentials()
            {
                string username = default(string);
                string password = default(string);
                // Chosen when inMemoryUserName is non-null even if the password is null; a missing
                // password then falls back to preferences on its own.
                if (!this.useNetProxy && (object)com.daltedor.common.WebProxySettings.inMemoryUserName != null)
                {
                    username = com.daltedor.common.WebProxySettings.inMemoryUserName;
                    password = com.daltedor.common.WebProxySettings.inMemoryPassword;
                }
                else
                {
                    // Proxy data is consulted only when JUIUtil.IKVM is false.
                    if (!global::com.daltedor.common.JUIUtil.IKVM)
                    {
                        if ((object)this.proxyData != null)
                        {
                            username = this.proxyData.getUserId();
                            password = this.proxyData.getPassword();
                        }
                    }
                }
                // Username and password fall back to preferences separately, so one may come from
                // memory or proxy data and the other from the store.
                string resultUsername = username;
                if ((object)resultUsername == null)
                {
                    resultUsername = com.daltedor.common.WebProxySettings.loadString(this.valueUrl + ":Username");
                }
                string resultPassword = password;
                if ((object)resultPassword == null)
                {
                    string key = this.valueUrl + ":Password";
                    // Keys ending in "003" hold values encrypted with CryptoProviders.alb and are
                    // tried first.
                    string secured = com.daltedor.common.WebProxySettings.loadString(key + "003");
                    if (com.daltedor.common.JTextUtil.notEmpty(secured))
                    {
                        resultPassword = global::com.daltedor.common.CryptoProviders.alb.decrypt(secured);
                    }
                    else
                    {
                        // The plain ":Password" key holds a value decrypted with
                        // CryptoProviders.DES. A non-empty result is re-encrypted with alb under
                        // the "003" key and the plain key is removed, so later lookups take the
                        // first branch.
                        secured = com.daltedor.common.WebProxySettings.loadString(key);
                        resultPassword = !com.daltedor.common.JTextUtil.notEmpty(secured) ? default(string) : global::com.daltedor.common.CryptoProviders.DES.decrypt(secured);
                        if (com.daltedor.common.JTextUtil.notEmpty(resultPassword))
                        {
                            com.daltedor.common.WebProxySettings.removeString(key);
                            secured = global::com.daltedor.common.CryptoProviders.alb.encrypt(resultPassword);
                            if (com.daltedor.common.JTextUtil.notEmpty(secured))
                            {
                                com.daltedor.common.WebProxySettings.saveString(key + "003", secured);
                            }
                        }
                    }
                }
                if (com.daltedor.common.JTextUtil.notEmpty(resultUsername) && com.daltedor.common.JTextUtil.notEmpty(resultPassword))
                {
                    string domain = default(string);
                    // 92 is the backslash, so "CORP\alice" gives domain "CORP" and username
                    // "alice". The idx > 0 test leaves a name such as "\alice" whole, with no
                    // domain.
                    int idx = global::java.lang.String.instancehelper_indexOf(resultUsername, 92);
                    if (idx > 0)
                    {
                        domain = global::java.lang.String.instancehelper_substring(resultUsername, 0, idx);
                        resultUsername = global::java.lang.String.instancehelper_substring(resultUsername, idx + 1);
                    }
                    return new global::com.daltedor.contentlibrary.SimpleSiteCredentials(resultUsername, resultPassword, domain);
                }
                return null;
            }
        }
        
        /// <summary>
        /// Shows the credentials dialog for a proxy and reports the dialog's return code through
        /// the caller's shared array.
        /// </summary>
        internal class ProxyCredentialsJob : global::com.daltedor.common.SecondJob
        {
            
            private global::com.daltedor.contentlibrary.SiteWebProxyData proxyServer;
            
            private global::org.eclipse.swt.widgets.Shell parent;
            
            private int[] result;
            
            internal ProxyCredentialsJob(global::com.daltedor.contentlibrary.SiteWebProxyData proxyServer, global::org.eclipse.swt.widgets.Shell parent, int[] result)
            {
                this.proxyServer = proxyServer;
                this.parent = parent;
                this.result = result;
            }
            
            /// <summary>
            /// A return code of 0 stores the entered username and alb-encrypted password under keys
            /// built from the proxy address, the same keys ProxyServerData.getCredentials reads.
            /// </summary>
            protected internal override void run()
            {
                string address = this.proxyServer.getAddress();
                global::com.daltedor.common.UserPasswordDialog passwordDialog = new global::com.daltedor.common.UserPasswordDialog(this.parent, com.daltedor.common.JTextUtil.format(com.daltedor.common.CommonMessages.UserPasswordDialogTitle, new object[] {address}), com.daltedor.common.JTextUtil.format(com.daltedor.common.CommonMessages.UserPasswordDialogLabel, new object[] {address}));
                this.result[0] = passwordDialog.open();
                if (this.result[0] == 0)
                {
                    string valueKey = address + ":Password";
                    com.daltedor.common.WebProxySettings.saveString(address + ":Username", passwordDialog.getUsername());
                    com.daltedor.common.WebProxySettings.saveString(valueKey + "003", global::com.daltedor.common.CryptoProviders.alb.encrypt(passwordDialog.getPassword()));
                    // Removes the plain ":Password" entry so getCredentials cannot pick up an
                    // older DES value instead of the new one.
                    com.daltedor.common.WebProxySettings.removeString(valueKey);
                }
            }
        }
    }
}
