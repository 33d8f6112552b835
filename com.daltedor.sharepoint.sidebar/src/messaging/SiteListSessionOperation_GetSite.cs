/*
 * Returns one site's info, with the session key in msg[0] and the list index in msg[1].
 */
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class GetSite : DirectMessage.Multi
		{
			
			public GetSite()
			{
			}
			
			public override object[] mHandle(string[] msg)
			{
				return SiteListSessionOperation.getSiteInfo(SiteListSessionOperation.getConfig(SiteListSessionOperation.getKey(msg), global::java.lang.Integer.parseInt(msg[1])));
			}
		}
	}
}
