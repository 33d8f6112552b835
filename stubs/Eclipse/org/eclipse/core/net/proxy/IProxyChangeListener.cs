// Stand-in for org.eclipse.core.net.proxy.IProxyChangeListener (Eclipse networking): told of proxy setting changes.
namespace org.eclipse.core.net.proxy
{
    public interface IProxyChangeListener
    {
        void proxyInfoChanged(IProxyChangeEvent @event);
    }
}
