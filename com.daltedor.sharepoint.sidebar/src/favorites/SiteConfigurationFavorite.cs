using System;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.favorites
{
	/// <summary>
	/// The favorite of a configured site's root: its url and friendly name come from the site
	/// configuration.
	/// </summary>
	[Serializable]
	public class SiteConfigurationFavorite : Favorite
	{
		private const long serialVersionUID = 1L;

		public SiteConfigurationFavorite(ISiteConfiguration config)
		{
			_title = config.getFriendlyName();
			_fullUrl = config.getSiteUrl();
			_siteUrl = config.getSiteUrl();
			_breadCrumbs = _title;
			_shortBreadCrumbs = _title;
			_toolTip = _fullUrl;
			_isSiteSkyDrive = config.isAnyOneDriveSite();
			_type = _isSiteSkyDrive ? IFavorite.FavoriteType.SiteSkyDrive : IFavorite.FavoriteType.Site;
			_isInitialized = true;
		}
	}
}
