namespace com.daltedor.sharepoint.sidebar.controls
{
	using DropMenuSingleButtonActionBase = com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using TableVisibleColumn = com.daltedor.sharepoint.view.TableVisibleColumn;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using IMenuListener = org.eclipse.jface.action.IMenuListener;
	using IMenuManager = org.eclipse.jface.action.IMenuManager;
	using MenuManager = org.eclipse.jface.action.MenuManager;
	using ISelectionChangedListener = org.eclipse.jface.viewers.ISelectionChangedListener;
	using SelectionChangedEvent = org.eclipse.jface.viewers.SelectionChangedEvent;
	using KeyAdapter = org.eclipse.swt.events.KeyAdapter;
	using KeyEvent = org.eclipse.swt.events.KeyEvent;
	using SWT = org.eclipse.swt.SWT;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using DisposeEvent = org.eclipse.swt.events.DisposeEvent;
	using DisposeListener = org.eclipse.swt.events.DisposeListener;

	/// <summary>
	/// Base of the controls that show SharePoint content (the documents table, the folder tree):
	/// builds the control and its viewer, and tells the explorer listeners and selection
	/// listeners what happens in it.
	/// </summary>
	public abstract class SharepointExplorer : Composite
	{
		/// <summary>Item data key of the rating editor drawn in a row.</summary>
		public const string ratingEditor = "ratingEditor";

		private readonly java.util.List _listeners = new java.util.ArrayList();
		private readonly java.util.List _selectionListeners = new java.util.ArrayList();

		protected SharepointExplorer(Composite parent) : base(parent, SWT.NONE)
		{
			addDisposeListener(new ExplorerDisposeListener(this));
		}

		public abstract ViewItem[] getSelectedItems();

		public abstract BaseViewItem[] getSelectedBaseItems();

		public abstract java.util.Set getSelectedItemsAsSet();

		public abstract java.util.Set getSelectedBaseItemsAsSet();

		protected internal abstract Control getControl();

		protected internal abstract void createControlAndViewer(Composite parent);

		protected internal abstract void onRecreateControl();

		protected internal abstract DropMenuSingleButtonActionBase.IActionsProvider getViewsActionsProvider();

		public abstract void clearItems();

		public abstract bool hasItems();

		public abstract void refresh();

		/// <summary>
		/// Builds the control and viewer inside parent; the control's selection, keys and context
		/// menu are told to the explorer listeners.
		/// </summary>
		protected internal virtual void createControl(Composite parent)
		{
			createControlAndViewer(parent);
			Control control = getControl();
			ExplorerEventsListener events = new ExplorerEventsListener(this);
			control.addListener(SWT.Selection, events);
			control.addKeyListener(events);
			MenuManager menuManager = new MenuManager();
			menuManager.setRemoveAllWhenShown(true);
			menuManager.addMenuListener(events);
			control.setMenu(menuManager.createContextMenu(control));
		}

		/// <summary>Called once when the explorer is disposed.</summary>
		protected internal virtual void onDispose()
		{
			_listeners.clear();
			_selectionListeners.clear();
		}

		public override bool setFocus()
		{
			Control c = getControl();
			return c != null && !c.isDisposed() ? c.setFocus() : base.setFocus();
		}

		public virtual void addListener(SharepointExplorerListener listener)
		{
			if (!_listeners.contains(listener))
			{
				_listeners.add(listener);
			}
		}

		public virtual void removeListener(SharepointExplorerListener listener)
		{
			_listeners.remove(listener);
		}

		public virtual void addSelectionChangedListener(ISelectionChangedListener listener)
		{
			if (!_selectionListeners.contains(listener))
			{
				_selectionListeners.add(listener);
			}
		}

		public virtual void removeSelectionChangedListener(ISelectionChangedListener listener)
		{
			_selectionListeners.remove(listener);
		}

		private SharepointExplorerListener[] listeners()
		{
			return (SharepointExplorerListener[])_listeners.toArray(new SharepointExplorerListener[0]);
		}

		protected internal virtual void fireSelectionEvent(SelectionChangedEvent e)
		{
			foreach (ISelectionChangedListener l in (ISelectionChangedListener[])_selectionListeners.toArray(new ISelectionChangedListener[0]))
			{
				l.selectionChanged(e);
			}
		}

		protected internal virtual void fireItemSelected(java.util.Set selectedItems)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.itemSelected(selectedItems);
			}
		}

		protected internal virtual void fireItemPopulated(object parent, object[] children)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.itemPopulated(parent, children);
			}
		}

		protected internal virtual void fireColumnSelected(TableVisibleColumn column)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.columnSelected(column);
			}
		}

		protected internal virtual void fireItemOpenRequested(BaseViewItem item)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.itemOpenRequested(item);
			}
		}

		protected internal virtual void fireKeyPressed(BaseViewItem[] items, KeyEvent e)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.keyPressed(items, e);
			}
		}

		protected internal virtual void fireKeyReleased(BaseViewItem[] items, KeyEvent e)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.keyReleased(items, e);
			}
		}

		protected internal virtual void fireMenuAboutToShow(IMenuManager manager, ViewItem[] items)
		{
			foreach (SharepointExplorerListener l in listeners())
			{
				l.menuAboutToShow(manager, items);
			}
		}

		internal class ExplorerEventsListener : KeyAdapter, Listener, IMenuListener
		{
			private readonly SharepointExplorer _explorer;

			internal ExplorerEventsListener(SharepointExplorer explorer)
			{
				_explorer = explorer;
			}

			public virtual void handleEvent(Event e)
			{
				_explorer.fireItemSelected(_explorer.getSelectedBaseItemsAsSet());
			}

			public override void keyPressed(KeyEvent e)
			{
				_explorer.fireKeyPressed(_explorer.getSelectedBaseItems(), e);
			}

			public override void keyReleased(KeyEvent e)
			{
				_explorer.fireKeyReleased(_explorer.getSelectedBaseItems(), e);
			}

			public virtual void menuAboutToShow(IMenuManager manager)
			{
				_explorer.fireMenuAboutToShow(manager, _explorer.getSelectedItems());
			}
		}

		internal class ExplorerDisposeListener : java.lang.Object, DisposeListener
		{
			private readonly SharepointExplorer _explorer;

			internal ExplorerDisposeListener(SharepointExplorer explorer)
			{
				_explorer = explorer;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				_explorer.onDispose();
			}
		}
	}
}
