// Stand-in for java.net.NetworkInterface (the Java class library, served by IKVM in the product), over System.Net.NetworkInformation.
using System.Linq;

namespace java.net
{
    public sealed class NetworkInterface : java.lang.Object
    {
        private readonly System.Net.NetworkInformation.NetworkInterface _nic;

        private NetworkInterface(System.Net.NetworkInformation.NetworkInterface nic) { _nic = nic; }

        public static java.util.Enumeration getNetworkInterfaces()
        {
            try
            {
                return new Enumerator(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Select(n => (object)new NetworkInterface(n)).ToList());
            }
            catch (System.Net.NetworkInformation.NetworkInformationException e)
            {
                throw new SocketException(e.Message);
            }
        }

        public java.util.Enumeration getInetAddresses() =>
            new Enumerator(_nic.GetIPProperties().UnicastAddresses.Select(u => (object)InetAddress.of(u.Address)).ToList());

        private sealed class Enumerator : java.lang.Object, java.util.Enumeration
        {
            private readonly System.Collections.Generic.List<object> _items;
            private int _next;
            internal Enumerator(System.Collections.Generic.List<object> items) { _items = items; }
            public bool hasMoreElements() => _next < _items.Count;
            public object nextElement()
            {
                if (_next >= _items.Count) throw new java.util.NoSuchElementException();
                return _items[_next++];
            }
        }
    }
}
