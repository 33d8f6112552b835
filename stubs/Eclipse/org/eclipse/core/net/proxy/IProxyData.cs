// Stand-in for org.eclipse.core.net.proxy.IProxyData (Eclipse networking): the proxy settings of one type.
namespace org.eclipse.core.net.proxy
{
    public interface IProxyData
    {
        public const string HTTP_PROXY_TYPE = "HTTP";
        public const string HTTPS_PROXY_TYPE = "HTTPS";
        public const string SOCKS_PROXY_TYPE = "SOCKS";

        string getHost();
        string getPassword();
        int getPort();
        string getType();
        string getUserId();
        bool isRequiresAuthentication();
    }
}
