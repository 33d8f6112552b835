// Stand-in for org.eclipse.core.net.proxy.IProxyChangeEvent (Eclipse networking): a change of proxy settings.
namespace org.eclipse.core.net.proxy
{
    public interface IProxyChangeEvent
    {
        public const int NONPROXIED_HOSTS_CHANGED = 1;
        public const int PROXY_DATA_CHANGED = 2;
        public const int PROXY_SERVICE_ENABLEMENT_CHANGE = 3;
        public const int SYSTEM_PROXY_ENABLEMENT_CHANGE = 4;
    }
}
