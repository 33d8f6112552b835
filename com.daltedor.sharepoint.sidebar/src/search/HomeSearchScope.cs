using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Scope of the home location when no default search site is set: searches the whole
	/// social server, or the first configured site when there is none.
	/// </summary>
	public class HomeSearchScope : SearchScope.Adapter
	{
		private readonly SideBarViewPart _sidebar;

		public HomeSearchScope(SideBarViewPart sidebar)
			: base(SearchScope.Type.GlobalSiteSearch)
		{
			_sidebar = sidebar;
		}

		public override string getWatermark()
		{
			return SideBarMessages.SearchWatermark;
		}

		public override void onEnter(string query)
		{
			ISiteConfiguration config = UserProfileHelper.getSocialServerConfiguration();
			if (config == null)
			{
				config = (ISiteConfiguration)JColl.firstOrDefault(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites));
			}
			if (config != null)
			{
				_sidebar.connectAndSearch(null, config, query, SearchNavigateOperation.createFromSearchScope(""), true);
			}
		}
	}
}
