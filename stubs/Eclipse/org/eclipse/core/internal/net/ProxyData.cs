// Stand-in for org.eclipse.core.internal.net.ProxyData (Eclipse networking): proxy settings of one type.
using org.eclipse.core.net.proxy;

namespace org.eclipse.core.@internal.net
{
    public class ProxyData : java.lang.Object, IProxyData
    {
        private readonly string _type;
        private string _host;
        private int _port;
        private string _user;
        private string _password;
        private bool _requiresAuthentication;
        private readonly string _source;

        public ProxyData(string type, string host, int port, bool requiresAuthentication, string source)
        {
            _type = type;
            _host = host;
            _port = port;
            _requiresAuthentication = requiresAuthentication;
            _source = source;
        }

        public virtual string getType() => _type;
        public virtual string getHost() => _host;
        public virtual int getPort() => _port;
        public virtual string getUserId() => _user;
        public virtual string getPassword() => _password;
        public virtual bool isRequiresAuthentication() => _requiresAuthentication;
        public virtual void setUserid(string userid) { _user = userid; _requiresAuthentication = userid != null; }
        public virtual void setPassword(string password) { _password = password; }

        public override string toString() => _type + " " + _host + ":" + _port + (_requiresAuthentication ? " (" + _user + ")" : "");
    }
}
