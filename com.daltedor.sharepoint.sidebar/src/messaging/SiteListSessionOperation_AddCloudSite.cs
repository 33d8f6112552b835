/*
 * Adds a site flagged as a cloud domain: AddSite's default configuration with the IsCloudDomain
 * property set to "true" before the dialog opens.
 */
using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;

using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class AddCloudSite : SiteListSessionOperation.AddSite
		{
			
			public AddCloudSite(SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message)
			{
			}
			
			protected internal override ISiteConfiguration createConfig()
			{
				return base.createConfig().setProperty(ISiteConfiguration.Properties.IsCloudDomain, "true");
			}
		}
	}
}
