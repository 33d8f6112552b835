using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.util;

namespace com.daltedor.sharepoint.sidebar.model.content
{
	/// <summary>
	/// The items of one listing, kept in server order and by id. A listing is built from a change
	/// set merged onto the earlier listing of the same location (the one whose token the changes
	/// were read with): deleted ids are dropped, updated nodes replace or join the items.
	/// </summary>
	public class ViewItemsList : java.lang.Object, java.lang.Iterable
	{
		public static readonly ViewItemsList Empty = new ViewItemsList();

		private readonly ContentDataKey _key;

		private readonly Map _itemsById;

		private readonly string _token;

		private readonly string _fromToken;

		private readonly int _totalResultsCount;

		private readonly int _folderItemCount;

		private readonly bool _fromRecentItems;

		private readonly List _movedOutIds;

		private readonly List _updatedIds;

		private ViewItemsList()
		{
			_itemsById = new LinkedHashMap();
			_movedOutIds = new ArrayList();
			_updatedIds = new ArrayList();
			_folderItemCount = -1;
		}

		public ViewItemsList(ISiteConfiguration config, ContentChanges changes, ContentDataKey key)
			: this(null, config, null, changes, key)
		{
		}

		public ViewItemsList(INavigationData ctx, ViewItemsList startVal, ContentChanges changes, ContentDataKey key)
			: this(ctx, ctx.getSiteConfiguration(), startVal, changes, key)
		{
		}

		private ViewItemsList(INavigationData ctx, ISiteConfiguration config, ViewItemsList startVal, ContentChanges changes, ContentDataKey key)
			: this()
		{
			_key = key;
			_fromRecentItems = ctx != null && ctx.getView() != null && ctx.getView().isTrue("library.view.IsRecentItemsView");
			if (startVal != null)
			{
				_fromToken = startVal.getToken();
				foreach (ViewItem item in startVal.getItems())
				{
					addItemById(item);
				}
			}
			if (changes == null)
			{
				return;
			}
			_token = changes.getToken();
			string[] deleted = changes.getDeletedNodeIds();
			if (deleted != null)
			{
				foreach (string id in deleted)
				{
					if (_itemsById.containsKey(id))
					{
						_movedOutIds.add(id);
						removeItemById(_itemsById, id);
					}
				}
			}
			ContentNode[] updated = changes.getUpdatedNodes();
			if (updated != null)
			{
				foreach (ContentNode node in updated)
				{
					ViewItem item = ViewItem.createViewItem(node, config);
					if (item == null)
					{
						continue;
					}
					if (_itemsById.containsKey(item.getId()))
					{
						_updatedIds.add(item.getId());
					}
					addItemById(item);
				}
			}
			_totalResultsCount = startVal == null ? changes.getTotalResultsCount() : _itemsById.size();
			_folderItemCount = changes.getFolderItemCount();
		}

		protected internal virtual void addItemById(ViewItem item)
		{
			_itemsById.put(item.getId(), item);
		}

		protected internal virtual void removeItemById(Map itemsById, string id)
		{
			itemsById.remove(id);
		}

		public virtual ContentDataKey getLocationKey()
		{
			return _key;
		}

		/// <summary>
		/// Change token of this listing; the next read asks only for changes after it.
		/// </summary>
		public virtual string getToken()
		{
			return _token;
		}

		/// <summary>
		/// Token of the earlier listing this one was merged onto; null for a fresh listing.
		/// </summary>
		public virtual string getFromToken()
		{
			return _fromToken;
		}

		public virtual bool isFromRecentItems()
		{
			return _fromRecentItems;
		}

		public virtual int size()
		{
			return _itemsById.size();
		}

		public virtual int getTotalResultsCount()
		{
			return _totalResultsCount;
		}

		/// <summary>
		/// Number of folders the server listed before the files; -1 when unknown.
		/// </summary>
		public virtual int getFolderItemCount()
		{
			return _folderItemCount;
		}

		public virtual ViewItem[] getItems()
		{
			return (ViewItem[])_itemsById.values().toArray(new ViewItem[_itemsById.size()]);
		}

		public virtual Iterator iterator()
		{
			return _itemsById.values().iterator();
		}

		public virtual void forEach(java.util.function.Consumer action)
		{
			java.lang.Iterable.__DefaultMethods.forEach(this, action);
		}

		public virtual java.util.Spliterator spliterator()
		{
			return java.lang.Iterable.__DefaultMethods.spliterator(this);
		}

		public virtual Collection getItemsCollection()
		{
			return new ArrayList(_itemsById.values());
		}

		public virtual BaseViewItem[] getBaseItems()
		{
			return (BaseViewItem[])_itemsById.values().toArray(new BaseViewItem[_itemsById.size()]);
		}

		/// <summary>
		/// Ids that were in the earlier listing and are gone from this one.
		/// </summary>
		public virtual string[] getMovedOutIds()
		{
			return (string[])_movedOutIds.toArray(new string[_movedOutIds.size()]);
		}

		/// <summary>
		/// Ids that were in the earlier listing and changed; null when none did.
		/// </summary>
		public virtual string[] getUpdatedIds()
		{
			return _updatedIds.isEmpty() ? null : (string[])_updatedIds.toArray(new string[_updatedIds.size()]);
		}

		public virtual ViewItem getViewItemById(string id)
		{
			return id == null ? null : (ViewItem)_itemsById.get(id);
		}

		public virtual ViewItem getViewItemByUrl(string url)
		{
			foreach (ViewItem item in getItems())
			{
				if (JTextUtil.nullEqualsIgnoreCase(item.getFullUrl(), url))
				{
					return item;
				}
			}
			return null;
		}

		public virtual ViewItem getViewItemByAccessUrl(string accessUrl)
		{
			foreach (ViewItem item in getItems())
			{
				if (JTextUtil.nullEqualsIgnoreCase(item.getAccessUrl(), accessUrl))
				{
					return item;
				}
			}
			return null;
		}

		public virtual ViewItem getViewItemByName(string name)
		{
			foreach (ViewItem item in getItems())
			{
				if (JTextUtil.nullEqualsIgnoreCase(item.getName(), name))
				{
					return item;
				}
			}
			return null;
		}
	}
}
