using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// Base of the sidebar tabs: owns the tab's container, passes social server changes to the
	/// tab on the UI thread and fires tab events to the registered listeners. Disposing the tab
	/// disposes its container and fires TAB_DISPOSED.
	/// </summary>
	public abstract class SidebarTab : DisposableBase, ISidebarTab
	{
		protected internal Composite _container;

		private readonly java.util.ArrayList _listeners = new java.util.ArrayList();

		private readonly Disposable _socialServerRegistration;

		private PersonalControl _personalControl;

		protected SidebarTab(Composite parent, int style)
		{
			_container = createContainer(parent, style);
			_socialServerRegistration = SocialServerTracker.addListener(ListenerInvoker.UISyncInvoke, new SocialServerChangeListener(this));
		}

		protected internal virtual Composite createContainer(Composite parent, int style)
		{
			return new Composite(parent, style);
		}

		public virtual Control getControl()
		{
			return _container;
		}

		public virtual string getTabId()
		{
			return getTabName();
		}

		public virtual bool shouldBeSaved()
		{
			return true;
		}

		public virtual void addListener(ITabListener listener)
		{
			lock (_listeners)
			{
				_listeners.add(listener);
			}
		}

		protected internal virtual void fireEvent(TabEvent e)
		{
			object[] listeners;
			lock (_listeners)
			{
				listeners = _listeners.toArray();
			}
			foreach (ITabListener listener in listeners)
			{
				listener.handleEvent(e);
			}
		}

		/// <summary>
		/// Shows the personal (status) control in the tab's personal control area, when it has one.
		/// </summary>
		public virtual void createPersonalControl()
		{
			Composite parent = getPersonalControlParent();
			if (parent != null)
			{
				_personalControl = new PersonalControl(parent, SWT.NONE, this);
			}
		}

		public virtual void refreshPersonalControl()
		{
			if (JUIUtil.notDisposed(_personalControl))
			{
				_personalControl.refresh();
			}
		}

		protected internal virtual void onSocialServerChangedStart()
		{
		}

		protected internal abstract void onSocialServerChanged(IProperties prms);

		protected internal abstract void onCollageEnable();

		protected internal abstract void onBusinessCardChanged();

		protected internal abstract Composite getPersonalControlParent();

		public abstract string getTabName();

		public abstract void refresh();

		public abstract void onKeyEvent(Event e);

		public abstract IMicroBloggerInfo getMicroBloggerInfo();

		public abstract Image getBreadCrumbsImage();

		public abstract ISidebarTab.ShowIntegratedBizCardPolicy getShowIntegratedBizCardPolicy();

		public abstract void onSelect();

		public abstract void onActivate();

		public abstract bool onDeselect();

		public abstract bool hasUpdates();

		public abstract bool shouldHide();

		public abstract bool selectOnStartup();

		protected internal override void disposeInternal()
		{
			_socialServerRegistration.dispose();
			JUIUtil.safeDispose(_container);
			fireEvent(new TabEvent(TabEventType.TAB_DISPOSED));
			lock (_listeners)
			{
				_listeners.clear();
			}
		}

		internal sealed class SocialServerChangeListener : SocialServerListener.Adapter
		{
			private readonly SidebarTab _tab;

			internal SocialServerChangeListener(SidebarTab tab)
			{
				_tab = tab;
			}

			public override void onSocialServerChangeStart()
			{
				if (!_tab.isDisposed())
				{
					_tab.onSocialServerChangedStart();
				}
			}

			public override void onSocialServerChange(IProperties prms)
			{
				if (!_tab.isDisposed())
				{
					_tab.onSocialServerChanged(prms);
				}
			}
		}
	}
}
