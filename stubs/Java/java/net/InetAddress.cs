// Stand-in for java.net.InetAddress (the Java class library, served by IKVM in the product), over System.Net.
namespace java.net
{
    public class InetAddress : java.lang.Object
    {
        internal readonly System.Net.IPAddress address;

        internal InetAddress(System.Net.IPAddress address) { this.address = address; }

        internal static InetAddress of(System.Net.IPAddress a) =>
            a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? new Inet4Address(a) : new InetAddress(a);

        public static InetAddress getByName(string host)
        {
            if (string.IsNullOrEmpty(host)) return of(System.Net.IPAddress.Loopback);
            if (System.Net.IPAddress.TryParse(host, out System.Net.IPAddress literal)) return of(literal);
            try
            {
                System.Net.IPAddress[] all = System.Net.Dns.GetHostAddresses(host);
                if (all.Length > 0) return of(all[0]);
            }
            catch (System.Net.Sockets.SocketException) { }
            throw new UnknownHostException(host);
        }

        public virtual byte[] getAddress() => address.GetAddressBytes();

        public virtual bool isLoopbackAddress() => System.Net.IPAddress.IsLoopback(address);

        public override bool equals(object obj) => obj is InetAddress a && a.address.Equals(address);

        public override int hashCode() => address.GetHashCode();

        public override string toString() => "/" + address;
    }
}
