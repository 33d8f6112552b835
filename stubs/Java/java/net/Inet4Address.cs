// Stand-in for java.net.Inet4Address (the Java class library, served by IKVM in the product).
namespace java.net
{
    public sealed class Inet4Address : InetAddress
    {
        internal Inet4Address(System.Net.IPAddress address) : base(address) { }
    }
}
