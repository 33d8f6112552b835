/*
 * Site factory for the "SharePoint Offline" server type: createSite builds an SPOfflineSite from
 * the URL and site properties, while createSiteFromUrl builds a plain FsSite instead. Neither
 * method uses the credentials, proxy data or retMsg array.
 */
using System;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.utils;

namespace com.daltedor.contentlibrary.sharepoint.offline {
    internal class SPOfflineSiteFactory : FsSiteFactory
    {
        public override String getDisplayName()
        {
            return "SharePoint Offline";
        }

        public override ContentSite createSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, com.daltedor.utils.IProperties siteProperties)
        {
            return new SPOfflineSite(siteUrl, siteProperties);
        }

        public override ContentSite createSiteFromUrl(string url, SiteCredentials creds, SiteWebProxyData proxy, string[] retMsg, com.daltedor.utils.IProperties siteProperties)
        {
            return new FsSite(url, siteProperties);
        }

        public override string getServerType()
        {
            return "SharePointOffline";
        }

    }
}
