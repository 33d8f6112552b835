/*
 * Keeps a bounded back/forward list of history items, with a cursor marking the current entry, a
 * parallel list of per-entry context maps and a separate map of site locations. Adding drops every
 * entry ahead of the cursor, caps the list at MAX_ITEMS and moves the cursor to the new end.
 * Removals shift the cursor so it stays on the same entry. Mutations run under the instance lock,
 * and registered Listener objects are notified after the lock is released.
 */
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using lang = java.lang;
using util = java.util;

namespace com.daltedor.sharepoint.sidebar
{
	using System;
	
	public class NavigationHistory : lang.Object
	{
		public const int LIMIT = 12;
		private const int MAX_ITEMS = 50;
		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/sidebar/IHistoryItem;>;")]
		private util::ArrayList _list;
		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Object;>;>;")]
		private util::ArrayList _historySelectionList;
		/// <summary>
		/// Maps a site configuration to its last content location; add, remove and clearHistory
		/// leave it alone.
		/// </summary>
		private util::HashMap _sitesHistory;
		/// <summary>
		/// -1 means no current entry; after addErrorItem it can equal _list's size, one past the
		/// last item.
		/// </summary>
		private int _cursor;
		[IKVM.Attributes.Signature("Lcom/daltedor/common/patterns/ListenerContainer<Lcom/daltedor/sharepoint/sidebar/NavigationHistory$Listener;>;")]
		private ListenerContainer _listener;
		
		/// <summary>
		/// Copy constructor used by clone: it builds the same empty state as the public
		/// constructor, then replaces it. Items and site locations are shared with other, but each
		/// non-null context map is cloned, so puts on the copy's contexts do not reach the
		/// original, and the copy starts with its own empty listener container.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 135, 98, 233, 54, 108, 108, 108, 104, 251, 72, 119, 101, 111, 31, 10, 211, 119, 119, 109})]
		private NavigationHistory(NavigationHistory other)
		{
			_list = new util::ArrayList();
			_historySelectionList = new util::ArrayList();
			_sitesHistory = new util::HashMap();
			_cursor = - 1;
			this._listener = new com.daltedor.common.patterns.ListenerContainer(ikvm.@internal.ClassLiteral<Listener>.Value, com.daltedor.common.patterns.ListenerInvoker.UISyncInvoke);
			_historySelectionList = (util::ArrayList) other._historySelectionList.clone();
			for (int i = 0; i < _historySelectionList.size(); ++i)
			{
				if (_historySelectionList.get(i) != null)
				{
					_historySelectionList.set(i, ((util::HashMap) ((util::HashMap) _historySelectionList.get(i)).clone()));
				}
			}
			_list = (util::ArrayList) other._list.clone();
			_sitesHistory = (util::HashMap) other._sitesHistory.clone();
			_cursor = other._cursor;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(83)]
		public virtual IHistoryItem get(int index)
		{
			return !JColl.isInRange(_list, index)?null:(IHistoryItem) _list.get(index);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(63)]
		public virtual bool hasBack()
		{
			// With cursor 0 or -1 there is no entry to go back to.
			return _cursor > 0;
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 114, 130, 110, 110, 106, 111})]
		private void  purge(int index)
		{
			_historySelectionList.remove(index);
			_list.remove(index);
			// Keeps the cursor on the same entry: with [A,B,C] and cursor 2, purge(0) leaves [B,C]
			// and cursor 1; removing the current entry moves the cursor to the one before it, or
			// to -1 at index 0.
			if (_cursor >= index)
			{
				-- _cursor;
			}
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 129, 98, 121})]
		public virtual void  invokeListeners()
		{
			((Listener) _listener.getPublisher()).onChange(this);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 106, 66, 110, 110, 106, 111})]
		private void  removeFromList(int index)
		{
			_historySelectionList.remove(index);
			_list.remove(index);
			if (_cursor >= index)
			{
				-- _cursor;
			}
		}
		
		
		[IKVM.Attributes.LineNumberTable(new byte[]
                                    	{
                                    		159, 102, 130, 137, 127, 0, 127, 8, 115, 115, 
                                    		172, 122, 26, 214, 112, 110, 110, 143, 100, 110, 
                                    		142, 239, 43, 247, 87, 103
                                    	})]
		private void  internalAdd(IHistoryItem historyItem)
		{
			lock (this)
			{
				// Pulls a cursor left one past the end by addErrorItem back onto the last entry
				// before anything else uses it.
				_cursor = System.Math.Min(_cursor, _list.size() - 1);
				// Re-adding the entry that is already current replaces it in place, keeps the
				// forward entries and returns without notifying listeners.
				if (historyItem != null && _cursor >= 0 && historyItem.Equals(get(_cursor)))
				{
					_list.remove(_cursor);
					_list.add(_cursor, historyItem);
					return;
				}
				
				// Drops forward history: with [A,B,C] and cursor 1, adding D removes C and ends
				// with [A,B,D] and cursor 2.
				while (_list.size() > _cursor + 1)
				{
					_historySelectionList.remove(_list.size() - 1);
					_list.remove(_list.size() - 1);
				}
				// At MAX_ITEMS the oldest entry goes and the cursor steps back, so the increment
				// below still lands on the new last entry: 50 items at cursor 49 stay 50 items at
				// cursor 49.
				if (_list.size() >= MAX_ITEMS)
				{
					_historySelectionList.remove(0);
					_list.remove(0);
					-- _cursor;
				}
				// A null item from addErrorItem adds nothing, yet the cursor still advances, so it
				// ends one past the last entry and current() asks for an index outside the list.
				if (historyItem != null)
				{
					_list.add(historyItem);
					_historySelectionList.add(null);
				}
				++ _cursor;
			}
			invokeListeners();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(235)]
		public virtual int getCursor()
		{
			return _cursor;
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 93, 98, 111, 114, 115, 100, 103, 143})]
		public virtual util::HashMap getHistoryContext(int cursor)
		{
			lock (this)
			{
				// Creates the context map on demand: a missing slot at the end is added with a new
				// map, and a null slot is filled with one before it is returned.
				if (cursor >= _historySelectionList.size())
				{
					_historySelectionList.add(cursor, new util::HashMap());
				}
				util::HashMap hashMap = (util::HashMap) _historySelectionList.get(cursor);
				if (hashMap == null)
				{
					hashMap = new util::HashMap();
					_historySelectionList.set(cursor, hashMap);
				}
				return hashMap;
			}
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 80, 130, 137, 108, 108, 232, 60, 246, 70, 103})]
		public virtual void  clearHistory()
		{
			lock (this)
			{
				_list.clear();
				_historySelectionList.clear();
				// Site locations survive this; only dispose empties them.
				_cursor = - 1;
			}
			invokeListeners();
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 136, 98, 233, 58, 108, 108, 108, 104, 219})]
		public NavigationHistory()
		{
			_list = new util::ArrayList();
			_historySelectionList = new util::ArrayList();
			_sitesHistory = new util::HashMap();
			_cursor = - 1;
			this._listener = new com.daltedor.common.patterns.ListenerContainer(ikvm.@internal.ClassLiteral<Listener>.Value, com.daltedor.common.patterns.ListenerInvoker.UISyncInvoke);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 132, 162, 110})]
		public virtual void  addUIListener(Listener listener)
		{
			_listener.addListener(listener);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 130, 66, 111})]
		public virtual void  removeListener(Listener listener)
		{
			_listener.removeListener(listener);
		}
		
		[IKVM.Attributes.LineNumberTable(58)]
		public override System.Object clone()
		{
			return new NavigationHistory(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(68)]
		public virtual bool hasForward()
		{
			return _cursor < (_list.size() - 1);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(73)]
		public virtual IHistoryItem current()
		{
			return get(_cursor);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(78)]
		public virtual IHistoryItem previous()
		{
			return !hasBack()?null:get(_cursor - 1);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(88)]
		public virtual IHistoryItem[] getItems()
		{
			// The array is built under the lock, so later changes to the history do not alter it.
			return (IHistoryItem[]) _list.toArray(new IHistoryItem[_list.size()]);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]
                                    	{
                                    		159, 119, 97, 67, 131, 105, 133, 116, 109, 104, 
                                    		101, 227, 58, 51, 246, 76, 100, 135
                                    	})]
		public virtual void  removeInvalidItems(bool allItems)
		{
			bool all = allItems?true:false;
			bool shouldUpdateUi = false;
			lock (this)
			{
				for (int i = 0; i < _list.size(); ++i)
				{
					IHistoryItem item = (IHistoryItem) _list.get(i);
					// With allItems every entry is purged; otherwise only entries whose
					// isSocialServerRelated returns true are purged.
					if (all || item.isSocialServerRelated())
					{
						purge(i);
						// Steps back because purge shifted the next entry into slot i, and that
						// entry must be checked too.
						-- i;
						shouldUpdateUi = true;
					}
				}
			}
			// Listeners are told once, and only if something was removed.
			if (shouldUpdateUi)
			{
				invokeListeners();
			}
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 112, 129, 67, 137, 8, 214, 100, 103})]
		public virtual void  remove(int index, bool invokeListeners)
		{
			bool raiseFlag = invokeListeners?true:false;
			lock (this)
			{
				purge(index);
			}
			if (raiseFlag)
			{
				this.invokeListeners();
			}
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 109, 66, 137, 110, 101, 105, 232, 59, 247, 71, 103})]
		public virtual void  remove(IHistoryItem item)
		{
			lock (this)
			{
				// Finds the first entry equal to item; when none matches, nothing changes and no
				// listener is notified.
				int index = _list.indexOf(item);
				if (- 1 == index)
				{
					return ;
				}
				
				removeFromList(index);
			}
			
			invokeListeners();
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 104, 66, 106})]
		public virtual void  add(IHistoryItem historyItem)
		{
			internalAdd(historyItem);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 103, 98, 106})]
		public virtual void  addErrorItem()
		{
			internalAdd(null);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 95, 130, 106, 98, 117})]
		public virtual void  addHistoryContext(System.String key, System.Object data)
		{
			// Without a current entry the key and value are dropped.
			if (getCursor() < 0)
			{
				return ;
			}
			// The value goes into the current entry's context map, so it stays tied to that entry
			// as the cursor later moves.
			getHistoryContext(getCursor()).put(key, data);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 90, 98, 111})]
		public virtual void  setHistoryContext(int cursor, util::HashMap context)
		{
			// Replaces the map of an existing slot, so cursor must already be an index in the
			// context list.
			_historySelectionList.set(cursor, context);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 89, 130, 106, 131})]
		public virtual System.Object getCurrentHistoryContext(System.String key)
		{
			// Null both when there is no current entry and when the key is absent from its
			// context.
			if (getCursor() < 0)
			{
				return null;
			}
			return getHistoryContext(getCursor()).get(key);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(222)]
		public virtual int size()
		{
			return _list.size();
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 86, 162, 105, 40, 182, 103})]
		public virtual void  setCursor(int newCursor)
		{
			lock (this)
			{
				// The new position is stored as given, and listeners are notified after the lock
				// is released.
				_cursor = newCursor;
			}
			invokeListeners();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 82, 66, 111})]
		public virtual void  setSiteLocation(ISiteConfiguration config, com.daltedor.contentlibrary.ContentNode location)
		{
			_sitesHistory.put(config, location);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[IKVM.Attributes.LineNumberTable(245)]
		public virtual com.daltedor.contentlibrary.ContentNode getSiteLocation(ISiteConfiguration config)
		{
			return (com.daltedor.contentlibrary.ContentNode) _sitesHistory.get(config);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 77, 98, 108, 103, 110})]
		public virtual void  dispose()
		{
			// Disposes the listener container first, then clears entries, contexts, cursor and
			// site locations.
			_listener.dispose();
			clearHistory();
			_sitesHistory.clear();
		}
		
		public interface Listener
		{
			/// <summary>
			/// Receives the history that changed, so the listener can read its cursor and items.
			/// </summary>
			void  onChange(NavigationHistory nh);
		}
	}
}
