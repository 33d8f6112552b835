/*
 * Declares the contract a server-specific factory fulfils: name itself, test whether a URL belongs
 * to it, and build sites, social sites, content nodes and cloud URLs. Each build takes a URL plus
 * credentials, a proxy and site properties. Only credential creation has a default body.
 */
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// ContentSiteFactory is a base factory class for creating ContentSite and ContentSiteAsync objects.
    /// </summary>
    public abstract class ContentSiteFactory : PropertyBag
    {
        public abstract string getDisplayName();
        public abstract string getServerType();
        public abstract bool matchSiteUrl(string siteUrl, SiteWebProxyData proxy, IProperties siteProperties);
        public abstract ContentSite createSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, IProperties siteProperties);
        public abstract object createSocialSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, IProperties siteProperties);
        public abstract ContentSite createSiteFromUrl(string url, SiteCredentials creds, SiteWebProxyData proxy, string[] retMsg, IProperties siteProperties);
        public abstract OutputNodeInfo createContentNode(string escapedDocUrl, SiteCredentials creds, SiteWebProxyData webProxy, CreateUrlOptions options, IProperties siteProperties);

        public abstract void Refresh();
        public abstract string getCloudUrl(string userName, SiteWebProxyData proxy, IProperties siteProperties);

        /// <summary>
        /// The default ignores authType and passes null as the third argument; subclasses may
        /// override it.
        /// </summary>
        public virtual SiteNetworkCredential createNetworkCredential(string srcUsername, string password, string authType)
        {
            return new SiteNetworkCredential(srcUsername, password, null);
        }
    }
}
