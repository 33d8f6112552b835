using System;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.settings;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.favorites
{
	/// <summary>
	/// A folder of the user's favorites tree, kept in the settings store under its path: its name,
	/// sort settings and the ordered entries ("F:" sub folder name, "I:" favorite id). The root
	/// also holds every favorite of the list that no folder of the tree holds. All folders of a
	/// tree share the root's listeners, which hear the list's events with the folder of the
	/// favorite.
	/// </summary>
	public class ProvisionedFavoriteFolder : CachedProvisionedListItem
	{
		private const string FolderPrefix = "F:";
		private const string FavoritePrefix = "I:";
		private const string SortByTitle = "Title";
		private const string SortByFullUrl = "FullUrl";

		private readonly ProvisionedFavoriteList _favoriteList;
		private readonly ProvisionedFavoriteFolder _root;
		private readonly ListenerContainer.WithInvoker _dispatcher;
		private readonly bool _newRoot;

		/// <summary>The root folder of the favorites of the list.</summary>
		public ProvisionedFavoriteFolder(ISettingsProvider settings, string path, ProvisionedFavoriteList favoriteList) : base(settings, path)
		{
			_favoriteList = favoriteList;
			_root = this;
			_newRoot = getValue(key("Items")) == null;
			_dispatcher = new ListenerContainer.WithInvoker(ikvm.@internal.ClassLiteral<IFavoritesEventListener>.Value);
			_favoriteList.addListener(new ListForwarder(this));
		}

		private ProvisionedFavoriteFolder(ProvisionedFavoriteFolder parent, string name) : base(parent.ProvisionedSettings, parent.getPath() + "\\" + name)
		{
			_favoriteList = parent._favoriteList;
			_root = parent._root;
			_dispatcher = parent._dispatcher;
			setParent(parent);
		}

		private string key(string field)
		{
			return getPath() + "\\" + field;
		}

		internal override string getNamePrefix()
		{
			return "Folder";
		}

		private IFavoritesEventListener publisher()
		{
			return (IFavoritesEventListener)_dispatcher.getPublisher();
		}

		public virtual Disposable addListener(ListenerInvoker invoker, IFavoritesEventListener listener)
		{
			return _dispatcher.addListener(invoker, listener);
		}

		/// <summary>Hears every change to a favorite of the tree as one call.</summary>
		public virtual Disposable addListener(ListenerInvoker invoker, IFavoritesEventListener.AnyChange listener)
		{
			return addListener(invoker, new AnyChangeAdapter(listener));
		}

		private sealed class AnyChangeAdapter : IFavoritesEventListener.Adapter
		{
			private readonly IFavoritesEventListener.AnyChange _listener;

			internal AnyChangeAdapter(IFavoritesEventListener.AnyChange listener)
			{
				_listener = listener;
			}

			public override void added(ProvisionedFavoriteFolder parent, IFavorite favorite) { _listener.onChange(favorite); }
			public override void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType) { _listener.onChange(favorite); }
			public override void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
			{
				if (isLast)
				{
					_listener.onChange(favorite);
				}
			}
			public override void orderChanged(ProvisionedFavoriteFolder folder) { _listener.onChange(null); }
		}

		#region name and sort settings

		/// <summary>The folder's display name; null for the root.</summary>
		public virtual string getFolderName()
		{
			return getValue(key("FolderName"));
		}

		public virtual void setFolderName(string name)
		{
			setValue(key("FolderName"), name);
			publisher().modified(getParent(), this, "FolderName");
		}

		public virtual string getSortByField()
		{
			return getValue(key("SortByField"));
		}

		public virtual void setSortByField(string field)
		{
			setValue(key("SortByField"), field);
		}

		public virtual bool getSortAscending()
		{
			return getBooleanValue(key("SortAscending"), true);
		}

		public virtual void setSortAscending(bool ascending)
		{
			setValue(key("SortAscending"), ascending ? "true" : "false");
		}

		public virtual bool getFoldersFirst()
		{
			return getBooleanValue(key("FoldersFirst"), true);
		}

		public virtual void setFoldersFirst(bool foldersFirst)
		{
			setValue(key("FoldersFirst"), foldersFirst ? "true" : "false");
		}

		/// <summary>Whether the folder keeps a sort order of its own.</summary>
		public virtual bool isSorted()
		{
			return JTextUtil.notEmpty(getSortByField());
		}

		/// <summary>Whether this root had no stored entries when it was created.</summary>
		public virtual bool isNewRoot()
		{
			return _newRoot;
		}

		#endregion

		#region entries

		private java.util.List getEntries()
		{
			java.util.ArrayList entries = new java.util.ArrayList();
			string value = getValue(key("Items"));
			if (JTextUtil.notEmpty(value))
			{
				foreach (string entry in value.Split(';'))
				{
					if (entry.Length > 2)
					{
						entries.add(entry);
					}
				}
			}
			return entries;
		}

		private void setEntries(java.util.List entries)
		{
			setValue(key("Items"), JTextUtil.join(";", entries));
		}

		private static string entryOf(CachedProvisionedListItem item)
		{
			return item is ProvisionedFavoriteFolder ? FolderPrefix + item.getName() : FavoritePrefix + ((ProvisionedFavorite)item).getId();
		}

		private java.util.Map visibleFavorites()
		{
			java.util.LinkedHashMap map = new java.util.LinkedHashMap();
			java.util.Iterator it = _favoriteList.getFavorites(ProvisionedFavoriteList.Visible).iterator();
			while (it.hasNext())
			{
				ProvisionedFavorite fav = (ProvisionedFavorite)it.next();
				map.put(fav.getId(), fav);
			}
			return map;
		}

		/// <summary>Ids of the favorites held by any folder below the root.</summary>
		private java.util.Set assignedIds()
		{
			java.util.HashSet ids = new java.util.HashSet();
			java.util.Iterator it = _root.getFolderEntriesDeep().iterator();
			while (it.hasNext())
			{
				ProvisionedFavoriteFolder folder = (ProvisionedFavoriteFolder)it.next();
				if (folder == _root)
				{
					continue;
				}
				java.util.Iterator entries = folder.getEntries().iterator();
				while (entries.hasNext())
				{
					string entry = (string)entries.next();
					if (entry.StartsWith(FavoritePrefix, StringComparison.Ordinal))
					{
						ids.add(entry.Substring(2));
					}
				}
			}
			return ids;
		}

		private java.util.List getFolderEntriesDeep()
		{
			java.util.ArrayList folders = new java.util.ArrayList();
			folders.add(this);
			for (int i = 0; i < folders.size(); i++)
			{
				ProvisionedFavoriteFolder folder = (ProvisionedFavoriteFolder)folders.get(i);
				foreach (ProvisionedFavoriteFolder child in folder.getChildFolders())
				{
					folders.add(child);
				}
			}
			return folders;
		}

		/// <summary>
		/// The sub folders and favorites of the folder, in their stored order; the root ends with
		/// the favorites no folder holds, in list order.
		/// </summary>
		public virtual CachedProvisionedListItem[] getChildren()
		{
			java.util.Map favorites = visibleFavorites();
			java.util.ArrayList children = new java.util.ArrayList();
			java.util.HashSet seen = new java.util.HashSet();
			java.util.Iterator it = getEntries().iterator();
			while (it.hasNext())
			{
				string entry = (string)it.next();
				string name = entry.Substring(2);
				if (entry.StartsWith(FolderPrefix, StringComparison.Ordinal))
				{
					ProvisionedFavoriteFolder folder = new ProvisionedFavoriteFolder(this, name);
					if (!folder.isDeleted())
					{
						children.add(folder);
					}
				}
				else if (favorites.containsKey(name) && seen.add(name))
				{
					ProvisionedFavorite fav = (ProvisionedFavorite)favorites.get(name);
					fav.setParent(this);
					children.add(fav);
				}
			}
			if (this == _root)
			{
				java.util.Set assigned = assignedIds();
				java.util.Iterator all = favorites.values().iterator();
				while (all.hasNext())
				{
					ProvisionedFavorite fav = (ProvisionedFavorite)all.next();
					if (!seen.contains(fav.getId()) && !assigned.contains(fav.getId()))
					{
						fav.setParent(this);
						children.add(fav);
					}
				}
			}
			return (CachedProvisionedListItem[])children.toArray(new CachedProvisionedListItem[children.size()]);
		}

		public virtual ProvisionedFavoriteFolder[] getChildFolders()
		{
			java.util.ArrayList folders = new java.util.ArrayList();
			java.util.Iterator it = getEntries().iterator();
			while (it.hasNext())
			{
				string entry = (string)it.next();
				if (entry.StartsWith(FolderPrefix, StringComparison.Ordinal))
				{
					ProvisionedFavoriteFolder folder = new ProvisionedFavoriteFolder(this, entry.Substring(2));
					if (!folder.isDeleted())
					{
						folders.add(folder);
					}
				}
			}
			return (ProvisionedFavoriteFolder[])folders.toArray(new ProvisionedFavoriteFolder[folders.size()]);
		}

		public virtual bool hasSubFolders()
		{
			return getChildFolders().Length > 0;
		}

		/// <summary>Every folder and favorite below this folder, depth first.</summary>
		public virtual java.util.List getDescendents()
		{
			java.util.ArrayList result = new java.util.ArrayList();
			foreach (CachedProvisionedListItem child in getChildren())
			{
				result.add(child);
				if (child is ProvisionedFavoriteFolder)
				{
					result.addAll(((ProvisionedFavoriteFolder)child).getDescendents());
				}
			}
			return result;
		}

		/// <summary>The view items of the children: folders, then favorites as the order gives them.</summary>
		public virtual java.util.Collection getViewChildren()
		{
			java.util.ArrayList items = new java.util.ArrayList();
			foreach (CachedProvisionedListItem child in getChildren())
			{
				if (child is ProvisionedFavoriteFolder)
				{
					items.add(new FavoritesFolderViewItem((ProvisionedFavoriteFolder)child));
				}
				else
				{
					items.add(new FavoriteViewItem((IFavorite)child));
				}
			}
			return items;
		}

		public virtual int getItemIndex(CachedProvisionedListItem item)
		{
			CachedProvisionedListItem[] children = getChildren();
			for (int i = 0; i < children.Length; i++)
			{
				if (children[i].Equals(item))
				{
					return i;
				}
			}
			return -1;
		}

		public new virtual ProvisionedFavoriteFolder getParent()
		{
			return (ProvisionedFavoriteFolder)base.getParent();
		}

		public virtual ProvisionedFavoriteFolder createNewFolder(string folderName)
		{
			ProvisionedFavoriteFolder folder = new ProvisionedFavoriteFolder(this, ProvisionedListItem.newID());
			folder.setValue(folder.key("FolderName"), folderName);
			java.util.List entries = getEntries();
			entries.add(entryOf(folder));
			setEntries(entries);
			publisher().added(this, folder);
			return folder;
		}

		/// <summary>Puts a folder or favorite at the end of this folder.</summary>
		public virtual void add(CachedProvisionedListItem item)
		{
			if (item is ProvisionedFavoriteFolder && ((ProvisionedFavoriteFolder)item)._root == _root && item.getParent() != this)
			{
				// A folder moves with its content: the entries are copied under the new path.
				ProvisionedFavoriteFolder moved = new ProvisionedFavoriteFolder(this, item.getName());
				((ProvisionedFavoriteFolder)item).copyTo(moved);
				item = moved;
			}
			java.util.List entries = getEntries();
			string entry = entryOf(item);
			if (!entries.contains(entry))
			{
				entries.add(entry);
				setEntries(entries);
			}
			item.setParent(this);
			if (item is ProvisionedFavoriteFolder)
			{
				publisher().added(this, (ProvisionedFavoriteFolder)item);
			}
			else
			{
				publisher().added(this, (IFavorite)item);
			}
		}

		private void copyTo(ProvisionedFavoriteFolder target)
		{
			target.setValue(target.key("FolderName"), getFolderName());
			target.setValue(target.key("SortByField"), getSortByField());
			target.setValue(target.key("SortAscending"), getSortAscending() ? "true" : "false");
			target.setValue(target.key("FoldersFirst"), getFoldersFirst() ? "true" : "false");
			target.setEntries(getEntries());
			foreach (ProvisionedFavoriteFolder child in getChildFolders())
			{
				child.copyTo(new ProvisionedFavoriteFolder(target, child.getName()));
			}
		}

		/// <summary>
		/// Takes a folder or favorite out of this folder. When moving, only the entry goes;
		/// otherwise a folder is deleted with the favorites it holds.
		/// </summary>
		public virtual void remove(CachedProvisionedListItem item, bool moving)
		{
			java.util.List entries = getEntries();
			entries.remove(entryOf(item));
			setEntries(entries);
			if (item is ProvisionedFavoriteFolder)
			{
				ProvisionedFavoriteFolder folder = (ProvisionedFavoriteFolder)item;
				if (!moving)
				{
					java.util.List content = folder.getDescendents();
					for (int i = 0; i < content.size(); i++)
					{
						if (content.get(i) is ProvisionedFavorite)
						{
							_favoriteList.removeFavorite((IFavorite)content.get(i), i == content.size() - 1, false);
						}
					}
					folder.deleteTree();
				}
				publisher().removed(this, folder, true);
			}
			else if (moving)
			{
				publisher().removed(this, (IFavorite)item, true);
			}
			item.setParent(null);
		}

		private void deleteTree()
		{
			foreach (ProvisionedFavoriteFolder child in getChildFolders())
			{
				child.deleteTree();
			}
			setValue(key("Items"), null);
			delete(true);
		}

		/// <summary>Stores the order of the children given (folders and favorites of this folder).</summary>
		public virtual void setOrder(java.util.List ordered)
		{
			java.util.ArrayList entries = new java.util.ArrayList();
			java.util.Iterator it = ordered.iterator();
			while (it.hasNext())
			{
				entries.add(entryOf((CachedProvisionedListItem)it.next()));
			}
			setEntries(entries);
			publisher().orderChanged(this);
		}

		#endregion

		private ProvisionedFavoriteFolder findFolderOf(ProvisionedFavorite fav)
		{
			string entry = FavoritePrefix + fav.getId();
			java.util.Iterator it = getFolderEntriesDeep().iterator();
			while (it.hasNext())
			{
				ProvisionedFavoriteFolder folder = (ProvisionedFavoriteFolder)it.next();
				if (folder.getEntries().contains(entry))
				{
					return folder;
				}
			}
			return this;
		}

		public virtual bool equals(object obj)
		{
			return Equals(obj);
		}

		public override string ToString()
		{
			return JTextUtil.valOrDefault(getFolderName(), getPath());
		}

		/// <summary>Passes the events of the favorites list on with the favorite's folder.</summary>
		private sealed class ListForwarder : java.lang.Object, IFavoritesEventListener
		{
			private readonly ProvisionedFavoriteFolder _root;

			internal ListForwarder(ProvisionedFavoriteFolder root)
			{
				_root = root;
			}

			private ProvisionedFavoriteFolder folderOf(IFavorite fav)
			{
				return fav is ProvisionedFavorite ? _root.findFolderOf((ProvisionedFavorite)fav) : _root;
			}

			public void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
			{
				_root.publisher().added(folderOf(favorite), favorite);
			}

			public void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child)
			{
			}

			public void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
			{
				_root.publisher().removed(folderOf(favorite), favorite, isLast);
			}

			public void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, bool isLast)
			{
			}

			public void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType)
			{
				_root.publisher().modified(folderOf(favorite), favorite, changeType);
			}

			public void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, string changeType)
			{
			}

			public void orderChanged(ProvisionedFavoriteFolder folder)
			{
				_root.publisher().orderChanged(_root);
			}
		}

		/// <summary>
		/// Orders the children of a folder: folders ahead of favorites when foldersFirst is set,
		/// then by title (folder name) or full url. Without a sort field the order stays.
		/// </summary>
		public class CompareFavoritesItems : java.lang.Object, java.util.Comparator
		{
			private string _sortByField;
			private bool _foldersFirst;
			private bool _ascending;

			public CompareFavoritesItems(string sortByField, bool foldersFirst, bool ascending)
			{
				_sortByField = sortByField;
				_foldersFirst = foldersFirst;
				_ascending = ascending;
			}

			public virtual string getSortByField() { return _sortByField; }
			public virtual void setSortByField(string field) { _sortByField = field; }
			public virtual bool getFoldersFirst() { return _foldersFirst; }
			public virtual void setFoldersFirst(bool foldersFirst) { _foldersFirst = foldersFirst; }
			public virtual bool getSortAscending() { return _ascending; }
			public virtual void setSortAscending(bool ascending) { _ascending = ascending; }

			private string valueOf(object item)
			{
				if (item is ProvisionedFavoriteFolder)
				{
					return SortByFullUrl.Equals(_sortByField) ? "" : ((ProvisionedFavoriteFolder)item).getFolderName();
				}
				IFavorite fav = (IFavorite)item;
				return SortByFullUrl.Equals(_sortByField) ? fav.getFullUrl() : fav.getTitle();
			}

			public virtual int compare(object o1, object o2)
			{
				if (_foldersFirst)
				{
					bool folder1 = o1 is ProvisionedFavoriteFolder;
					bool folder2 = o2 is ProvisionedFavoriteFolder;
					if (folder1 != folder2)
					{
						return folder1 ? -1 : 1;
					}
				}
				if (!SortByTitle.Equals(_sortByField) && !SortByFullUrl.Equals(_sortByField))
				{
					return 0;
				}
				string v1 = valueOf(o1);
				string v2 = valueOf(o2);
				if (v1 == null || v2 == null)
				{
					return 0;
				}
				return (_ascending ? 1 : -1) * com.daltedor.utils.Utils.compareStrings(v1, v2, true);
			}

			java.util.Comparator java.util.Comparator.thenComparing(java.util.Comparator other) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, other);
			java.util.Comparator java.util.Comparator.reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);
			java.util.Comparator java.util.Comparator.thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor, keyComparator);
			java.util.Comparator java.util.Comparator.thenComparing(java.util.function.Function keyExtractor) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor);
			java.util.Comparator java.util.Comparator.thenComparingInt(java.util.function.ToIntFunction keyExtractor) => java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, keyExtractor);
			java.util.Comparator java.util.Comparator.thenComparingLong(java.util.function.ToLongFunction keyExtractor) => java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, keyExtractor);
			java.util.Comparator java.util.Comparator.thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor) => java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, keyExtractor);
			bool java.util.Comparator.equals(object obj) => java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
