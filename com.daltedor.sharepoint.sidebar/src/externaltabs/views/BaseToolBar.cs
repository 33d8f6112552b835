using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.externaltabs.actions;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// The view switcher of a views tab: one tool item per selectable view above the views, which
	/// share viewsParent (one shown at a time). Subclasses register their views. It fires
	/// ToolBarEvents when a view is activated or deactivated and when the views' updates change.
	/// </summary>
	public abstract class BaseToolBar : com.daltedor.sharepoint.sidebar.events.EventDispatcher
	{
		private readonly IViewsTab _viewsTabHost;

		protected internal readonly object _servicesKey;

		protected internal readonly ITabHostAdapter _tabHostAdapter;

		protected internal readonly IViewListener _ivl;

		/// <summary>Listener each view also gets in explorer windows: it keeps the items current.</summary>
		protected internal readonly IViewListener _ivl2;

		protected internal readonly com.daltedor.sharepoint.sidebar.externaltabs.actions.ActionsManager _actionsManager;

		protected internal readonly Composite _viewsParent;

		protected internal readonly Composite _tabFolderComposite;

		/// <summary>The registered views, in toolbar order.</summary>
		protected internal readonly java.util.List _viewsTab;

		private readonly int _style;

		private ToolBar _toolBar;

		private IView _selectedView;

		protected BaseToolBar(IViewsTab tab, object key, Composite parent, int style, IViewListener ivl, com.daltedor.sharepoint.sidebar.externaltabs.actions.ActionsManager actionsManager, Composite viewsParent)
		{
			_viewsTabHost = tab;
			_servicesKey = key;
			_tabHostAdapter = (ITabHostAdapter)IServiceRegistry.instance.getService(key, ikvm.@internal.ClassLiteral<ITabHostAdapter>.Value);
			_ivl = ivl;
			_ivl2 = new UpdatesListener(this);
			_actionsManager = actionsManager;
			_tabFolderComposite = parent;
			_style = style;
			_viewsParent = viewsParent;
			_viewsTab = new java.util.ArrayList();
			if (!(_viewsParent.getLayout() is StackLayout))
			{
				_viewsParent.setLayout(new StackLayout());
			}
			if (showViewsToolbar())
			{
				createToolBar();
			}
			registerAllViews(ivl, viewsParent);
		}

		/// <summary>Creates and registers the tab's views.</summary>
		protected internal abstract void registerAllViews(IViewListener ivl, Composite viewsParent);

		public virtual bool showViewsToolbar()
		{
			return true;
		}

		protected internal virtual int getViewImageWidth()
		{
			return JUIUtil.scale(64);
		}

		public virtual IViewsTab getViewsTab()
		{
			return _viewsTabHost;
		}

		/// <summary>The key the selected view's state is saved under.</summary>
		public virtual string getViewStateKey()
		{
			return _viewsTabHost.getViewStateKey();
		}

		#region toolbar

		public virtual void createToolBar()
		{
			if (_toolBar != null && !_toolBar.isDisposed())
			{
				return;
			}
			_toolBar = new ToolBar(_tabFolderComposite, 8388608 | _style);
			GridData data = new GridData(SWT.FILL, SWT.BEGINNING, true, false);
			_toolBar.setLayoutData(data);
			_toolBar.moveAbove(null);
			repaint(false);
		}

		public virtual void disposeToolbar(bool layout)
		{
			if (_toolBar != null && !_toolBar.isDisposed())
			{
				_toolBar.dispose();
			}
			_toolBar = null;
			if (layout && !_tabFolderComposite.isDisposed())
			{
				_tabFolderComposite.layout(true, true);
			}
		}

		/// <summary>Rebuilds the items from the views: selection, images and updates marks.</summary>
		public virtual void repaint(bool layout)
		{
			if (_toolBar == null || _toolBar.isDisposed())
			{
				return;
			}
			foreach (ToolItem old in _toolBar.getItems())
			{
				old.dispose();
			}
			int visibleViewsCount = getVisibleViewsCount();
			foreach (IView view in getViews())
			{
				if (!view.isSelectable())
				{
					continue;
				}
				ToolItem item = new ToolItem(_toolBar, SWT.RADIO);
				item.setData(view);
				bool selected = view == _selectedView;
				item.setSelection(selected);
				item.setImage(selected ? view.getActiveImage() : view.getInactiveImage());
				item.setText(JTextUtil.nullToEmpty(view.getImageText()));
				item.setToolTipText(view.hasUpdates() ? JTextUtil.valOrDefault(view.getUpdatesTooltip(), view.getName()) : view.getName());
				item.addSelectionListener(new ItemSelectionListener(this));
			}
			if (shouldShowArrow(visibleViewsCount))
			{
				_toolBar.setToolTipText(_selectedView == null ? null : _selectedView.getName());
			}
			if (_selectedView != null)
			{
				updateLabelsUI(_selectedView, visibleViewsCount);
			}
			if (layout)
			{
				_tabFolderComposite.layout(true, true);
			}
		}

		/// <summary>Whether the switcher needs its drop down: there is more than one view to choose.</summary>
		protected internal virtual bool shouldShowArrow(int visibleViewsCount)
		{
			return visibleViewsCount > 1;
		}

		protected internal virtual void updateLabelsUI(IView view, int visibleViewsCount)
		{
			if (_toolBar == null || _toolBar.isDisposed())
			{
				return;
			}
			foreach (ToolItem item in _toolBar.getItems())
			{
				if (item.getData() == view)
				{
					item.setImage(view.getActiveImage());
				}
			}
		}

		public virtual void setActions(IContributionItem[] actions)
		{
			if (_actionsManager != null)
			{
				_actionsManager.setActions(actions, false);
			}
		}

		#endregion

		#region views

		protected internal virtual void registerView(IView view, int index)
		{
			view.registerAdapterFactories(_servicesKey);
			if (index < 0 || index > _viewsTab.size())
			{
				_viewsTab.add(view);
			}
			else
			{
				_viewsTab.add(index, view);
			}
			repaint(false);
		}

		protected internal virtual void unregisterView(IView view)
		{
			_viewsTab.remove(view);
			if (view == _selectedView)
			{
				_selectedView = null;
			}
			view.dispose();
			repaint(false);
		}

		public virtual IView[] getViews()
		{
			return (IView[])_viewsTab.toArray(new IView[_viewsTab.size()]);
		}

		protected internal virtual IView getView(int index)
		{
			return index >= 0 && index < _viewsTab.size() ? (IView)_viewsTab.get(index) : null;
		}

		public virtual IView getViewById(string id)
		{
			java.util.Iterator it = _viewsTab.iterator();
			while (it.hasNext())
			{
				IView view = (IView)it.next();
				if (java.lang.String.instancehelper_equals(id, view.getId()))
				{
					return view;
				}
			}
			return null;
		}

		public virtual int getVisibleViewsCount()
		{
			int count = 0;
			foreach (IView view in getViews())
			{
				if (view.isSelectable())
				{
					count++;
				}
			}
			return count;
		}

		public virtual IView getSelectedView()
		{
			return _selectedView;
		}

		public virtual void setSelectedView(IView view)
		{
			setSelectedView(view, true);
		}

		/// <summary>
		/// Deactivates the shown view and brings the given one up; activate tells whether the new
		/// view runs its activation (its query) now.
		/// </summary>
		public virtual void setSelectedView(IView view, bool activate)
		{
			if (view == null || view == _selectedView)
			{
				return;
			}
			IView previous = _selectedView;
			if (previous != null && !previous.isDisposed())
			{
				previous.onDeactivate(false);
				fireEvent(new ToolBarEvent(ToolBarEventType.ViewDeactivated, previous));
			}
			_selectedView = view;
			Control control = view.getControl();
			if (control != null && !control.isDisposed())
			{
				((StackLayout)_viewsParent.getLayout()).topControl = control;
				_viewsParent.layout(true, true);
			}
			if (activate)
			{
				view.onActivate();
			}
			repaint(false);
			fireEvent(new ToolBarEvent(ToolBarEventType.ViewActivated, view));
		}

		public virtual void onSocialServerResolved(bool changed)
		{
			foreach (IView view in getViews())
			{
				view.onSocialServerResolved(changed);
			}
			repaint(true);
		}

		public virtual bool hasUpdates()
		{
			foreach (IView view in getViews())
			{
				if (view.hasUpdates())
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		private sealed class ItemSelectionListener : SelectionAdapter
		{
			private readonly BaseToolBar _owner;

			internal ItemSelectionListener(BaseToolBar owner)
			{
				_owner = owner;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_owner.setSelectedView((IView)e.widget.getData());
			}
		}

		/// <summary>Repaints the items when a view's updates change and tells the tab.</summary>
		private sealed class UpdatesListener : java.lang.Object, IViewListener
		{
			private readonly BaseToolBar _owner;

			internal UpdatesListener(BaseToolBar owner)
			{
				_owner = owner;
			}

			public void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				if (e.getType() == ViewEventType.HasUpdatesChanged)
				{
					_owner.repaint(false);
					_owner.fireEvent(new ToolBarEvent(ToolBarEventType.HasUpdatesChanged, e.getData()));
				}
			}
		}
	}
}
