using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.logging;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using java.util;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
    public partial class SiteHelper
    {
        /// <summary>
		/// Sends a connection failure report.
		/// </summary>
        public static void sendConnectionFailureReport()
        {
            LogDeliveryProvider logDeliveryProvider = ExtensionsHelper.getLogDeliveryProvider();
            string email = ExtensionsHelper.getConfigurationProvider().getMainPageSupportEmail().getMessage((DialogMessages.MainPageSupportEmail));
            BrandingConfigurationProvisioned branding = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration();
            string subject = JTextUtil.format(DialogMessages.MainPageSupportSubject, branding.getShortProductName());
            // The Teams setting picks the edition label. For example, "Enterprise Edition", a
            // space, then the product version becomes the last format argument.
            string editionName = Office365Configuration.SupportMicrosoftTeams.isTrue() ? "Microsoft 365 Edition" : "Enterprise Edition";
            string messageText = JTextUtil.format(DialogMessages.MainPageSupportText, branding.getShortProductName(), branding.getFullProductName(), editionName + " " + Utils.getProductVersion());
            logDeliveryProvider.sendLogByEmail(subject, email, AddSiteDialog.getReportLogLocation(), messageText, LoggingMessages.ConnectionTestFileName);
        }

        public partial class BlockedSiteChecker
        {
            private const string blockBefore = "*.";
            private const string blockAfter = "/*";

            private bool blockHostCollections;
            private bool blockPathCollections;
            private string schema;
            private string url;
        }

        internal class SitesChangeListener : RegisteredSitesListener
        {
            private IConfigurationProvider configurationProvider;

            internal SitesChangeListener(IConfigurationProvider icp)
            {
                configurationProvider = icp;
            }

            /// <summary>
            /// Any change to the registered sites reloads all site configurations in a background
            /// job.
            /// </summary>
            public virtual void onSitesChnage(bool allowSync)
            {
                new SiteConfigurationsJob(this, true, configurationProvider).schedule();
            }

            internal partial class SiteConfigurationsJob : SecondJob
            {
                internal SitesChangeListener listener;

                private IConfigurationProvider configurationProvider;

                internal SiteConfigurationsJob(SitesChangeListener scl, bool noThrow, IConfigurationProvider icp) : base(noThrow)
                {
                    listener = scl;
                    configurationProvider = icp;
                }

                protected internal override void run()
                {
                    // The list is read from the global configuration provider. It is then handed
                    // to the provider this listener was created with.
                    SiteHelper.accessUpdateSocialServers(configurationProvider, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites));
                }
            }

        }

        internal class ServerTypeRunnable : RunnableWithResult
        {
            private string url;
            private SiteWebProxyData proxyData;

            internal ServerTypeRunnable(string str, SiteWebProxyData swpd)
            {
                url = str;
                proxyData = swpd;
            }

            public virtual string run() => ContentSiteConnection.getServerTypeFromUrl(url, proxyData);

            /// <summary>
            /// The untyped interface call forwards to the typed run, so both give the same result.
            /// </summary>
            object RunnableWithResult.run() => run();
        }

        internal class AuthenticationCredentials : SiteCredentials
        {
            private IAuthentication authentication;
            private string siteUrl;

            internal AuthenticationCredentials(IAuthentication ia, string str)
            {
                authentication = ia;
                siteUrl = str;
            }

            public virtual SiteNetworkCredential getCredential(string url, string scheme)
            {
                // && binds tighter than ||. Custom authentication therefore always uses explicit
                // credentials. Browser authentication uses them only when Windows credentials are
                // turned off for it.
                if (authentication.isCustomAuthentication() || authentication.isBrowserAuthentication() && com.daltedor.configurations.GlobalSitesConfiguration.UseWindowsCredentialsForBrowserAuthentication.isFalse())
                {
                    // With an empty site URL no explicit credential is built, and null is
                    // returned.
                    return !JTextUtil.IsNullOrEmpty(siteUrl) ? ContentSiteConnection.createNetworkCredential(siteUrl, authentication.getUsername(), authentication.getPassword(), scheme) : null;
                }
                // Otherwise the current Windows logon is used through SSPI. Under IKVM no
                // credential is returned.
                return !JUIUtil.IKVM ? com.daltedor.common.sspi.SspiCredentials.createSspiCredentials() : null;
            }

            public virtual string getClientCertificateId() => authentication.getClientCertificateId();
        }

        internal class EditSiteRunnable : RunnableWithResult
        {
            private Shell shell;
            private ISiteConfiguration siteConfiguration;

            internal EditSiteRunnable(Shell s, ISiteConfiguration isc)
            {
                shell = s;
                siteConfiguration = isc;
            }

            public virtual ISiteConfiguration run() => AddSiteDialog.editSiteAndUpdate(shell, siteConfiguration, true);

            object RunnableWithResult.run() => run();
        }

        internal class OfficeOnlinePredicate : Predicate
        {
            internal OfficeOnlinePredicate()
            {
            }

            public virtual bool evaluate(ISiteConfiguration item) => ISiteConfiguration.Properties.OfficeOnline.isTrue(item);

            /// <summary>
            /// Items that are not site configurations raise InvalidCastException here rather than
            /// evaluating to false.
            /// </summary>
            bool Predicate.evaluate(object obj) => evaluate((ISiteConfiguration)obj);
        }

        internal class ExcludedSyncOriginPredicate : Predicate
        {
            private Set syncOrigins;

            internal ExcludedSyncOriginPredicate(Set s)
            {
                syncOrigins = s;
            }

            /// <summary>
            /// Keeps links whose sync origin is not in the set. An empty set keeps every link.
            /// </summary>
            public virtual bool evaluate(ContentLink link) => !syncOrigins.contains(getSyncOrigin(link));

            bool Predicate.evaluate(object obj) => evaluate((ContentLink)obj);
        }

        internal class ContentLinkViewItemTransformer : Transformer
        {
            internal ContentLinkViewItemTransformer()
            {
            }

            public virtual ContentLinkViewItem transform(ContentLink val) => new ContentLinkViewItem(val);

            object Transformer.transform(object obj) => transform((ContentLink)obj);
        }

        internal class FollowedSiteTransformer : Transformer
        {
            internal FollowedSiteTransformer()
            {
            }

            public virtual FavoriteViewItem transform(FollowedResource val)
            {
                return new FavoriteViewItem(Favorite.createFollowedSiteFavorite(val.getDisplayName(), val.getResourceUrl()));
            }

            object Transformer.transform(object obj) => transform((FollowedResource)obj);
        }

        internal class NonSocialServerPredicate : Predicate
        {
            internal NonSocialServerPredicate()
            {
            }

            /// <summary>
            /// With no social server configured this returns false for every item. It returns true
            /// only for favorites whose site URL differs from the social server's URL, ignoring
            /// case.
            /// </summary>
            public virtual bool evaluate(FavoriteViewItem item)
            {
                ISiteConfiguration socialServer = UserProfileHelper.getSocialServerConfiguration();
                if (socialServer != null && !java.lang.String.instancehelper_equalsIgnoreCase(socialServer.getSiteUrl(), item.getFavorite().getSiteUrl())) return true;
                return false;
            }

            bool Predicate.evaluate(object obj) => evaluate((FavoriteViewItem)obj);
        }

        internal class BrowserAuthenticatedOfficeOnlinePredicate : Predicate
        {
            internal BrowserAuthenticatedOfficeOnlinePredicate()
            {
            }

            public virtual bool evaluate(ISiteConfiguration siteConfig)
            {
                // Matches only Office Online sites that also use browser authentication.
                if (siteConfig.isBrowserAuthentication() && ISiteConfiguration.Properties.OfficeOnline.isTrue(siteConfig)) return true;
                return false;
            }

            bool Predicate.evaluate(object obj) => evaluate((ISiteConfiguration)obj);
        }

        internal class AuthenticationFailedHandler : IRunnableParam
        {
            internal AuthenticationFailedHandler()
            {
            }

            /// <summary>
            /// Called after a 401 response. It stops the stored password from being sent again,
            /// both in the saved settings and in the live configuration object. It always returns
            /// null.
            /// </summary>
            public virtual object run(object arg)
            {
                Log.fine("AbortConnectionIfAuthenticationFails: Authentication Failed (401) - reset site password and avoid further requests");
                string url = (string)arg;
                ISiteConfiguration siteConfiguration = findSiteConfiguration(url, IConfigurationProvider.VisibleSites);
                // If no configuration matches the URL, nothing is cleared and only a warning is
                // logged.
                if (siteConfiguration == null)
                {
                    Log.warning(("AbortConnectionIfAuthenticationFails: Authentication Failed (401), but failed to find ISiteConfiguration to match the " + url));
                    return null;
                }
                // The clone is what gets persisted. The live instance is changed only after the
                // save attempt, further down.
                ISiteConfiguration updatedConfiguration = (ISiteConfiguration)siteConfiguration.clone();
                updatedConfiguration.setPassword("");
                updatedConfiguration.setPasswordClearedAfter401();
                try
                {
                    // A failed save is logged and not rethrown, so the in-memory password below is
                    // still cleared. Until the next successful save, the saved settings may still
                    // hold the old password.
                    ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(updatedConfiguration, false);
                }
                catch (Exception e)
                {
                    Log.log((java.util.logging.Level.SEVERE), "Failed to update site with setPassword empty", e);
                }

                // The live object is cleared even when persisting failed, so requests made later
                // in this session stop using the rejected password.
                siteConfiguration.setPassword("");
                siteConfiguration.setPasswordClearedAfter401();
                return null;
            }
        }
        internal class ConnectToSiteRunnable : RunnableWithResult
        {
            private IAuthentication authentication;
            private string url;
            private string[] webUrls;
            private string serverType;
            private SiteCredentials credentials;
            private SiteWebProxyData proxyData;

            internal ConnectToSiteRunnable(IAuthentication ia, string str1, string[] strarr, string str2, SiteCredentials sc, SiteWebProxyData swpd)
            {
                authentication = ia;
                url = str1;
                webUrls = strarr;
                serverType = str2;
                credentials = sc;
                proxyData = swpd;
            }

            public virtual ContentSite run()
            {
                IProperties properties = createConnectionSiteProperties(authentication, url);
                // Without web URLs the site is created from the URL alone. Otherwise the given web
                // URLs are passed in as well.
                if (webUrls == null)
                {
                    return ContentSiteConnection.createSite(serverType, url, credentials, proxyData, properties);
                }
                return ContentSiteConnection.createSiteFromUrl(serverType, url, credentials, proxyData, webUrls, properties);
            }

            object RunnableWithResult.run() => run();
        }
    }
}
