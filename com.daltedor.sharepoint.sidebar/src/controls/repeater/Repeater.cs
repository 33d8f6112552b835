namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using Disposable = com.daltedor.common.Disposable;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Predicate = com.daltedor.common.collections.Predicate;
	using TightContainer = com.daltedor.common.controls.TightContainer;
	using IEventListener = com.daltedor.sharepoint.sidebar.events.IEventListener;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using SWT = org.eclipse.swt.SWT;
	using ControlEditor = org.eclipse.swt.custom.ControlEditor;
	using KeyEvent = org.eclipse.swt.events.KeyEvent;
	using KeyListener = org.eclipse.swt.events.KeyListener;
	using Color = org.eclipse.swt.graphics.Color;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;

	/// <summary>
	/// A list of items each shown by a composite made from a template. The items come from a
	/// model; filters pick which are shown and a comparator orders them. Every refresh rebuilds
	/// the rows, keeps the selected item selected when asked to, and tells the listeners.
	/// </summary>
	public abstract class Repeater : java.lang.Object, Disposable, RepeaterModelChangedListener
	{
		private static readonly Logger Log = Logger.getLogger(typeof(Repeater).FullName);

		/// <summary>How the rows are hosted: each kind picks the host control and its scrolling.</summary>
		public sealed class RepeaterControlType : java.lang.Enum
		{
			public static readonly RepeaterControlType List = new RepeaterControlType("List", 0);
			public static readonly RepeaterControlType Dropdown = new RepeaterControlType("Dropdown", 1);
			public static readonly RepeaterControlType Thumbnail = new RepeaterControlType("Thumbnail", 2);
			public static readonly RepeaterControlType FILL = new RepeaterControlType("FILL", 3);
			public static readonly RepeaterControlType forScroll = new RepeaterControlType("forScroll", 4);
			public static readonly RepeaterControlType SearchResultsRepeater = new RepeaterControlType("SearchResultsRepeater", 5);
			public static readonly RepeaterControlType doz = new RepeaterControlType("doz", 6);

			private static readonly RepeaterControlType[] allValues = { List, Dropdown, Thumbnail, FILL, forScroll, SearchResultsRepeater, doz };

			private RepeaterControlType(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static RepeaterControlType[] values()
			{
				return (RepeaterControlType[])allValues.Clone();
			}

			public static RepeaterControlType valueOf(string name)
			{
				return (RepeaterControlType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RepeaterControlType>.Value, name);
			}
		}

		/// <summary>Marks item controls that draw themselves and need no row background.</summary>
		public interface IRepeaterDrawHints
		{
		}

		protected internal readonly RepeaterControlType controlType;
		private readonly RepeaterItemTemplate _itemTemplate;
		private readonly RepeaterControl _control;
		private readonly java.util.List _filters = new java.util.ArrayList();
		private readonly java.util.List _paintListeners = new java.util.ArrayList();
		private readonly java.util.List _listeners = new java.util.ArrayList();
		private readonly java.util.List _shownItems = new java.util.ArrayList();
		private readonly java.util.List _templates = new java.util.ArrayList();
		private readonly java.util.List _hosts = new java.util.ArrayList();
		private RepeaterModel _model;
		private java.util.Comparator _comparator;
		private bool _maintainSelection;
		private bool _disposed;

		protected internal Repeater(Composite parent, RepeaterItemTemplate itemTemplate, RepeaterControlType controlType)
		{
			this.controlType = controlType;
			_itemTemplate = itemTemplate;
			bool scroll = controlType != RepeaterControlType.FILL;
			int style = SWT.SINGLE | SWT.FULL_SELECTION | (scroll ? SWT.V_SCROLL : 0);
			if (controlType == RepeaterControlType.Dropdown || controlType == RepeaterControlType.Thumbnail)
			{
				_control = new RepeaterTable(parent, scroll, style);
			}
			else
			{
				_control = new RepeaterGrid(parent, scroll, style);
			}
			_control.addKeyListener(new KeyHandler(this));
			_control.addListener(SWT.Dispose, new DisposeHandler(this));
		}

		protected internal virtual void onControlCreated(Control control, RepeaterItem item)
		{
		}

		protected internal virtual void onControlCreationFailed(System.Exception e)
		{
			Log.log(Level.SEVERE, "Creating a repeater row failed", e);
		}

		/// <summary>Builds the composite showing item inside container.</summary>
		protected internal virtual Composite createControlFromTemplate(TightContainer container, RepeaterItem item)
		{
			return _itemTemplate == null ? null : _itemTemplate.createControl(container, item);
		}

		protected internal virtual bool supportItemHover()
		{
			return false;
		}

		protected internal virtual int getControlHeight(Control control)
		{
			return control.computeSize(System.Math.Max(_control.getClientArea().width, 1), SWT.DEFAULT).y;
		}

		protected internal virtual void onKeyPressed(KeyEvent e)
		{
		}

		protected internal virtual void onKeyReleased(KeyEvent e)
		{
		}

		protected internal virtual void onRefresh()
		{
		}

		protected internal virtual void beforeSort()
		{
		}

		protected internal virtual java.util.Comparator getComparator()
		{
			return _comparator;
		}

		public virtual Composite getControl()
		{
			return _control.getControl();
		}

		public virtual bool isTableDisposed()
		{
			return _control.isDisposed();
		}

		public virtual void setLayoutData(object layoutData)
		{
			_control.setLayoutData(layoutData);
		}

		public virtual void setBackground(Color color)
		{
			getControl().setBackground(color);
		}

		public virtual void setRedraw(bool redraw)
		{
			_control.setRedraw(redraw);
		}

		public virtual void setModel(RepeaterModel model)
		{
			if (_model != null)
			{
				_model.removeModelChangedListener(this);
			}
			_model = model;
			if (_model != null)
			{
				_model.addModelChangedListener(this);
			}
			refresh();
		}

		public virtual RepeaterModel getModel()
		{
			return _model;
		}

		public virtual void addFilter(RepeaterFilter filter)
		{
			_filters.add(filter);
		}

		public virtual void removeFilter(RepeaterFilter filter)
		{
			_filters.remove(filter);
		}

		public virtual void setComparator(java.util.Comparator comparator)
		{
			_comparator = comparator;
		}

		public virtual void maintainSelectionOnRefresh(bool maintain)
		{
			_maintainSelection = maintain;
		}

		public virtual void addItemPaintListener(RepeaterPaintListener listener)
		{
			_paintListeners.add(listener);
		}

		public virtual void addListener(IEventListener listener)
		{
			_listeners.add(listener);
		}

		public virtual void removeListener(IEventListener listener)
		{
			_listeners.remove(listener);
		}

		/// <summary>True when at least one item passes the filters.</summary>
		public virtual bool matchesExist()
		{
			return _shownItems.size() > 0;
		}

		public virtual RepeaterItem getFirstItemWhere(Predicate predicate)
		{
			java.util.Iterator it = _shownItems.iterator();
			while (it.hasNext())
			{
				object item = it.next();
				if (predicate.evaluate(item))
				{
					return (RepeaterItem)item;
				}
			}
			return null;
		}

		public virtual Control[] getTemplateControls()
		{
			java.util.List controls = new java.util.ArrayList();
			java.util.Iterator it = _templates.iterator();
			while (it.hasNext())
			{
				Control c = (Control)it.next();
				if (c != null && !c.isDisposed())
				{
					controls.add(c);
				}
			}
			return (Control[])controls.toArray(new Control[0]);
		}

		public virtual int getSelectedIndex()
		{
			return _control.isDisposed() ? -1 : _control.getSelectionIndex();
		}

		public virtual RepeaterItem getSelectedItem()
		{
			int index = getSelectedIndex();
			return index < 0 || index >= _shownItems.size() ? null : (RepeaterItem)_shownItems.get(index);
		}

		public virtual void setSelectedItem(RepeaterItem item)
		{
			int index = item == null ? -1 : _shownItems.indexOf(item);
			if (index >= 0)
			{
				_control.setSelection(index);
			}
		}

		/// <summary>Selects the row at index among the rows shown.</summary>
		public virtual void setSelectedItem(int index)
		{
			if (index >= 0 && index < _shownItems.size())
			{
				_control.setSelection(index);
			}
		}

		public virtual int getTopIndex()
		{
			return _control.getTopIndex();
		}

		public virtual void setTopIndex(int index)
		{
			_control.setTopIndex(index);
		}

		/// <summary>Rebuilds the row at index from its item.</summary>
		public virtual void clearItem(int index)
		{
			if (index < 0 || index >= _shownItems.size() || _control.isDisposed())
			{
				return;
			}
			Control oldHost = (Control)_hosts.get(index);
			if (!oldHost.isDisposed())
			{
				oldHost.dispose();
			}
			TightContainer host = new TightContainer(_control.getControl(), SWT.NONE);
			_hosts.set(index, host);
			_templates.set(index, createRow(host, _control.getRepeaterItem(index), (RepeaterItem)_shownItems.get(index)));
		}

		public virtual void clearItems()
		{
			refresh();
		}

		/// <summary>Throws away every row control and builds them again.</summary>
		public virtual void recreate()
		{
			disposeRows();
			refresh();
		}

		/// <summary>Filters and sorts the model's items and rebuilds the rows.</summary>
		public virtual void refresh()
		{
			if (_disposed || _control.isDisposed())
			{
				return;
			}
			RepeaterItem selected = _maintainSelection ? getSelectedItem() : null;
			java.util.List items = new java.util.ArrayList();
			if (_model != null && _model.getItems() != null)
			{
				items.addAll(_model.getItems());
			}
			foreach (RepeaterFilter filter in (RepeaterFilter[])_filters.toArray(new RepeaterFilter[0]))
			{
				filter.start();
				java.util.Iterator it = items.iterator();
				while (it.hasNext())
				{
					if (!filter.select((RepeaterItem)it.next()))
					{
						it.remove();
					}
				}
				filter.end();
			}
			beforeSort();
			java.util.Comparator comparator = getComparator();
			if (comparator != null)
			{
				java.util.Collections.sort(items, comparator);
			}
			_control.setRedraw(false);
			try
			{
				disposeRows();
				_shownItems.addAll(items);
				for (int i = 0; i < items.size(); i++)
				{
					TightContainer host = new TightContainer(_control.getControl(), SWT.NONE);
					_hosts.add(host);
					_templates.add(createRow(host, _control.createNewItem(i), (RepeaterItem)items.get(i)));
				}
				if (selected != null)
				{
					setSelectedItem(selected);
				}
			}
			finally
			{
				_control.setRedraw(true);
			}
			onRefresh();
			RepeaterEvent e = new RepeaterEvent(RepeaterEventType.Refresh);
			foreach (IEventListener l in (IEventListener[])_listeners.toArray(new IEventListener[0]))
			{
				l.handleEvent(e);
			}
		}

		private Control createRow(TightContainer container, RepeaterControlItem row, RepeaterItem item)
		{
			try
			{
				Composite content = createControlFromTemplate(container, item);
				if (content == null)
				{
					return null;
				}
				content.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
				ControlEditor editor = _control.createEditor(container, row);
				editor.grabHorizontal = true;
				editor.grabVertical = true;
				_control.setItemHeight(row, getControlHeight(container));
				if (_paintListeners.size() > 0)
				{
					content.addListener(SWT.Paint, new ItemPaintHandler(this, item, content));
				}
				onControlCreated(content, item);
				return content;
			}
			catch (System.Exception ex)
			{
				onControlCreationFailed(ex);
				return null;
			}
		}

		private void disposeRows()
		{
			java.util.Iterator it = _hosts.iterator();
			while (it.hasNext())
			{
				Control host = (Control)it.next();
				if (!host.isDisposed())
				{
					host.dispose();
				}
			}
			_hosts.clear();
			_templates.clear();
			_shownItems.clear();
			if (!_control.isDisposed())
			{
				_control.setItemCount(0);
			}
		}

		public virtual void itemAdded(RepeaterItem item)
		{
			refreshLater();
		}

		public virtual void itemModified(RepeaterItem oldItem, RepeaterItem newItem)
		{
			refreshLater();
		}

		public virtual void itemRemoved(RepeaterItem item, int index)
		{
			refreshLater();
		}

		public virtual void modelChanged(RepeaterModel model)
		{
			refreshLater();
		}

		private void refreshLater()
		{
			JUIUtil.asyncExec(new RefreshRunnable(this));
		}

		public virtual void dispose()
		{
			if (_disposed)
			{
				return;
			}
			_disposed = true;
			if (_model != null)
			{
				_model.removeModelChangedListener(this);
			}
			if (!_control.isDisposed())
			{
				_control.dispose();
			}
		}

		public virtual bool isDisposed()
		{
			return _disposed || _control.isDisposed();
		}

		internal class RefreshRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly Repeater _repeater;

			internal RefreshRunnable(Repeater repeater)
			{
				_repeater = repeater;
			}

			public virtual void run()
			{
				_repeater.refresh();
			}
		}

		internal class ItemPaintHandler : java.lang.Object, Listener
		{
			private readonly Repeater _repeater;
			private readonly RepeaterItem _item;
			private readonly Composite _content;

			internal ItemPaintHandler(Repeater repeater, RepeaterItem item, Composite content)
			{
				_repeater = repeater;
				_item = item;
				_content = content;
			}

			public virtual void handleEvent(Event e)
			{
				foreach (RepeaterPaintListener l in (RepeaterPaintListener[])_repeater._paintListeners.toArray(new RepeaterPaintListener[0]))
				{
					l.onItemPaint(_item, _content);
				}
			}
		}

		internal class KeyHandler : java.lang.Object, KeyListener
		{
			private readonly Repeater _repeater;

			internal KeyHandler(Repeater repeater)
			{
				_repeater = repeater;
			}

			public virtual void keyPressed(KeyEvent e)
			{
				_repeater.onKeyPressed(e);
			}

			public virtual void keyReleased(KeyEvent e)
			{
				_repeater.onKeyReleased(e);
			}
		}

		internal class DisposeHandler : java.lang.Object, Listener
		{
			private readonly Repeater _repeater;

			internal DisposeHandler(Repeater repeater)
			{
				_repeater = repeater;
			}

			public virtual void handleEvent(Event e)
			{
				_repeater.dispose();
			}
		}
	}
}
