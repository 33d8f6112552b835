/*
 * Answers whether the sidebar has been initialized, using SideBarViewPart's static flag and
 * ignoring the message parameters.
 */
using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class IsSitdebarInitialized : DirectMessage.Bool
		{
			
			public IsSitdebarInitialized()
			{
			}
			
			public override bool bHandle(string[] msg)
			{
				return SideBarViewPart.isFirstInitialized();
			}
		}
	}
}
