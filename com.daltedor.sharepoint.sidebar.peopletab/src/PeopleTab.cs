using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.peopletab.fullscreen;
using com.daltedor.sharepoint.sidebar.peopletab.views;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.social.profile.sidebar;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using com.daltedor.utils;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.peopletab
{
	/// <summary>
	/// The people tab: the people views (Recent, Colleagues, Updates, Search) on its toolbar, and
	/// the full business card of one person shown in their place. In updates mode the tab shows
	/// only the Updates view, under the Updates tab name.
	/// </summary>
	public class PeopleTab : ViewsTab, IPeopleTab
	{
		private Composite _toolBarParent;

		private BizcardFullScreenSource _bizcardSource;

		private Composite _bizcard;

		public PeopleTab(SideBarViewPart sidebar, Composite parent, int style, object key)
			: base(sidebar, parent, style, key)
		{
			_toolBarParent = new Composite(_container, SWT.NONE);
			GridLayout layout = new GridLayout(1, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			_toolBarParent.setLayout(layout);
			_toolBarParent.setLayoutData(new GridData(GridData.FILL, GridData.BEGINNING, true, false));
			_toolBarParent.moveAbove(null);
			_toolBar = new PeopleToolBar(this, key, _toolBarParent, style, new ViewListener(this), _actionsManager, _viewsParent);
			_toolBar.addListener(new ToolBarListener(this));
		}

		private PeopleToolBar getPeopleToolBar()
		{
			return (PeopleToolBar)_toolBar;
		}

		private ITabHostAdapter getTabHost()
		{
			return (ITabHostAdapter)IServiceRegistry.instance.getService(_servicesKey, ikvm.@internal.ClassLiteral<ITabHostAdapter>.Value);
		}

		#region IPeopleTab

		/// <summary>Shows the full business card of the person in place of the views.</summary>
		public virtual void displayBizcard(ICardInfo info)
		{
			if (info == null)
			{
				return;
			}
			if (_bizcardSource == null)
			{
				_bizcardSource = new BizcardFullScreenSource(this, info);
			}
			else
			{
				_bizcardSource.setUserInfo(info);
			}
			showFullScreen(_bizcardSource, true, false);
		}

		public virtual void setUpdatesMode(bool updatesMode, bool select)
		{
			if (getPeopleToolBar().getUpdatesMode() != updatesMode)
			{
				getPeopleToolBar().setUpdatesMode(updatesMode);
				ITabHostAdapter host = getTabHost();
				if (host != null)
				{
					host.repaintTab(this);
				}
			}
			if (select)
			{
				selectTab();
			}
		}

		public virtual bool isUpdateMode()
		{
			return _toolBar != null && getPeopleToolBar().getUpdatesMode();
		}

		#endregion

		/// <summary>
		/// Builds the full card of the source's person (the profile is completed off the UI thread
		/// first) and shows it in place of the views.
		/// </summary>
		public virtual void getFullProfile(BizcardFullScreenSource source, Control loadingIndicator, IHistoryItem currentItem)
		{
			new FullProfileJob(this, source).schedule();
		}

		private void showBizcard(BizcardFullScreenSource source, UserSelectionInfo info)
		{
			if (isDisposed() || _viewsParent.isDisposed() || source != _bizcardSource)
			{
				return;
			}
			closeBizcard();
			IView view = _toolBar.getSelectedView();
			if (view != null)
			{
				view.onDeactivate(false);
			}
			BaseBizCard[] cardOut = new BaseBizCard[1];
			_bizcard = PeopleSelectionProfileComposite.createFullBizCardComposite(_viewsParent, info, null, cardOut);
			((StackLayout)_viewsParent.getLayout()).topControl = _bizcard;
			_viewsParent.layout(true, true);
		}

		private void closeBizcard()
		{
			if (_bizcard == null)
			{
				return;
			}
			JUIUtil.safeDispose(_bizcard);
			_bizcard = null;
			IView view = _toolBar.getSelectedView();
			if (view != null && JUIUtil.notDisposed(view.getControl()))
			{
				((StackLayout)_viewsParent.getLayout()).topControl = view.getControl();
				_viewsParent.layout(true, true);
			}
		}

		#region SidebarTab

		protected internal override void onSocialServerChanged(IProperties prms)
		{
			_toolBar.onSocialServerResolved(true);
		}

		protected internal override void onCollageEnable()
		{
		}

		/// <summary>The shown business card is built again with the new card settings.</summary>
		protected internal override void onBusinessCardChanged()
		{
			if (_bizcard != null && _bizcardSource != null)
			{
				_bizcardSource.refresh();
			}
		}

		/// <summary>The personal control (the user's name and micro-blogging action) sits in the toolbar's row.</summary>
		protected internal override Composite getPersonalControlParent()
		{
			return _toolBarParent;
		}

		public override string getTabName()
		{
			return isUpdateMode() ? PeopleTabMessages.UpdatesTabName : PeopleTabMessages.People;
		}

		public override void refresh()
		{
			IView view = _toolBar.getSelectedView();
			if (view != null)
			{
				view.refresh(true);
			}
		}

		public override void onKeyEvent(org.eclipse.swt.widgets.Event e)
		{
		}

		public override IMicroBloggerInfo getMicroBloggerInfo()
		{
			return _bizcard != null && _bizcardSource != null ? _bizcardSource.getMicroBloggerInfo() : null;
		}

		public override Image getBreadCrumbsImage()
		{
			return FabricImages.People.getImage();
		}

		public override ISidebarTab.ShowIntegratedBizCardPolicy getShowIntegratedBizCardPolicy()
		{
			return ISidebarTab.ShowIntegratedBizCardPolicy.Never;
		}

		/// <summary>The first view is shown when the tab is selected for the first time.</summary>
		public override void onSelect()
		{
			if (_toolBar.getSelectedView() == null)
			{
				_toolBar.setSelectedView(_toolBar.getView(0));
			}
		}

		public override void onActivate()
		{
			IView view = _toolBar.getSelectedView();
			if (view != null && _bizcard == null)
			{
				view.onActivate();
			}
		}

		public override bool onDeselect()
		{
			IView view = _toolBar.getSelectedView();
			if (view != null && _bizcard == null)
			{
				view.onDeactivate(true);
			}
			return true;
		}

		public override bool hasUpdates()
		{
			return _toolBar.hasUpdates();
		}

		public override bool shouldHide()
		{
			return false;
		}

		public override bool selectOnStartup()
		{
			return false;
		}

		protected internal override void disposeInternal()
		{
			closeBizcard();
			foreach (IView view in _toolBar.getViews())
			{
				view.dispose();
			}
			_toolBar.dispose();
			base.disposeInternal();
		}

		#endregion

		/// <summary>Shows the business card a view asks for.</summary>
		internal class ViewListener : java.lang.Object, IViewListener
		{
			private readonly PeopleTab _tab;

			internal ViewListener(PeopleTab tab)
			{
				_tab = tab;
			}

			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				object type = e.getType();
				if ((type == ViewEventType.DisplayBizcard || type == ViewEventType.NotificationSelected) && e.getData() is ICardInfo)
				{
					_tab.displayBizcard((ICardInfo)e.getData());
				}
			}
		}

		/// <summary>Choosing a view on the toolbar leaves the business card.</summary>
		internal class ToolBarListener : java.lang.Object, IEventListener
		{
			private readonly PeopleTab _tab;

			internal ToolBarListener(PeopleTab tab)
			{
				_tab = tab;
			}

			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				if (e.getType() == ToolBarEventType.ViewActivated)
				{
					_tab.closeBizcard();
				}
			}
		}

		/// <summary>Completes the person's profile, then shows the card on the UI thread.</summary>
		internal class FullProfileJob : SecondJob
		{
			private readonly PeopleTab _tab;

			private readonly BizcardFullScreenSource _source;

			internal FullProfileJob(PeopleTab tab, BizcardFullScreenSource source)
				: base("Business card", true)
			{
				_tab = tab;
				_source = source;
			}

			protected internal override void run()
			{
				ICardInfo card = _source.getUserInfo();
				UserSelectionInfo info = card as UserSelectionInfo;
				if (info == null)
				{
					info = new UserSelectionInfo(null, null, null, card.getDisplayName(), null);
				}
				else if (info.getProfile2() != null)
				{
					com.daltedor.contentlibrary.UserProfile2 full = UserProfileHelper.getFullProfile(info.getProfile2(), false);
					if (full != null)
					{
						info = new UserSelectionInfo(full);
					}
				}
				JUIUtil.syncExec(new ShowRunnable(_tab, _source, info));
			}
		}

		internal class ShowRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly PeopleTab _tab;

			private readonly BizcardFullScreenSource _source;

			private readonly UserSelectionInfo _info;

			internal ShowRunnable(PeopleTab tab, BizcardFullScreenSource source, UserSelectionInfo info)
			{
				_tab = tab;
				_source = source;
				_info = info;
			}

			public virtual void run()
			{
				_tab.showBizcard(_source, _info);
			}
		}
	}
}
