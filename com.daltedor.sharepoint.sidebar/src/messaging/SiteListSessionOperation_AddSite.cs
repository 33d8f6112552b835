/*
 * Adds a new site to a session by starting the dialog from SideBarViewPart's default
 * configuration. It expects two parameters: the session key and the shell handle.
 */
using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;

using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class AddSite : SiteListSessionOperation.BaseEditSiteOperation
		{
			
			public AddSite(SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 2, true)
			{
			}
			
			protected internal override ISiteConfiguration createConfig()
			{
				return SideBarViewPart.createDefaultConfig();
			}
		}
	}
}
