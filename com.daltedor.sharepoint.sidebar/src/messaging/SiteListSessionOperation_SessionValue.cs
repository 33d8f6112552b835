using System;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation
	{
		
		internal partial class SessionValue : java.lang.Object
		{
			internal java.util.ArrayList list;

			internal java.util.ArrayList initialList;

			
			public SessionValue(java.util.ArrayList list)
			{
				this.list = list;
				// Snapshot of the list at session start (then at each commit), passed to the
				// provider alongside the edited list on commit.
				this.initialList = (java.util.ArrayList) list.clone();
			}
		}
	}
}
