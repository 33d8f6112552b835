/*
 * Commits a session's edited list to the configuration provider, passing copies of the current
 * list and of its last committed snapshot.
 */
using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;

using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class UpdateList : MessageOperation
		{
			
			public UpdateList(SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 1, 0)
			{
			}
			
			protected internal override void run()
			{
				SiteListSessionOperation.SessionValue val;
				// Uses the same lock as the outer class, so the lookup cannot race with a session
				// being created or removed.
				lock (SiteListSessionOperation.getSessions())
				{
					val = (SiteListSessionOperation.SessionValue) SiteListSessionOperation.getSessions().get(SiteListSessionOperation.getKey(this._message.getParams()));
				}
				// Unlike getList, an unknown key is not turned into an empty session, so nothing
				// is committed.
				if (val != null)
				{
					ExtensionsHelper.getConfigurationProvider().setSiteConfigurations((java.util.List) val.list.clone(), (java.util.List) val.initialList.clone());
					// The snapshot is reset after each commit, so the next commit is compared
					// against this state.
					val.initialList = (java.util.ArrayList) val.list.clone();
				}
			}
		}
	}
}
