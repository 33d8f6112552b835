using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.provisioning
{
	/// <summary>
	/// Provides the site collections of the social server's site as provisioned sites. The
	/// configurations it makes remember it as their source, so they can be told apart when the
	/// social server changes.
	/// </summary>
	public class SocialProvisioningStore : java.lang.Object, IProvisioningSource
	{
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(SocialProvisioningStore).FullName);

		private readonly ContentSite _socialSite;

		private readonly string _socialServerUrl;

		public SocialProvisioningStore(ContentSite socialSite, string socialServerUrl)
		{
			_socialSite = socialSite;
			_socialServerUrl = socialServerUrl;
		}

		public virtual string getId()
		{
			return "Social:" + JTextUtil.nullToEmpty(_socialServerUrl);
		}

		/// <summary>Whether the sites came from the given social server.</summary>
		public virtual bool fromSameSocialServer(string socialServer)
		{
			return JTextUtil.notEmpty(socialServer) && JWebUtil.isSameUrl(_socialServerUrl, socialServer);
		}

		public virtual java.util.List getProvisionedSites()
		{
			java.util.ArrayList sites = new java.util.ArrayList();
			if (_socialSite == null)
			{
				return sites;
			}
			ContentSite[] collections;
			try
			{
				collections = _socialSite.getSiteCollections(null);
			}
			catch (System.Exception e)
			{
				Log.log(java.util.logging.Level.WARNING, "Reading the site collections of the social server failed", e);
				return sites;
			}
			if (collections == null)
			{
				return sites;
			}
			string serverType = ((com.daltedor.utils.IPropertiesBase)_socialSite).getString("site.ServerTypeName");
			foreach (ContentSite site in collections)
			{
				if (site == null || JTextUtil.IsNullOrEmpty(site.getUrl()))
				{
					continue;
				}
				sites.add(SiteConfiguration.createProvisionedSiteConfiguration(JTextUtil.valOrDefault(site.getName(), site.getUrl()), site.getUrl(), false, false, false, false,
					ISiteConfiguration.ePreviewStatus.Default, AuthenticationType.NONE, java.lang.Boolean.FALSE, java.lang.Boolean.FALSE, JTextUtil.valOrDefault(serverType, "SharePoint"), null, true, this, null, ISiteConfiguration.Source.Social));
			}
			return sites;
		}
	}
}
