/*
 * Removes the site at index msg[1] from the session list; later indices shift down by one.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation
	{
		
		public class RemoveSite : DirectMessage.Void
		{
			
			public RemoveSite()
			{
			}
			
			public override void vHandle(string[] msg)
			{
				SiteListSessionOperation.getList(msg).remove(global::java.lang.Integer.parseInt(msg[1]));
			}
		}
	}
}
