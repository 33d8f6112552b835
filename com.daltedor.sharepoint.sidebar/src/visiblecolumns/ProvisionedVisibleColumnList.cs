/*
 * Keeps a settings-backed, ordered list of visible-column items and turns it into ListColumn
 * objects for display. Columns enter through addNewListColumn, usually during upgrade, which first
 * adjusts default visibility. getColumns builds a cached array from the items: it merges custom
 * columns into same-named built-in ones, skips server types with no connection factory, and reuses
 * ListColumn objects from a name-keyed cache. Every call that changes order or membership clears
 * the cached array, so the next getColumns call rebuilds it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.view;
using java.util;
using java.util.logging;
using Console = System.Console;
using Enum = System.Enum;
using Exception = System.Exception;
using String = System.String;
using StringBuilder = System.Text.StringBuilder;

namespace com.daltedor.sharepoint.sidebar.visiblecolumns
{
	public class ProvisionedVisibleColumnList : ProvisionedList
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log = Logger.getLogger(ClassLiteral<ProvisionedVisibleColumnList>.Value.getName(), getCallerId());
		
		/// <summary>
		/// Created on first use by getCallerId, which the static logger initializer also calls.
		/// </summary>
		private static CallerID _callerId;
		
		private const String VisibleColumnListShowColumnIconValueName = "ShowColumnIcon";
		
		/// <summary>
		/// Cached result of getColumns; null means it must be rebuilt.
		/// </summary>
		private ListColumn[] _columns;
		
		/// <summary>
		/// Maps a column name to its ListColumn so rebuilds return the same objects; later entries
		/// with the same name replace earlier ones.
		/// </summary>
		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/daltedor/sharepoint/view/ListColumn;>;")]
		private Hashtable _cachedColumns;
		
		private bool _showIcons;
		[LineNumberTable(new byte[] { 159, 134, 98, 235, 59, 236, 70, 120 }), MethodImpl(MethodImplOptions.NoInlining)]
		public ProvisionedVisibleColumnList(ISettingsProvider settings, String path) : base(settings, path)
		{
			{
				this._cachedColumns = new Hashtable();
				// The icon flag is read once, here, from the ShowColumnIcon value under this
				// list's settings path.
				this._showIcons = JTextUtil.isTrue(settings.getProperty(path, VisibleColumnListShowColumnIconValueName));
			}
		}
		
		[LineNumberTable(new byte[] { 159, 117, 66, 100, 104, 110, 40, 201, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void upgrade(ListColumn[] listColumns)
		{
			if (listColumns != null)
			{
				// Defaults are applied before the copy so that addNewListColumn stores the
				// adjusted visibility.
				this.applyUpgradeDefaultValues(listColumns);
				ListColumn[] array = listColumns;
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					ListColumn listColumn = array[i];
					this.addNewListColumn(listColumn);
				}
			}
			// The base upgrade runs even when listColumns is null.
			base.upgrade();
		}
		
		[LineNumberTable(new byte[] { 159, 109, 162, 105, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void setItemIndex(ProvisionedListItem item, int index)
		{
			base.setItemIndex(item, index);
			// A changed position changes the order getColumns returns, so the cached array is
			// dropped.
			this._columns = null;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 106, 130, 103, 103, 135, 104, 99, 110, 138,
			106, 172, 234, 56, 233, 76, 124, 124, 118, 106,
			138, 106, 105, 168, 106, 227, 53, 45, 237, 81
		}), MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/visiblecolumns/ProvisionedVisibleColumn;>;")]
		private List getProvisionedVisibleColumns()
		{
			ArrayList columns = new ArrayList();
			ArrayList customColumns = new ArrayList();
			ArrayList builtinColumns = new ArrayList();
			IProvisionedListIterator iterator = base.getIterator();
			while (iterator.moveNext())
			{
				ProvisionedVisibleColumn provisionedVisibleColumn = (ProvisionedVisibleColumn)(object)iterator.getCurrent();
				columns.add(provisionedVisibleColumn);
				if (provisionedVisibleColumn.isCustom())
				{
					customColumns.add(provisionedVisibleColumn);
				}
				else
				{
					builtinColumns.add(provisionedVisibleColumn);
				}
			}
			java.util.Iterator customIterator = customColumns.iterator();
			while (customIterator.hasNext())
			{
				ProvisionedVisibleColumn customColumn = (ProvisionedVisibleColumn)customIterator.next();
				java.util.Iterator builtinIterator = builtinColumns.iterator();
				while (builtinIterator.hasNext())
				{
					ProvisionedVisibleColumn builtinColumn = (ProvisionedVisibleColumn)builtinIterator.next();
					// Only the first built-in column with a matching name is used for each custom
					// column.
					if (java.lang.String.instancehelper_equalsIgnoreCase(customColumn.getDisplayName(), builtinColumn.getDisplayName()))
					{
						if (customColumn.isReadOnly())
						{
							builtinColumn.setReadOnly();
						}
						else
						{
							// A visibility the user already overrode is left alone; otherwise the
							// built-in column is forced visible and marked as overridden.
							if ((object)builtinColumn.getOverrideVisible() == null)
							{
								builtinColumn.setVisible(true);
								builtinColumn.setOverrideVisible();
							}
						}
						columns.remove(customColumn);
						break;
					}
				}
			}
			return columns;
		}
		
		[LineNumberTable(new byte[] { 159, 115, 162, 113, 127, 6, 105, 162, 105, 130, 127, 6, 232, 54, 236, 76 }), MethodImpl(MethodImplOptions.NoInlining)]
		private void applyUpgradeDefaultValues(ListColumn[] listColumns)
		{
			ListColumn[] array = listColumns;
			int count = array.Length;
			for (int i = 0; i < count; i++)
			{
				ListColumn listColumn = array[i];
				if (java.lang.String.instancehelper_equals("Type", listColumn.getName()) || java.lang.String.instancehelper_equals("Name", listColumn.getName()))
				{
					if (listColumn.getVisible())
					{
						continue;
					}
					return;
				}
				else if (listColumn.getVisible())
				{
					return;
				}
				if (java.lang.String.instancehelper_equals("Modified", listColumn.getName()) || java.lang.String.instancehelper_equals("ModifiedBy", listColumn.getName()))
				{
					listColumn.setVisible(true);
				}
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 109, 110, 109, 109, 109, 109, 109,
			109, 109, 109, 109, 110, 109, 110, 104, 99, 109,
			116, 111, 227, 60, 233, 72, 104, 116, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNewListColumn(ListColumn listColumn)
		{
			// Creates a new item through the base list, which calls CreateNewItem, then copies the
			// column's properties onto it.
			ProvisionedVisibleColumn provisionedVisibleColumn = (ProvisionedVisibleColumn)(object)base.AddNewItem();
			provisionedVisibleColumn.setServerNames(listColumn.getServerNames(false));
			provisionedVisibleColumn.setStyle(listColumn.getStyle());
			provisionedVisibleColumn.setVisible(listColumn.getVisible());
			provisionedVisibleColumn.setWidth(listColumn.getWidth());
			provisionedVisibleColumn.setCustom(listColumn.isCustom());
			provisionedVisibleColumn.setDescription(listColumn.getDescription());
			provisionedVisibleColumn.setDisplayName(listColumn.getDisplayName());
			provisionedVisibleColumn.setResizable(listColumn.getResizable());
			provisionedVisibleColumn.setColumnName(listColumn.getName());
			provisionedVisibleColumn.setServerType(listColumn.getServerType());
			provisionedVisibleColumn.setDialogHidden(listColumn.isDialogHidden(null));
			provisionedVisibleColumn.setVersion(listColumn.getVersion());
			// With an insert-before name, the new item takes the index of the first item with that
			// column name; with no match it stays where AddNewItem put it.
			if (JTextUtil.notEmpty(listColumn.getInsertBeforeColumn()))
			{
				IProvisionedListIterator iterator = base.getIterator();
				while (iterator.moveNext())
				{
					ProvisionedVisibleColumn provisionedVisibleColumn2 = (ProvisionedVisibleColumn)(object)iterator.getCurrent();
					if (java.lang.String.instancehelper_equals(provisionedVisibleColumn2.getColumnName(), listColumn.getInsertBeforeColumn()))
					{
						this.setItemIndex(provisionedVisibleColumn, base.getItemIndex(provisionedVisibleColumn2));
						break;
					}
				}
			}
			// Links the caller's ListColumn to its item and caches it, so getColumns returns this
			// same object.
			listColumn.setProvisionedColumn(provisionedVisibleColumn);
			this._cachedColumns.put(listColumn.getName(), listColumn);
			this._columns = null;
		}
		
		[LineNumberTable((ushort)68)]
		public virtual bool showIcons()
		{
			return this._showIcons;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 108, 104, 114, 121, 110, 121, 101,
			105, 150, 234, 57, 236, 74, 189
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ListColumn[] getColumns()
		{
			if (this._columns == null)
			{
				java.util.List provisionedVisibleColumns = this.getProvisionedVisibleColumns();
				java.util.ArrayList arrayList = new java.util.ArrayList(provisionedVisibleColumns.size());
				java.util.Iterator enumerator = provisionedVisibleColumns.iterator();
				while (enumerator.hasNext())
				{
					ProvisionedVisibleColumn provisionedVisibleColumn = (ProvisionedVisibleColumn)enumerator.next();
					if (ContentSiteConnection.getFactory(provisionedVisibleColumn.getServerType()) != null)
					{
						ListColumn listColumn = (ListColumn)this._cachedColumns.get(provisionedVisibleColumn.getColumnName());
						if (listColumn == null)
						{
							listColumn = new ListColumn(provisionedVisibleColumn);
							this._cachedColumns.put(listColumn.getName(), listColumn);
						}
						arrayList.add(listColumn);
					}
				}
				this._columns = (ListColumn[])(object)(object[])arrayList.toArray(new ListColumn[arrayList.size()]);
			}
			return this._columns;
		}
		
		[LineNumberTable(new byte[] { 159, 119, 130, 100, 106 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeListColumn(ProvisionedVisibleColumn provColum)
		{
			// A null column is ignored.
			if ((object)provColum != null)
			{
				base.removeItem(provColum);
			}
		}
		
		[LineNumberTable(new byte[] { 159, 111, 161, 67, 105, 120, 105, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeItem(ProvisionedListItem item, bool force)
		{
			// Drops the cached ListColumn by column name, then clears the built array so a rebuild
			// no longer includes the item.
			if (item is ProvisionedVisibleColumn)
			{
				this._cachedColumns.remove(((ProvisionedVisibleColumn)(object)item).getColumnName());
			}
			base.removeItem(item, force);
			this._columns = null;
		}
		
		[LineNumberTable((ushort)141), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProvisionedListItem CreateNewItem(ISettingsProvider settings, String path)
		{
			return new ProvisionedVisibleColumn(settings, path);
		}
		
		internal static CallerID getCallerId()
		{
			if ((object)_callerId == null)
			{
				_callerId = new CallerIdImpl();
			}
			return _callerId;
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
