/*
 * Keeps the sidebar's stored SharePoint site configurations in step with the server's list of site
 * links. Server links are turned into site configurations by stripping flag query parameters from
 * the URL, and local configurations are turned back into links by writing those flags into the
 * URL. The static patterns are shared by both directions. The sync flow itself lives in the base
 * class, which calls the overrides here to list local items, match, add, reset and delete
 * configurations. Change events on the configuration provider are switched off for a whole run.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
    using System;
    using System.Runtime.CompilerServices;
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.configurations;
    using com.daltedor.contentlibrary;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.social;
    using ikvm.@internal;
    using java.lang;
    using java.util;
    using java.util.logging;
    using java.util.regex;

	public partial class SyncSitesOperation:SyncWithLinksOperation
	{
		static SyncSitesOperation()
		{
			// For each of the four flags there is a search pattern, used to detect or remove it,
			// and an R pattern built from a different format, used to replace an existing value or
			// append a new one.
			Log = Logger.getLogger(ClassLiteral<SyncSitesOperation>.Value.getName());
			owaPattern = Pattern.compile(JTextUtil.format(searchParameterFormat, new object[]{owa}), Pattern.CASE_INSENSITIVE);
			supportsPreviewPattern = Pattern.compile(JTextUtil.format(searchParameterFormat, new object[]{supportsPreview}), Pattern.CASE_INSENSITIVE);
			hidePattern = Pattern.compile(JTextUtil.format(searchParameterFormat, new object[]{hideSubSites}), Pattern.CASE_INSENSITIVE);
			provisionedPattern = Pattern.compile(JTextUtil.format(searchParameterFormat, new object[]{provisioned}), Pattern.CASE_INSENSITIVE);
			portPattern = Pattern.compile(":(80|443)(?=[/?\\?]|/?$)", Pattern.CASE_INSENSITIVE);
			owaPatternR = Pattern.compile(JTextUtil.format(replaceParameterFormat, new object[]{owa}), Pattern.CASE_INSENSITIVE);
			supportsPreviewPatternR = Pattern.compile(JTextUtil.format(replaceParameterFormat, new object[]{supportsPreview}), Pattern.CASE_INSENSITIVE);
			hidePatternR = Pattern.compile(JTextUtil.format(replaceParameterFormat, new object[]{hideSubSites}), Pattern.CASE_INSENSITIVE);
			provisionedPatternR = Pattern.compile(JTextUtil.format(replaceParameterFormat, new object[]{provisioned}), Pattern.CASE_INSENSITIVE);
		}

		/// <summary>
		/// The base receives the sites group name after normalization, so links are grouped the
		/// same way as in the parent links operation.
		/// </summary>
		protected internal SyncSitesOperation(SyncMyLinksOperation syncOperation)
			: base(syncOperation, SyncMyLinksOperation.normalizeGroupName(SideBarMessages_DoNotTranslate.SitesGroupName))
		{
		}

		protected internal override void doRun()
		{
			// Events are muted so that each add, update or remove during the run does not raise
			// its own change event. The finally block turns them back on even if the base run
			// throws.
			getConfigurationProvider().setChangeEventsEnabled(false);
			try
			{
				base.doRun();
			}
			finally
			{
				getConfigurationProvider().setChangeEventsEnabled(true);
			}
		}

		internal override List getLocalItems()
		{
			// Asks for persistent sites including removed ones, so the base comparison also sees
			// sites the user has removed.
			return getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSitesWithRemoved);
		}

		protected internal override void onError(global::System.Exception e)
		{
			Log.log(Level.SEVERE, "SyncSitesOperation failed.", e);
		}

		protected internal virtual ContentLink createNewLink(ISiteConfiguration config, string linkId, string originalUrlFromServer, string title)
		{
			// Builds the link URL from the local site URL when the server gave none. Otherwise it
			// rewrites the server URL so that it carries exactly the flags the local config has
			// set.
			StringBuffer url = null;

			if (JTextUtil.IsNullOrEmpty(originalUrlFromServer))
			{
				url = new StringBuffer(config.getSiteUrl());
				// The param flag makes the first added flag use "?" and later ones "&". For
				// example, with web apps and hidden subsites both on, the URL is
				// siteUrl?owa&hideSubSites, using the constants' values.
				int param = 0;
				if (config.getOpenInWebApps())
				{
					url.append((param == 0) ? "?" : "&").append(SyncSitesOperation.owa);
					param = 1;
				}
				if (config.supportsPreview() == ISiteConfiguration.ePreviewStatus.UserEnabled)
				{
					url.append((param == 0) ? "?" : "&").append(SyncSitesOperation.supportsPreview);
					param = 1;
				}
				if (config.getSubSitesHidden())
				{
					url.append((param == 0) ? "?" : "&").append(SyncSitesOperation.hideSubSites);
					param = 1;
				}
				if (config.isProvisionedAccount())
				{
					url.append((param == 0) ? "?" : "&").append(SyncSitesOperation.provisioned);
					param = 1;
				}
			}
			else
			{
				// Every flag is either replaced or added, or removed, so any stale flag already in
				// the server URL is cleared when the local setting is off.
				string redirectUrl = originalUrlFromServer;

				if (config.getOpenInWebApps())
				{
					redirectUrl = JFileUtil.replaceOrAddQueryParam(redirectUrl, SyncSitesOperation.owaPatternR, SyncSitesOperation.owa);
				}
				else
				{
					redirectUrl = JFileUtil.removeQueryParam(redirectUrl, SyncSitesOperation.owaPattern);
				}

				if (config.supportsPreview() == ISiteConfiguration.ePreviewStatus.UserEnabled)
				{
					redirectUrl = JFileUtil.replaceOrAddQueryParam(redirectUrl, SyncSitesOperation.supportsPreviewPatternR, SyncSitesOperation.supportsPreview);
				}
				else
				{
					redirectUrl = JFileUtil.removeQueryParam(redirectUrl, SyncSitesOperation.supportsPreviewPattern);
				}

				if (config.getSubSitesHidden())
				{
					redirectUrl = JFileUtil.replaceOrAddQueryParam(redirectUrl, SyncSitesOperation.hidePatternR, SyncSitesOperation.hideSubSites);
				}
				else
				{
					redirectUrl = JFileUtil.removeQueryParam(redirectUrl, SyncSitesOperation.hidePattern);
				}

				if (config.isProvisionedAccount())
				{
					redirectUrl = JFileUtil.replaceOrAddQueryParam(redirectUrl, SyncSitesOperation.provisionedPatternR, SyncSitesOperation.provisioned);
				}
				else
				{
					redirectUrl = JFileUtil.removeQueryParam(redirectUrl, SyncSitesOperation.provisionedPattern);
				}

				url = new StringBuffer(redirectUrl);
			}

			// check custom friendlyName
			if (GlobalSitesConfiguration.AutomaticSiteNameUpdate.isFalse() && java.lang.String.instancehelper_length(config.getFriendlyName()) > _currentSocialData._titleLimit)
			{
				// When automatic name updates are off, the stored friendly name is cut to the
				// social title limit. This changes the config object itself, not just the link.
				config.setFriendlyName(java.lang.String.instancehelper_substring(config.getFriendlyName(), 0, _currentSocialData._titleLimit));
			}

			// The link title is cut to the same limit, and the link always goes into the sites
			// group.
			return new ContentLink(url.toString(), JTextUtil.cut(title, _currentSocialData._titleLimit), linkId, SideBarMessages_DoNotTranslate.SitesGroupName);
		}

		private bool isIntegratedSecurity(string url)
		{
			ISiteConfiguration socialConfig = UserProfileHelper.getSocialServerConfiguration();
			// Returns true only when the URL is non-null, a social server config exists, the URL
			// starts with that config's site URL, and that config uses integrated security.
			if (!ReferenceEquals(url, null) && !ReferenceEquals(socialConfig, null) && java.lang.String.instancehelper_startsWith(url, socialConfig.getSiteUrl()) && socialConfig.isIntegratedSecurity())
				return true;

			return false;
		}

		private bool shouldBeSynced(ISiteConfiguration config)
		{
			// The server site is skipped when any NotSyncedSites entry matches it through isSame.
			// An empty result means it may be synced.
			List sameHosts = getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.NotSyncedSites, new SyncSitesOperation.SameSitePredicate(this, config));
			if (sameHosts.size() == 0)
				return true;
			
			return false;
		}

		protected internal virtual ISiteConfiguration createSyncedSite(ContentLink link)
		{
			// Each flag is read with find and then stripped from the URL, leaving a clean site
			// URL. The provisioned flag is only stripped when it was found.
			Matcher matcher = owaPattern.matcher((java.lang.CharSequence) link.getUrl());
			bool openInWebApps = matcher.find();
			string url = (string) matcher.replaceAll("");
			matcher = supportsPreviewPattern.matcher((java.lang.CharSequence) url);
			bool supportsPreview = matcher.find();
			url = matcher.replaceAll("");
			matcher = hidePattern.matcher((java.lang.CharSequence) url);
			bool subSitesHidden = matcher.find();
			url = matcher.replaceAll("");
			matcher = provisionedPattern.matcher((java.lang.CharSequence) url);
			bool isProvisioned = matcher.find();
			if (isProvisioned)
			{
				url = matcher.replaceAll("");
			}

			// remove port 80/443
			matcher = portPattern.matcher((java.lang.CharSequence) url);
			if (matcher.find())
			{
				url = matcher.replaceAll("");
			}

			// find start of query string
			matcher = SyncMyLinksOperation.queryStartPattern.matcher((java.lang.CharSequence) url);
			if (matcher.find())
			{
				// Every match of the shared query-start pattern is rewritten to "?" once the flag
				// parameters are gone.
				url = matcher.replaceAll("?");
			}

			// normalize
			url = JFileUtil.removeTrailingSlash(SiteHelper.normalizeSPUrl(url));

			// create SC, open in WA
			ISiteConfiguration serverSite = SiteConfiguration.createSyncedSiteConfiguration(link.getTitle(), url, openInWebApps, supportsPreview?ISiteConfiguration.ePreviewStatus.UserEnabled:ISiteConfiguration.ePreviewStatus.Default, subSitesHidden, getSyncOrigin(link),isProvisioned, isIntegratedSecurity(url));
			// A null return tells the caller that this server link matches a site excluded from
			// sync.
			if (!shouldBeSynced(serverSite))
				return null;
			return serverSite;
		}

		protected internal virtual void resetSyncedItem(ISiteConfiguration serverConfig, ISiteConfiguration config)
		{
			config.setOpenInWebApps(serverConfig.getOpenInWebApps());
			config.setSubSitesHidden(serverConfig.getSubSitesHidden());
			// The provisioned account is set to the server config itself when the server marks it
			// provisioned, and to null otherwise.
			config.setProvisionedAccount(!serverConfig.isProvisionedAccount() ? null : serverConfig);
			
			// preview field was added with single tenancy and all other servers will update the status after first startup.
			if (serverConfig.supportsPreview() != ISiteConfiguration.ePreviewStatus.Default)
				config.setSupportsPreview(serverConfig.supportsPreview() == ISiteConfiguration.ePreviewStatus.UserEnabled);

			// sync name setting
			if (GlobalSitesConfiguration.AutomaticSiteNameUpdate.isFalse())
				config.setFriendlyName(serverConfig.getFriendlyName());

			// Stores all the reset fields in one update call after they have been copied.
			getConfigurationProvider().updateSiteConfiguration(config, true);
		}

		protected internal virtual void deleteSyncedItem(ISiteConfiguration item)
		{
			// The social server configuration is never removed by sync, even when the server no
			// longer lists it.
			if (java.lang.Object.instancehelper_equals((object) item, (object) UserProfileHelper.getSocialServerConfiguration()))
			{
				return;
			}
			Log.log(Level.FINE, JTextUtil.format("Sync removing '{0}'.", new object[]{item}));

			getConfigurationProvider().removeSiteConfiguration(item);
		}

		/// <summary>
		/// Allow subclasses to customize the link if needed (prepend "deleted & not exists in server" etc...)
		/// </summary>
		protected internal virtual ContentLink createNewLink(ISiteConfiguration config, ISiteConfiguration serverItem)
		{
			// With no server item, the link has a null id and no server URL, so createNewLink
			// builds the URL from the local site URL.
			string linkId = serverItem == null ? null : serverItem.getSyncOrigin().getId();
			string originalUrlFromServer = serverItem == null ? null : serverItem.getOriginalUrl();
			// The server's name is used only when automatic name updates are on and a server item
			// exists. Otherwise the local friendly name is used.
			string title = (!GlobalSitesConfiguration.AutomaticSiteNameUpdate.isTrue()
			                	|| !(serverItem is ISiteConfiguration))
			               	? config.getFriendlyName()
			               	: serverItem.getFriendlyName();
			return createNewLink(config, linkId, originalUrlFromServer, title);
		}

		/// <summary>
		/// Allow subclasses to customize way of matching.
		/// Uses the ordinary matching first and falls back to comparing site URLs.
		/// </summary>
		protected internal virtual ISiteConfiguration getSame(Map serverItems, ISiteConfiguration item)
		{
			// The base match is tried first. Failing that, the first server item whose URL equals
			// the local one by isUrlEqual is returned. Null means no match.
			ISiteConfiguration config = (ISiteConfiguration) base.getSame(serverItems, (ILocalSyncedItem) item);
			if (config != null)
			{
				return config;
			}
			for (Iterator iterator = serverItems.values().iterator(); iterator.hasNext(); )
			{
				ISiteConfiguration serverItem = (ISiteConfiguration) iterator.next();
				if (SiteConfiguration.isUrlEqual(item, serverItem))
				{
					return serverItem;
				}
			}
			return null;
		}

		protected internal virtual void addSyncedItem(ISiteConfiguration serverItem)
		{
			Log.log(Level.FINE, JTextUtil.format("Sync adding '{0}'.", new object[]{serverItem}));

			// The configuration is tagged with the fby site source before it is added. The value
			// setProperty returns is what gets added.
			getConfigurationProvider().addSiteConfiguration(serverItem.setProperty(ISiteConfiguration.Properties.SiteSource, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.fby.toString()));
		}

		internal class SameSitePredicate:java.lang.Object, Predicate
		{
			private SyncSitesOperation owner;
			private ISiteConfiguration site;

			public virtual bool evaluate(ISiteConfiguration item)
			{
				// Matches by isSame against the site given at construction, for use as a filter in
				// getSiteConfigurations.
				return item.isSame(this.site);
			}

			internal SameSitePredicate(SyncSitesOperation sso, ISiteConfiguration isc)
			{
				this.owner = sso;
				this.site = isc;
			}

			#region Predicate Members

			[MethodImpl(MethodImplOptions.NoInlining)]
			bool Predicate.evaluate(object obj)
			{
				// The untyped interface call is forwarded to the typed overload. A
				// non-ISiteConfiguration argument throws InvalidCastException.
				return this.evaluate((ISiteConfiguration) obj);
			}

			#endregion
		}
	}
}
