// Stand-in for org.eclipse.core.internal.net.ProxyChangeEvent (Eclipse networking): the event told to proxy listeners.
using org.eclipse.core.net.proxy;

namespace org.eclipse.core.@internal.net
{
    public sealed class ProxyChangeEvent : java.lang.Object, IProxyChangeEvent
    {
        private readonly int _changeType;

        public ProxyChangeEvent(int changeType) { _changeType = changeType; }
    }
}
