using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Two-way sync of local items (sites, favorites) with the user's links on the social server.
	/// A link carries the item's settings as query parameters; each subclass turns links into
	/// items and items into links. A local item matched to a link takes the server's settings,
	/// or, when it was changed locally, writes its own back; an item synced earlier whose link is
	/// gone is deleted; an item never synced is uploaded; links with no local item are added.
	/// </summary>
	public abstract class SyncWithLinksOperation : SyncMyLinksOperation
	{
		/// <summary>
		/// Finds a parameter ({0} is its expression) together with its '?' or '&amp;' separator.
		/// </summary>
		protected internal const string searchParameterFormat = "[?&]{0}(?=&|#|$)";

		/// <summary>
		/// Finds only the parameter text, for replacing it in place.
		/// </summary>
		protected internal const string replaceParameterFormat = "(?<=[?&]){0}(?=&|#|$)";

		protected internal SyncWithLinksOperation(SyncMyLinksOperation syncOperation, string groups)
			: base("", syncOperation, groups)
		{
		}

		protected internal abstract ISyncedItem createSyncedItem(ContentLink link);

		protected internal abstract void resetSyncedItem(ISyncedItem serverItem, ILocalSyncedItem localItem);

		protected internal abstract void deleteSyncedItem(ILocalSyncedItem localItem);

		protected internal abstract ContentLink createNewLink(ILocalSyncedItem localItem, ISyncedItem serverItem);

		protected internal abstract void addSyncedItem(ISyncedItem serverItem);

		internal abstract List getLocalItems();

		protected internal override void doRun()
		{
			Map links = new HashMap();
			filterValidLinksFromGroups(getContentLinks(), _groups, links);
			Map serverItems = new LinkedHashMap();
			for (Iterator it = links.values().iterator(); it.hasNext(); )
			{
				ContentLink link = (ContentLink)it.next();
				ISyncedItem item = createSyncedItem(link);
				if (item != null)
				{
					serverItems.put(link.getId(), item);
				}
			}
			// Removed items go first (pass 0): the link one still has (by its id) is taken off, not adopted by the same item
			// added again since, and a link of the same address but another id stays that item's.
			List locals = getLocalItems();
			for (int pass = 0; pass < 2; pass++)
			for (Iterator it = locals.iterator(); it.hasNext(); )
			{
				ILocalSyncedItem local = (ILocalSyncedItem)it.next();
				bool removed = local.isRemoved() || local.isForceRemoved();
				if (!local.shouldBeSynced() || removed != (pass == 0))
				{
					continue;
				}
				ISyncedItem server = getSame(serverItems, local);
				SyncOrigin origin = local.getSyncOrigin();
				if (removed)
				{
					if (isFromSameSource(origin))
					{
						server = (ISyncedItem)serverItems.get(origin.getId());
						if (links.containsKey(origin.getId()))
						{
							removeLinkAsync(local, origin.getId());
						}
						else if (!isOffline())
						{
							// Its link taken off (by an earlier sync), the entry kept for it goes: no longer synced, it is dropped.
							local.setSyncOrigin(null);
							deleteSyncedItem(local);
						}
					}
					if (server != null)
					{
						serverItems.values().remove(server);
					}
					continue;
				}
				if (server != null)
				{
					serverItems.values().remove(server);
					if (local.hasSameSettings(server, _currentSocialData))
					{
						continue;
					}
					if (SyncHelper.wasModified(local))
					{
						uploadItem(local, server);
					}
					else
					{
						resetSyncedItem(server, local);
					}
				}
				else if (isFromSameSource(origin))
				{
					if (!isOffline())
					{
						deleteSyncedItem(local);
					}
				}
				else if (origin == null || SyncHelper.wasModified(local))
				{
					uploadItem(local, null);
				}
			}
			for (Iterator it = serverItems.values().iterator(); it.hasNext(); )
			{
				addSyncedItem((ISyncedItem)it.next());
			}
		}

		private void uploadItem(ILocalSyncedItem local, ISyncedItem server)
		{
			ContentLink link = updateOrAddLink(createNewLink(local, server));
			if (link != null)
			{
				local.setSyncOrigin(getSyncOrigin(link));
			}
		}

		/// <summary>
		/// The server item the local one was synced from (by link id), or else the first server
		/// item the local one is the same as.
		/// </summary>
		protected internal virtual ISyncedItem getSame(Map serverItems, ILocalSyncedItem item)
		{
			SyncOrigin origin = item.getSyncOrigin();
			if (isFromSameSource(origin) && serverItems.containsKey(origin.getId()))
			{
				return (ISyncedItem)serverItems.get(origin.getId());
			}
			for (Iterator it = serverItems.values().iterator(); it.hasNext(); )
			{
				ISyncedItem server = (ISyncedItem)it.next();
				if (item.isSame(server))
				{
					return server;
				}
			}
			return null;
		}
	}
}
