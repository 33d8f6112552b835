/*
 * Fixed credential source: it stores one network credential and a certificate id at construction
 * and returns them unchanged on every call. The other constructors chain to the two-argument one,
 * using string.Empty for any domain or certificate id not given.
 */
namespace com.daltedor.contentlibrary
{
    public class SimpleSiteCredentials : SiteCredentials
    {
        private readonly SiteNetworkCredential _cred;
        private readonly string _certId;

        public SimpleSiteCredentials(string user, string pass) : this(user, pass, string.Empty)
        {
        }

        public SimpleSiteCredentials(string user, string pass, string domain) : this(new SiteNetworkCredential(user, pass, domain), string.Empty)
        {
        }

        public SimpleSiteCredentials(string user, string pass, string domain, string id) : this(new SiteNetworkCredential(user, pass, domain), id)
        {
        }

        public SimpleSiteCredentials(SiteNetworkCredential cred) : this(cred, string.Empty)
        {
        }

        public SimpleSiteCredentials(SiteNetworkCredential cred, string certId)
        {
            _cred = cred;
            _certId = certId;
        }

        /// <summary>
        /// uri and authType are ignored; every request gets the same credential.
        /// </summary>
        public SiteNetworkCredential getCredential(string uri, string authType)
        {
            return _cred;
        }

        public string getClientCertificateId()
        {
            // Returns an empty string, not null, when no id was given.
            return _certId;
        }
    }
}
