using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.providers.viewitems;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.services
{
	/// <summary>
	/// Installs the services of one sidebar in the service registry under a key of its own: the
	/// tab host, the navigation and the search panel. The tabs and views of that sidebar look
	/// them up with the key; dispose removes them.
	/// </summary>
	public class ServiceRegistrationHelper : java.lang.Object, com.daltedor.common.Disposable
	{
		private readonly SideBarViewPart _sidebar;

		private readonly object _key;

		public ServiceRegistrationHelper(SideBarViewPart sidebar)
		{
			_sidebar = sidebar;
			_key = new java.lang.Object();
			IServiceRegistry registry = IServiceRegistry.instance;
			registry.installService(_key, ikvm.@internal.ClassLiteral<ITabHostAdapter>.Value, new TabHostAdapter(sidebar));
			registry.installService(_key, ikvm.@internal.ClassLiteral<INavigationAdapter>.Value, new NavigationAdapter(sidebar));
			registry.installService(_key, ikvm.@internal.ClassLiteral<ISearchServiceAdapter>.Value, new SearchServiceAdapter(sidebar));
		}

		/// <summary>
		/// The services all sidebars share, made when the engine starts: the mail, activities and
		/// news feed stores over the sidebar's database, the mail provider over them, the listener of
		/// the mail Outlook sees (handed to the add-in's mail bridge) and the store of term sets.
		/// </summary>
		public static void installGlobalServices()
		{
			IServiceRegistry registry = IServiceRegistry.instance;
			DBEncryption encryption = new DBEncryption();
			registry.installGlobalService(ikvm.@internal.ClassLiteral<IMailRepository>.Value, new MailRepository(SocialDatabase, null, encryption.getDBFeatures(SocialDatabase)));
			registry.installGlobalService(ikvm.@internal.ClassLiteral<ActivitiesRepository>.Value, new ActivitiesRepository(SocialDatabase, null, encryption.getDBFeatures(SocialDatabase)));
			registry.installGlobalService(ikvm.@internal.ClassLiteral<INewsFeedRepository>.Value, new NewsFeedRepository(SocialDatabase, null, encryption.getDBFeatures(SocialDatabase)));
			registry.installGlobalService(ikvm.@internal.ClassLiteral<MailProvider>.Value, new MailProvider());
			MailListener listener = new MailListener();
			registry.installGlobalService(ikvm.@internal.ClassLiteral<com.daltedor.obvaro.bridge.IMailListener>.Value, listener);
			if (ExtensionsHelper.getMailBridge() != null)
			{
				ExtensionsHelper.getMailBridge().addListener(listener);
			}
			ExtensionsHelper.setViewItemsPersistenceBridge(new ViewItemPersistenceRepository(ViewItemsDatabase, null, encryption.getDBFeatures(ViewItemsDatabase)));
		}

		private const string SocialDatabase = "social";

		private const string ViewItemsDatabase = "viewitems";

		/// <summary>The key the sidebar's services are registered under.</summary>
		public virtual object getKey()
		{
			return _key;
		}

		private bool _disposed;

		public virtual void dispose()
		{
			if (!_disposed)
			{
				_disposed = true;
				IServiceRegistry.instance.removeServices(_key);
			}
		}

		public virtual bool isDisposed()
		{
			return _disposed;
		}

		private sealed class TabHostAdapter : java.lang.Object, ITabHostAdapter
		{
			private readonly SideBarViewPart _sidebar;

			internal TabHostAdapter(SideBarViewPart sidebar)
			{
				_sidebar = sidebar;
			}

			public IPeopleTab getPeopleTab() { return _sidebar.getPeopleTab(); }
			public ISidebarTab getDocumentsTab() { return _sidebar.getDocumentTab(); }
			public ISidebarTab getSelectedTab() { return _sidebar.getSelectedTab(); }
			public ISidebarTab getTab(string id, bool create) { return _sidebar.getTab(id, create); }
			public void selectTab(ISidebarTab tab, bool force) { _sidebar.selectTab(tab, force); }
			public void repaintTab(ISidebarTab tab) { _sidebar.repaintTab(tab); }
			public bool isExplorer() { return _sidebar.isExplorer(); }

			public void setToolbarEnabled(bool enabled)
			{
				SidebarToolbar toolbar = _sidebar.getSidebarToolbar();
				if (toolbar != null && com.daltedor.common.JUIUtil.notDisposed(toolbar.getCoolBar().getCoolBar()))
				{
					toolbar.getCoolBar().getCoolBar().setEnabled(enabled);
				}
			}
		}

		private sealed class NavigationAdapter : java.lang.Object, INavigationAdapter
		{
			private readonly SideBarViewPart _sidebar;

			internal NavigationAdapter(SideBarViewPart sidebar)
			{
				_sidebar = sidebar;
			}

			public NavigationHistory getNavigationHistory() { return _sidebar.getModel().getNavigationHistory(); }
			public SidebarModel getModel() { return _sidebar.getModel(); }
			public bool isNavgiatingHistory() { return _sidebar.isNavigatingHistory(); }
			public void navigateForward() { _sidebar.getUserOperations().navigateForward(); }
			public void navigateTo(IHistoryItem historyItem) { _sidebar.getUserOperations().navigateTo(historyItem); }
			public void navigateBackward() { _sidebar.getUserOperations().navigateBack(); }
		}

		/// <summary>The search box of the sidebar's navigation panel (made with the part's controls).</summary>
		private sealed class SearchServiceAdapter : java.lang.Object, ISearchServiceAdapter
		{
			private readonly SideBarViewPart _sidebar;

			internal SearchServiceAdapter(SideBarViewPart sidebar)
			{
				_sidebar = sidebar;
			}

			private com.daltedor.sharepoint.sidebar.controls.NavigationSearchControl control()
			{
				com.daltedor.sharepoint.sidebar.controls.NavigationPanel panel = _sidebar.getNavigationPanel();
				return panel == null ? null : panel.getNavigationControl();
			}

			public void setSearchScopes(SearchScope[] scopes, int currentScope)
			{
				if (control() != null)
				{
					control().setSearchScopes(scopes, currentScope);
				}
			}

			public void selectScope(SearchScope scope)
			{
				if (control() != null)
				{
					control().selectScope(scope);
				}
			}

			public SearchScope getCurrentScope() { return control() == null ? null : control().getCurrentScope(); }

			public void setSearchMode(bool isSearch)
			{
				if (control() != null)
				{
					control().setSearchMode(isSearch);
				}
			}

			public string getQueryText() { return control() == null ? null : control().getQueryText(); }

			public void setQueryText(string text)
			{
				if (control() != null)
				{
					control().setQueryText(text);
				}
			}

			public void focus()
			{
				if (control() != null)
				{
					control().focusOnSearch(false);
				}
			}

			public SearchHistory getSearchHistory() { return ExtensionsHelper.getConfigurationProvider().getSearchHistory(); }
		}
	}
}
