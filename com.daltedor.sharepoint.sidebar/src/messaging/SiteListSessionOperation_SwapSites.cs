/*
 * Swaps two entries of the session list; for example, indices 0 and 2 turn [A, B, C] into [C, B,
 * A].
 */
using System;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation
	{
		
		public class SwapSites : DirectMessage.Void
		{
			
			public SwapSites()
			{
			}
			
			public override void vHandle(string[] msg)
			{
				int ind1 = global::java.lang.Integer.parseInt(msg[1]);
				int ind2 = global::java.lang.Integer.parseInt(msg[2]);
				java.util.List l = SiteListSessionOperation.getList(msg);
				// Both elements are read before either set, so neither one is overwritten and
				// lost.
				object swap = l.get(ind1);
				object elem = l.get(ind2);
				l.set(ind1, elem);
				l.set(ind2, swap);
			}
		}
	}
}
