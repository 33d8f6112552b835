// Stand-in for org.eclipse.core.net.proxy.IProxyService (Eclipse networking): the proxy settings service.
namespace org.eclipse.core.net.proxy
{
    public interface IProxyService
    {
        void addProxyChangeListener(IProxyChangeListener listener);
        IProxyData getProxyDataForHost(string host, string type);
        bool isProxiesEnabled();
        bool isSystemProxiesEnabled();
        IProxyData[] select(java.net.URI uri);
        void setNonProxiedHosts(string[] hosts);
        void setProxiesEnabled(bool enabled);
        void setProxyData(IProxyData[] proxies);
        void setSystemProxiesEnabled(bool enabled);
    }
}
