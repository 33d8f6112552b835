/*
 * Abstract base for managers that scan sites by URL and remember which site configurations could
 * not be reached. onFirstSidebarStart asks the subclass to initialize, schedules a first full scan
 * if that worked, and then subscribes to navigation broadcasts, configuration-list and
 * social-networking changes, and the ShowMySite setting, each of which can schedule later scans.
 * scan resolves a URL to a configuration, fetches the site, records unreachable configurations in
 * _disconnected, and passes reachable ones to the subclass's onConnectedLocation. A later
 * navigation to a configuration in that set removes it and schedules another scan.
 */
namespace com.daltedor.sharepoint.sidebar.providers
{
	using IOException = java.io.IOException;
	using HashSet = java.util.HashSet;
	using Set = java.util.Set;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using PropertyChangeEvent = java.beans.PropertyChangeEvent;
	using PropertyChangeListener = java.beans.PropertyChangeListener;
	using ISettingChangeListener = com.daltedor.settings.ISettingChangeListener;
	using ISettingsEnum = com.daltedor.settings.ISettingsEnum;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using ISidebarInitializer_FirstTime = com.daltedor.sharepoint.sidebar.extensions.ISidebarInitializer.FirstTime;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using IBroadcastOperation = com.daltedor.sharepoint.sidebar.broadcast.IBroadcastOperation;
	using IOperationCondition = com.daltedor.sharepoint.sidebar.broadcast.IOperationCondition;
	using SidebarModelsManager_NavigationBroadcastListener = com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager.NavigationBroadcastListener;
	using SidebarModelsManager = com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager;
	using NavigationFailedException = com.daltedor.sharepoint.sidebar.model.NavigationFailedException;
	using SidebarModel = com.daltedor.sharepoint.sidebar.model.SidebarModel;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;
	using JTextUtil = com.daltedor.common.JTextUtil;

	public abstract class BaseLocationsManager : ISidebarInitializer_FirstTime, SidebarModelsManager_NavigationBroadcastListener
	{
		private sealed class PropertyChangeListenerAnonymousInnerClassHelper : PropertyChangeListener
		{
			private readonly BaseLocationsManager outerInstance;

			public PropertyChangeListenerAnonymousInnerClassHelper(BaseLocationsManager outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public void propertyChange(PropertyChangeEvent evt)
			{
				if (evt.getPropertyName().Equals("EVENT_CONFIGURATIONS_LIST_CHANGED") || evt.getPropertyName().Equals("EVENT_SOCIALNETWROKING_CHANGED"))
				{
					// The flag is true only when the manager was not yet initialized. For example,
					// if initManager failed at first start and a configuration change now lets it
					// succeed, this call schedules scheduleFullScan(true, false).
					bool isFullScan = !outerInstance._isManagerInitialized;
					// Because of short-circuiting, initManager is called only while not yet
					// initialized, and once the flag is true it stays true.
					outerInstance._isManagerInitialized = outerInstance._isManagerInitialized || outerInstance.initManager();
					if (outerInstance._isManagerInitialized)
					{
						outerInstance.scheduleFullScan(isFullScan, false);
					}
				}
			}
		}

		private sealed class SettingChangeListenerAnonymousInnerClassHelper : ISettingChangeListener
		{
			private readonly BaseLocationsManager outerInstance;

			public SettingChangeListenerAnonymousInnerClassHelper(BaseLocationsManager outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public void OnChange(ISettingsEnum el)
			{
				// Only ShowMySite changes schedule a scan, and only after initialization
				// succeeded.
				if (SocialConfiguration.ShowMySite == el && outerInstance._isManagerInitialized)
				{
					outerInstance.scheduleFullScan(false, false);
				}

			}
		}
		/// <summary>
		/// Configurations last found unreachable; all access locks on the set itself because scans
		/// and navigation callbacks both touch it.
		/// </summary>
		private Set _disconnected;
		/// <summary>
		/// Volatile so writes from the start-up path and from change listeners are visible to other
		/// threads reading isInitialized.
		/// </summary>
		private volatile bool _isManagerInitialized;

		public BaseLocationsManager()
		{
			_disconnected = new HashSet();
		}

		protected internal abstract bool initManager();
		protected internal abstract void scheduleFullScan(bool b1, bool b2);
		protected internal abstract Logger getLogger();
		/// <exception cref="java.io.IOException"/>
		protected internal abstract bool onConnectedLocation(string str, ViewItem vi);

		public override void onFirstSidebarStart()
		{
			getLogger().finest("on 1st start");
			// If this fails, no scan is scheduled, but the listeners below are still registered so
			// a later configuration change can retry initialization.
			this._isManagerInitialized = initManager();
			getLogger().finest("start 1st scan");
			if (this._isManagerInitialized)
			{
				scheduleFullScan(true, false);
			}
			SidebarModelsManager.Dispatcher.addListener(this);
			ExtensionsHelper.getConfigurationProvider().addChangeListener(new PropertyChangeListenerAnonymousInnerClassHelper(this));
			SocialConfiguration.addHandler(new SettingChangeListenerAnonymousInnerClassHelper(this));
		}

		protected internal virtual void onAfterNavigation(SidebarModel source)
		{
			getLogger().finest(JTextUtil.format("onAfterNavigation from '{0}'", source.getSiteConfiguration().getSiteUrl()));
			bool isDisconnected;
			// Checking and removing under one lock means only the first navigation after a
			// disconnection schedules a scan.
			lock (_disconnected)
			{
				isDisconnected = _disconnected.contains(source.getSiteConfiguration());
				_disconnected.remove(source.getSiteConfiguration());
			}
			if (isDisconnected)
			{
				scheduleFullScan(false, true);
			}
		}

		/// <exception cref="com.daltedor.sharepoint.sidebar.model.NavigationFailedException"/>
		public virtual void onAfterNavigation(SidebarModel source, IBroadcastOperation operation, IOperationCondition condition)
		{
			// Returns without action when initManager reports false or the model has no current
			// location.
			if (!initManager() || source.getCurrentLocation() == null)
			{ //to support multible ISidebarInitialiser we need go only if ours are initiated
				return;
			}
			onAfterNavigation(source);
		}

		public virtual bool isInitialized()
		{
			return _isManagerInitialized;
		}

		protected internal virtual bool scan(string onlineUrl, bool refreshOnError)
		{
			// Defaults to retrying with the parent folder when building the view item.
			return scan(onlineUrl, refreshOnError, true);
		}

		protected internal virtual bool scan(string onlineUrl, bool refreshOnError, bool bRetryWithParentFolder)
		{

			ISiteConfiguration siteConf = SiteHelper.resolveFullUrlConfiguration(onlineUrl, false);
			// A configuration without credentials returns false and leaves _disconnected
			// unchanged.
			if (!SiteHelper.hasCredentials(siteConf))
			{
				return false;
			}

			try
			{
				// refreshOnError forces a full cache refresh; otherwise the cached site is reused
				// if recently updated.
				ContentSite site = UserProfileHelper.getSiteForConfig(siteConf, refreshOnError ? UserProfileHelper.CacheRefreshLevel.Full : UserProfileHelper.CacheRefreshLevel.IfNotUpdatedRecently, false);
				// A null site and a site flagged as disconnected are both treated as unreachable.
				if ((site == null) || site.isTrue("site.IsDisconnected"))
				{
					getLogger().finest(JTextUtil.format("Cannot connect to site '{0}'.", siteConf));
					//Site disconnected

					lock (_disconnected)
					{
						_disconnected.add(siteConf);
					}
					return false;

				}
				else
				{
					lock (_disconnected)
					{
						// Reaching the site clears its entry, so a later navigation to it
						// schedules no extra scan.
						_disconnected.remove(siteConf);
					}
				}
				// The subclass's result becomes scan's result; anything it throws, including
				// IOException, is caught below.
				return onConnectedLocation(onlineUrl, SiteHelper.createViewItemFromUrl(siteConf, onlineUrl, bRetryWithParentFolder));
			}
			catch (System.Exception t)
			{
				// Failures are logged at SEVERE and scan returns false, without adding the
				// configuration to _disconnected.
				getLogger().log(Level.SEVERE, JTextUtil.format("Failed to resolve '{0}'.", onlineUrl), t);
			}
			return false;
		}
	}

}
