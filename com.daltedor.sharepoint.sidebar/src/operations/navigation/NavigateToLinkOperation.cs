/*
 * Builds a new site configuration from a content link and navigates to it as a site. A link with
 * no URL yields a null configuration, and onStart then refuses to start. run resolves the site URL
 * through the user profile helper and registers the configuration. If the UI reports an error, the
 * sidebar is asked to add a clone made at construction time. When it does, onGetNextOperation
 * follows up with a plain NavigateToSiteOperation for that clone; otherwise the base error
 * handling runs.
 */
using ikvm.@internal;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public class NavigateToLinkOperation : NavigateToSiteOperation
	{
		private com.daltedor.contentlibrary.ContentLink _link;

		private com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _retryConfig;

		private bool _retry;

		public NavigateToLinkOperation(SideBarViewPart sidebar, com.daltedor.contentlibrary.ContentLink
			 link)
			: base(sidebar, CreateConfig(link))
		{
			this._link = link;
			if (this._siteConfig != null)
			{
				// The clone is taken before run changes the URL and source property of
				// _siteConfig, so a retry starts from the link's original values.
				this._retryConfig = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)this._siteConfig.clone();
			}
			else
			{
				this._retryConfig = null;
			}
		}
		
		private static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration CreateConfig(com.daltedor.contentlibrary.ContentLink
			 link)
		{
			// Returns null for a null or empty URL, which onStart treats as "do not start".
			if (JTextUtil.IsNullOrEmpty(link.getUrl()))
			{
				return null;
			}
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration conf = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper
				.getConfigurationProvider().createSiteConfiguration();
			conf.setIntegratedSecurity(true);
			conf.setUrl(link.getUrl());
			conf.setProvisioningOrigin(SiteHelper.getSyncOrigin(link));
			conf.setFriendlyName(link.getTitle());
			return conf;
		}

		protected internal override bool onStart()
		{
			return this._siteConfig != null && base.onStart();
		}

		protected internal override void onUIError(System.Exception e)
		{
			// A false result means no retry was set up, so the base error handling reports the
			// failure.
			this._retry = this._sidebar.addNewSite(this._retryConfig);
			if (!this._retry)
			{
				base.onUIError(e);
			}
		}

		/// <exception cref="java.lang.Throwable"/>
		protected internal override void run()
		{
			base.run();
			this.testCanceled();
			// Checked for cancellation before the profile lookup. When a site is found, its URL
			// replaces the link's URL.
			ContentSite site = UserProfileHelper.getSiteForConfig(this._siteConfig);
			if (site != null)
			{
				this._siteConfig.setUrl(site.getUrl());
			}
			// The configuration is registered with its source property set to the fby marker.
			com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider
				().addSiteConfiguration(this._siteConfig.setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties
				.SiteSource, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.fby.toString
				()));
		}

		protected internal override com.daltedor.common.OperationBase onGetNextOperation
			()
		{
			if (this._retry)
			{
				return new NavigateToSiteOperation(this._sidebar, this._retryConfig);
			}
			return base.onGetNextOperation();
		}
	}
}
