using System;
using System.Collections.Generic;

namespace com.daltedor.settings
{
	/// <summary>
	/// A list of provisioned items stored as the sub keys of one settings path, in the order kept
	/// in that path's sort order. Sub keys missing from the stored order follow it in their own
	/// order, and names in the order with no sub key are skipped.
	/// </summary>
	public abstract class ProvisionedList : ProvisionedItem, IProvisionedList
	{
		public enum Mode
		{
			/// <summary>Sort order read from and written to the settings; items built on each read.</summary>
			Default,
			/// <summary>As Default, but each item object is built once and handed out again.</summary>
			Cached,
			/// <summary>Sort order kept in memory only, never written to the settings.</summary>
			InMemorySortOrder
		}

		/// <summary>Accepts items that are neither deleted nor invalid.</summary>
		public static readonly IProvisionedIteratorFilter VisibleFilter = new VisibleItemsFilter();

		private readonly Mode _mode;
		private readonly Dictionary<string, ProvisionedListItem> _items = new Dictionary<string, ProvisionedListItem>(StringComparer.OrdinalIgnoreCase);
		private string[] _sortOrder;

		protected ProvisionedList(ISettingsProvider settings, string path) : this(settings, path, Mode.Default)
		{
		}

		protected ProvisionedList(ISettingsProvider settings, string path, Mode mode) : base(settings, path)
		{
			_mode = mode;
		}

		/// <summary>
		/// The names of the list's items in list order.
		/// </summary>
		public string[] SortOrder
		{
			get
			{
				string[] stored = (_mode == Mode.InMemorySortOrder && _sortOrder != null)
					? _sortOrder
					: ProvisionedSettings.getSortOrder(getPath());
				string[] subItems = getSubItems() ?? new string[0];
				List<string> order = new List<string>();
				if (stored != null)
				{
					foreach (string name in stored)
					{
						if (!Contains(order, name) && Contains(subItems, name)) order.Add(name);
					}
				}
				int ordered = order.Count;
				foreach (string name in subItems)
				{
					if (!Contains(order.GetRange(0, ordered), name)) order.Add(name);
				}
				string[] result = order.ToArray();
				if (_mode == Mode.InMemorySortOrder) _sortOrder = result;
				return result;
			}
			set
			{
				if (_mode == Mode.InMemorySortOrder) _sortOrder = value;
				else ProvisionedSettings.setSortOrder(getPath(), value);
			}
		}

		private static bool Contains(IEnumerable<string> names, string name)
		{
			foreach (string n in names)
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		/// <summary>
		/// The names of the sub keys holding the items.
		/// </summary>
		protected virtual string[] getSubItems()
		{
			return ProvisionedSettings.getSubItems(getPath());
		}

		/// <summary>
		/// Builds the item object for the setting at path.
		/// </summary>
		protected internal abstract ProvisionedListItem CreateNewItem(ISettingsProvider settings, string path);

		/// <summary>
		/// Builds an item under a new unique name, not yet part of the list.
		/// </summary>
		protected ProvisionedListItem CreateNewItem()
		{
			return CreateNewItem(ProvisionedSettings, getPath() + "\\" + ProvisionedListItem.newID());
		}

		protected ProvisionedListItem AddNewItem()
		{
			return AddNewItem(ProvisionedListItem.newID());
		}

		/// <summary>
		/// The item named name, added at the end of the list unless it is already in it.
		/// </summary>
		protected ProvisionedListItem AddNewItem(string name)
		{
			ProvisionedListItem item = getItem(name);
			AddItem(item);
			return item;
		}

		/// <summary>
		/// Appends the item's name to the sort order unless it is already there.
		/// </summary>
		protected void AddItem(ProvisionedListItem item)
		{
			List<string> order = new List<string>(SortOrder);
			if (Contains(order, item.getName())) return;
			order.Add(item.getName());
			SortOrder = order.ToArray();
			if (_mode == Mode.Cached)
			{
				lock (_items) _items[item.getName()] = item;
			}
		}

		private ProvisionedListItem getItem(string name)
		{
			if (_mode != Mode.Cached) return CreateNewItem(ProvisionedSettings, getPath() + "\\" + name);
			lock (_items)
			{
				ProvisionedListItem item;
				if (!_items.TryGetValue(name, out item))
				{
					item = CreateNewItem(ProvisionedSettings, getPath() + "\\" + name);
					_items[name] = item;
				}
				return item;
			}
		}

		public IProvisionedListIterator getIterator()
		{
			return getIterator(VisibleFilter);
		}

		/// <summary>
		/// The items the filter accepts, in list order; a null filter accepts all.
		/// </summary>
		public IProvisionedListIterator getIterator(IProvisionedIteratorFilter filter)
		{
			List<ProvisionedListItem> items = new List<ProvisionedListItem>();
			foreach (string name in SortOrder)
			{
				ProvisionedListItem item = getItem(name);
				if (filter == null || filter.accept(item)) items.Add(item);
			}
			return new ListIterator(items);
		}

		/// <summary>
		/// Every item, deleted and invalid ones included.
		/// </summary>
		public IProvisionedListIterator getFullIterator()
		{
			return getIterator(null);
		}

		public void removeItem(ProvisionedListItem item)
		{
			removeItem(item, false);
		}

		public virtual void removeItem(ProvisionedListItem item, bool force)
		{
			item.delete(force);
			List<string> order = new List<string>(SortOrder);
			order.RemoveAll(n => string.Equals(n, item.getName(), StringComparison.OrdinalIgnoreCase));
			SortOrder = order.ToArray();
			lock (_items) _items.Remove(item.getName());
		}

		/// <summary>
		/// Moves the item to index, or to the end when index is past it.
		/// </summary>
		public virtual void setItemIndex(ProvisionedListItem item, int index)
		{
			List<string> order = new List<string>(SortOrder);
			order.RemoveAll(n => string.Equals(n, item.getName(), StringComparison.OrdinalIgnoreCase));
			if (index < 0 || index > order.Count) index = order.Count;
			order.Insert(index, item.getName());
			SortOrder = order.ToArray();
		}

		public int getItemIndex(ProvisionedListItem item)
		{
			string[] order = SortOrder;
			for (int i = 0; i < order.Length; i++)
				if (string.Equals(order[i], item.getName(), StringComparison.OrdinalIgnoreCase)) return i;
			return -1;
		}

		/// <summary>
		/// The items getIterator(filter) walks, as a list.
		/// </summary>
		public List<ProvisionedListItem> ToList(IProvisionedIteratorFilter filter)
		{
			List<ProvisionedListItem> list = new List<ProvisionedListItem>();
			for (IProvisionedListIterator it = getIterator(filter); it.moveNext(); )
				list.Add(it.getCurrent());
			return list;
		}

		private sealed class VisibleItemsFilter : IProvisionedIteratorFilter
		{
			public bool accept(ProvisionedItem item)
			{
				return !item.isDeleted() && (!(item is ProvisionedListItem) || ((ProvisionedListItem)item).isValid());
			}
		}

		private sealed class ListIterator : IProvisionedListIterator
		{
			private readonly List<ProvisionedListItem> _items;
			private int _index = -1;

			public ListIterator(List<ProvisionedListItem> items)
			{
				_items = items;
			}

			public bool moveNext()
			{
				return ++_index < _items.Count;
			}

			public ProvisionedListItem getCurrent()
			{
				return _items[_index];
			}
		}
	}
}
