using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// The topics (Collage) tab of the sidebar.
	/// </summary>
	public class CollageTab : BaseCollageTab
	{
		public CollageTab(SideBarViewPart sidebar, Composite parent, int style, string url, bool allowInitialNavigation)
			: base(sidebar, parent, style, BrowserHostPlugins.CollagePlugin, getCollageTabName(), url, allowInitialNavigation)
		{
		}

		public static string getCollageTabName()
		{
			return BrandingConfigurationProvisioned.getBrandingConfiguration().getCollageTabName();
		}
	}
}
