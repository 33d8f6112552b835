/*
 * Reorders the session list by passing it, together with msg[1] and msg[2], to
 * ConfigurationProvider.applySort.
 */
using System;

using ConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.ConfigurationProvider;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation
	{
		
		public class SortSiteListOrder : DirectMessage.Void
		{
			
			public SortSiteListOrder()
			{
			}
			
			public override void vHandle(string[] msg)
			{
				ConfigurationProvider.applySort(SiteListSessionOperation.getList(msg), msg[1], msg[2]);
			}
		}
	}
}
