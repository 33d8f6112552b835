// Stand-in for org.eclipse.core.internal.net.ProxyManager (Eclipse networking): the IProxyService, registered by
// the framework. Manual settings (enablement, hosts, ports, non-proxied hosts) persist in the configuration
// preferences of org.eclipse.core.net; user names and passwords stay in memory. With system proxies enabled the
// proxy comes from the operating system's settings (.NET's system web proxy).
using System;
using System.Collections.Generic;
using System.Linq;
using org.eclipse.core.net.proxy;
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.net
{
    public sealed class ProxyManager : java.lang.Object, IProxyService
    {
        private static readonly ProxyManager _instance = new ProxyManager();
        private static readonly string[] Types = { IProxyData.HTTP_PROXY_TYPE, IProxyData.HTTPS_PROXY_TYPE, IProxyData.SOCKS_PROXY_TYPE };

        private readonly ListenerList _listeners = new ListenerList(ListenerList.IDENTITY);
        private readonly Dictionary<string, ProxyData> _data = new Dictionary<string, ProxyData>();
        private bool _loaded;

        public static IProxyService getProxyManager() => _instance;

        private org.osgi.service.prefs.Preferences prefs() => new org.eclipse.core.runtime.preferences.ConfigurationScope().getNode("org.eclipse.core.net");

        private void load()
        {
            if (_loaded) return;
            _loaded = true;
            var prefs = this.prefs();
            foreach (string type in Types)
            {
                var node = prefs.node("proxyData/" + type);
                _data[type] = new ProxyData(type, node.get("host", null), node.getInt("port", -1), false, "Manual");
            }
        }

        public bool isProxiesEnabled() { lock (this) return prefs().getBoolean("proxiesEnabled", false); }
        public bool isSystemProxiesEnabled() { lock (this) return prefs().getBoolean("systemProxiesEnabled", false); }

        public string[] getNonProxiedHosts()
        {
            lock (this)
            {
                string hosts = prefs().get("nonProxiedHosts", "localhost|127.0.0.1");
                return hosts.Length == 0 ? new string[0] : hosts.Split('|');
            }
        }

        public void setProxiesEnabled(bool enabled) => change(IProxyChangeEvent.PROXY_SERVICE_ENABLEMENT_CHANGE, p => p.putBoolean("proxiesEnabled", enabled));
        public void setSystemProxiesEnabled(bool enabled) => change(IProxyChangeEvent.SYSTEM_PROXY_ENABLEMENT_CHANGE, p => p.putBoolean("systemProxiesEnabled", enabled));
        public void setNonProxiedHosts(string[] hosts) => change(IProxyChangeEvent.NONPROXIED_HOSTS_CHANGED, p => p.put("nonProxiedHosts", string.Join("|", hosts.Select(h => h.Trim()))));

        public void setProxyData(IProxyData[] proxies)
        {
            change(IProxyChangeEvent.PROXY_DATA_CHANGED, p =>
            {
                load();
                foreach (IProxyData proxy in proxies)
                {
                    var copy = new ProxyData(proxy.getType(), proxy.getHost(), proxy.getPort(), proxy.isRequiresAuthentication(), "Manual");
                    copy.setUserid(proxy.getUserId());
                    copy.setPassword(proxy.getPassword());
                    _data[proxy.getType()] = copy;
                    var node = p.node("proxyData/" + proxy.getType());
                    if (proxy.getHost() == null) node.remove("host"); else node.put("host", proxy.getHost());
                    node.putInt("port", proxy.getPort());
                }
            });
        }

        private void change(int type, Action<org.osgi.service.prefs.Preferences> update)
        {
            lock (this)
            {
                var prefs = this.prefs();
                update(prefs);
                prefs.flush();
            }
            var @event = new ProxyChangeEvent(type);
            foreach (IProxyChangeListener listener in _listeners.getListeners()) listener.proxyInfoChanged(@event);
        }

        public IProxyData getProxyDataForHost(string host, string type)
        {
            IProxyData[] found = select(new java.net.URI(type.ToLowerInvariant() == "socks" ? "socks://" + host : type.ToLowerInvariant() + "://" + host));
            return found.FirstOrDefault(d => d.getType() == type);
        }

        public IProxyData[] select(java.net.URI uri)
        {
            string host = uri.getHost();
            string type = (uri.getScheme() ?? "http").ToUpperInvariant();
            if (host == null || !isProxiesEnabled() || isNonProxied(host)) return new IProxyData[0];
            if (isSystemProxiesEnabled())
            {
                var target = new Uri(uri.toString());
                Uri proxy = System.Net.WebRequest.GetSystemWebProxy().GetProxy(target);
                if (proxy == null || proxy == target) return new IProxyData[0];
                return new IProxyData[] { new ProxyData(type, proxy.Host, proxy.Port, false, "Native") };
            }
            lock (this)
            {
                load();
                return _data.TryGetValue(type, out ProxyData data) && data.getHost() != null ? new IProxyData[] { data } : new IProxyData[0];
            }
        }

        private bool isNonProxied(string host) =>
            getNonProxiedHosts().Any(pattern => System.Text.RegularExpressions.Regex.IsMatch(host,
                "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase));

        public void addProxyChangeListener(IProxyChangeListener listener) => _listeners.add(listener);
    }
}
