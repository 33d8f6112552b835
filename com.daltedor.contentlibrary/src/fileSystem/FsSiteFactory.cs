/*
 * Factory that builds FsSite instances for file-scheme URLs. matchSiteUrl claims a URL only when
 * it parses as an absolute file URI. Both site-creation methods ignore credentials and proxy data.
 * Social sites, content-node creation and cloud URLs throw NotImplementedException.
 */
using System;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.fileSystem
{
    public class FsSiteFactory : ContentSiteFactory
    {
        public FsSiteFactory()
        {
            // Set before the shared connection properties are added as a source.
            setProperty("config.site.SupportsDynamicMetadataFields", bool.TrueString);
            addPropertySource(ContentSiteConnection.getProperties());
        }
        public override string getDisplayName()
        {
            return "File System";
        }
        public override ContentSite createSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, com.daltedor.utils.IProperties siteProperties)
        {
            // Construction throws when the directory does not exist.
            return new FsSite(siteUrl, siteProperties);
        }
        public override object createSocialSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, com.daltedor.utils.IProperties siteProperties)
        {
            throw new System.NotImplementedException("File system sites does not support social integration");
        }

        public override ContentSite createSiteFromUrl(string url, SiteCredentials creds, SiteWebProxyData proxy, string[] retMsg, com.daltedor.utils.IProperties siteProperties)
        {
            return new FsSite(url, siteProperties);
        }
        public override OutputNodeInfo createContentNode(string escapedDocUrl, SiteCredentials creds, SiteWebProxyData webProxy, CreateUrlOptions options, com.daltedor.utils.IProperties siteProperties)
        {
            throw new NotImplementedException();
        }

        public override void Refresh()
        {
        }

        public override string getCloudUrl(string userName, SiteWebProxyData proxy, com.daltedor.utils.IProperties siteProperties)
        {
            throw new NotImplementedException();
        }

        public override string getServerType()
        {
            return "FileSystem";
        }

        public override bool matchSiteUrl(string siteUrl, SiteWebProxyData proxyData, com.daltedor.utils.IProperties siteProperties)
        {
            try
            {
                var uri = new Uri(siteUrl);
                return uri.IsFile;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
