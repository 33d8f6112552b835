using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// A sidebar tab made of several views chosen on its toolbar (the people tab and the like).
	/// It can also show one view full screen for a full-screen source; a source opened while one
	/// is shown is a temporary one, closed again with the close action.
	/// </summary>
	public abstract class ViewsTab : com.daltedor.sharepoint.sidebar.tabs.SidebarTab, IViewsTab
	{
		protected internal readonly SideBarViewPart _sidebar;

		protected internal readonly object _servicesKey;

		/// <summary>The toolbar with the tab's views; the subclass creates it.</summary>
		protected internal BaseToolBar _toolBar;

		/// <summary>Parent of the views; the full-screen view is put there too.</summary>
		protected internal Composite _viewsParent;

		/// <summary>The filter actions of the shown view, above the views.</summary>
		protected internal com.daltedor.sharepoint.sidebar.externaltabs.actions.ActionsManager _actionsManager;

		private IFullScreenSource _fsSource;

		private IView _fsView;

		private IView _viewBeforeFullScreen;

		private IHistoryItem _historyParent;

		private IContributionItem _closeAction;

		protected ViewsTab(SideBarViewPart sidebar, Composite parent, int style, object servicesKey) : base(parent, style)
		{
			_sidebar = sidebar;
			_servicesKey = servicesKey;
		}

		/// <summary>
		/// The tab's area: the filter actions, then the views (one shown at a time). The subclass
		/// puts its toolbar in the container, with _viewsParent and _actionsManager.
		/// </summary>
		protected internal override Composite createContainer(Composite parent, int style)
		{
			Composite container = new Composite(parent, style);
			org.eclipse.swt.layout.GridLayout layout = new org.eclipse.swt.layout.GridLayout(1, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			layout.verticalSpacing = 0;
			container.setLayout(layout);
			container.setBackground(com.daltedor.sharepoint.sidebar.Constants.getTabBackground());
			_actionsManager = new com.daltedor.sharepoint.sidebar.externaltabs.actions.ActionsManager(container);
			_viewsParent = new Composite(container, SWT.NONE);
			_viewsParent.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
			_viewsParent.setLayout(new StackLayout());
			return container;
		}

		private ITabHostAdapter getTabHost()
		{
			return (ITabHostAdapter)IServiceRegistry.instance.getService(_servicesKey, ikvm.@internal.ClassLiteral<ITabHostAdapter>.Value);
		}

		#region IViewsTab

		public virtual void selectTab()
		{
			ITabHostAdapter host = getTabHost();
			if (host != null)
			{
				host.selectTab(this, false);
			}
		}

		public virtual string getSelectedViewKey()
		{
			IView view = _toolBar == null ? null : _toolBar.getSelectedView();
			return view == null ? null : view.getId();
		}

		public virtual IView getView(int index)
		{
			return _toolBar == null ? null : _toolBar.getView(index);
		}

		public virtual IView getViewById(string id)
		{
			return _toolBar == null ? null : _toolBar.getViewById(id);
		}

		public virtual void setSelectedView(IView view)
		{
			if (_fsSource != null)
			{
				closeFullScreen();
			}
			if (_toolBar != null)
			{
				_toolBar.setSelectedView(view);
			}
		}

		public virtual string getViewStateKey()
		{
			return JTextUtil.toLower(getTabId());
		}

		public virtual bool isViewDisplayed(IView view)
		{
			if (_fsView != null)
			{
				return view == _fsView;
			}
			return _toolBar != null && view == _toolBar.getSelectedView();
		}

		public virtual IHistoryItem getHistroyParent()
		{
			return _historyParent;
		}

		public virtual void setHistoryParent(IHistoryItem parent)
		{
			_historyParent = parent;
		}

		/// <summary>The view's name is part of the tab's breadcrumbs, so the tab header is redrawn.</summary>
		public virtual void updateBreadcrumbs(IView view)
		{
			ITabHostAdapter host = getTabHost();
			if (host != null && isViewDisplayed(view))
			{
				host.repaintTab(this);
			}
		}

		public virtual Image getFilterAsYouTypeImage()
		{
			return FabricImages.Filter.getImage();
		}

		#endregion

		#region full screen

		/// <summary>Whether a full-screen source is shown (a source opened now is a temporary one).</summary>
		public virtual bool isTemporarySource()
		{
			return _fsSource != null;
		}

		public virtual IFullScreenSource getFsSource()
		{
			return _fsSource;
		}

		/// <summary>
		/// Shows the view of the source in place of the tab's views. A source with full-screen
		/// information runs it instead. The two flags tell whether the action that led here (and
		/// the one that caused it) stay in the history.
		/// </summary>
		public virtual void showFullScreen(IFullScreenSource source, bool deleteAssociatedAction, bool deleteCauseAction)
		{
			IFullScreenSource previous = _fsSource;
			IView previousView = _fsView;
			IView shown = null;
			if (source is ViewFullScreenSource)
			{
				shown = ((ViewFullScreenSource)source).createView(_toolBar, _viewsParent, true);
			}
			else if (source != null && source.getFullScreenInfo() != null)
			{
				source.getFullScreenInfo().execute(_viewsParent, _historyParent);
			}
			if (shown == null)
			{
				return;
			}
			if (previous == null)
			{
				_viewBeforeFullScreen = _toolBar == null ? null : _toolBar.getSelectedView();
				if (_viewBeforeFullScreen != null)
				{
					_viewBeforeFullScreen.onDeactivate(false);
				}
			}
			else if (previousView != null)
			{
				previous.dispose();
			}
			_fsSource = source;
			_fsView = shown;
			((StackLayout)_viewsParent.getLayout()).topControl = shown.getControl();
			_viewsParent.layout(true, true);
			shown.onActivate();
		}

		/// <summary>Leaves full screen and shows the view that was shown before.</summary>
		public virtual void closeFullScreen()
		{
			if (_fsSource == null)
			{
				return;
			}
			IFullScreenSource source = _fsSource;
			_fsSource = null;
			_fsView = null;
			source.dispose();
			IView view = _viewBeforeFullScreen ?? getView(0);
			_viewBeforeFullScreen = null;
			if (view != null && view.getControl() != null && !view.getControl().isDisposed())
			{
				((StackLayout)_viewsParent.getLayout()).topControl = view.getControl();
				_viewsParent.layout(true, true);
				view.onActivate();
			}
		}

		/// <summary>The action that closes the full-screen source.</summary>
		public virtual IContributionItem getCloseAction()
		{
			if (_closeAction == null)
			{
				_closeAction = new ActionContributionItem(new CloseFullScreenAction(this));
			}
			return _closeAction;
		}

		private sealed class CloseFullScreenAction : Action
		{
			private readonly ViewsTab _tab;

			internal CloseFullScreenAction(ViewsTab tab) : base(null, FabricImages.ChromeClose.getDescriptor())
			{
				_tab = tab;
			}

			public override void run()
			{
				_tab.closeFullScreen();
			}
		}

		#endregion
	}
}
