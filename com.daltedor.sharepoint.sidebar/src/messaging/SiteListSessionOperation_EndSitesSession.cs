/*
 * Drops a session by its key; the key's list is discarded.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation
	{
		
		public class EndSitesSession : DirectMessage.Void
		{
			
			public EndSitesSession()
			{
			}
			
			public override void vHandle(string[] msg)
			{
				SiteListSessionOperation.removeSession(msg);
			}
		}
	}
}
