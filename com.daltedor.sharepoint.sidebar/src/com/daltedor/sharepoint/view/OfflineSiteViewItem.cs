/*
 * Site-configuration view item that differs from its base only by reporting
 * ViewItemType.OFFLINE_SITE as its type.
 */
using org.eclipse.swt.graphics;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.common;

namespace com.daltedor.sharepoint.view
{
	public class OfflineSiteViewItem : SiteConfigViewItem
	{
		public OfflineSiteViewItem(ISiteConfiguration conf) : base(conf)
		{
		}
		
		public override ViewItemType getType()
		{
			return ViewItemType.OFFLINE_SITE;
		}
	}
}
