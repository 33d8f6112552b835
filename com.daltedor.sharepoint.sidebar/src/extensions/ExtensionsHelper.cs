/*
 * Gives the sidebar one static place to obtain its pluggable services: configuration, UI controls,
 * menus, tabs, licensing, upload handlers, log delivery and Outlook bridges. Most getters look a
 * service up once through ExtensionPointInstantiator or BridgeContainer and keep it in a private
 * static field, so later calls return the same object. A null result is not stored, so that lookup
 * runs again on the next call. The create methods instead build fresh instances on every call.
 * Upload handlers combine extension-point contributions with .NET modules whose file names are
 * read from settings under the NetPlugins registry key.
 */
namespace com.daltedor.sharepoint.sidebar.extensions
{
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.configurations;
    using com.daltedor.obvaro.bridge;
    using com.daltedor.settings;
    using com.daltedor.sharepoint.sidebar.plugins;

    using Obvaro.SDK;
    using Obvaro.SDK.Internal;

    using java.lang;
    using java.util;
    using java.util.logging;

    using ikvm.@internal;

    /// <summary>
    /// Holds only static state; the public constructor creates an instance with no fields of its
    /// own.
    /// </summary>
    public sealed class ExtensionsHelper : Object
    {
        /// <summary>
        /// Assigned in the static constructor and shared by every method that logs failures and by
        /// the proxy built in getSidebarInitializers.
        /// </summary>
        private static Logger Log;

        /// <summary>
        /// This and most fields below cache the result of their getter; each stays null until a
        /// lookup returns something non-null.
        /// </summary>
        private static IConfigurationProvider _configurationProvider;

        private static InternetBrowserProvider _internetBrowserProvider;

        private static MenuExtensionProvider _menuExtensionProvider;

        private static SidebarPluginsChain _pluginsHandler;

        private static SWTControlProvider _controlProvider;

        private static LogDeliveryProvider _logDeliveryProvider;

        private static IExternalTabsProvider _externalTabsProvider;

        private static IPeopleTabProvider _peopleTabProvider;

        private static IFileUploadDataProvider[] _uploadDataProviders;

        private static ISidebarInitializer _sidebarInitializers;

        private static ILicenseResolver[] _licenseResolver;

        private static MySiteHostsMapping[] _mySiteMappings;

        private static IProvisioningProvider[] _provisioningProviders;

        private static ISelectionUIProvider _selectionUIProvider;

        private static Boolean _isJazzExtension;

        private static com.daltedor.obvaro.bridge.IMailBridge _mailBridge;

        private static com.daltedor.obvaro.bridge.IOutlookFoldersBridge _foldersBridge;

        private static com.daltedor.obvaro.bridge.IHookBridge _hookBridge;

        private static IOutlookConnector _outlookConnector;

        /// <summary>
        /// Created on the first call to getCallerID, which the static constructor makes before Log
        /// is assigned.
        /// </summary>
        private static CallerID _callerID;

        static ExtensionsHelper()
        {
            // The logger is obtained with this class's caller ID, so getCallerID must run here; it
            // does not touch Log, which is still null at this point.
            Log = Logger.getLogger(ClassLiteral<ExtensionsHelper>.Value.getName(), getCallerID());
        }

        public ExtensionsHelper()
        {
        }

        public static IConfigurationProvider getConfigurationProvider()
        {
            // A null from getSingleInstance leaves the field null, so every call repeats the
            // lookup until a provider is found.
            if (_configurationProvider == null)
                _configurationProvider = ((IConfigurationProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider>.Value));
            return _configurationProvider;
        }

        public static SWTControlProvider getSWTControlProvider()
        {
            // valOrDefault is given a freshly built SWTControlProvider as the default, so unlike
            // most getters this one has a value to cache even when nothing is contributed.
            if (_controlProvider == null)
                _controlProvider = (SWTControlProvider)(object)JTextUtil.valOrDefault((object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<SWTControlProvider>.Value), (object)new SWTControlProvider());
            return _controlProvider;
        }

        public static void setViewItemsPersistenceBridge(com.daltedor.obvaro.bridge.IViewItemPersister prov)
        {
            // Registered under the interface's simple name, IViewItemPersister; nothing is cached
            // here, and no getter in this class reads it back.
            BridgeContainer.Register(ClassLiteral<com.daltedor.obvaro.bridge.IViewItemPersister>.Value.getSimpleName(), ((object)prov));
        }

        public static com.daltedor.obvaro.bridge.IMailBridge getMailBridge()
        {
            if (_mailBridge != null)
                return _mailBridge;
            _mailBridge = ((com.daltedor.obvaro.bridge.IMailBridge)(object)BridgeContainer.GetBridge("ContactBridge"));
            // When the lookup succeeds, the same object is registered again under the same name
            // before being returned from the cache.
            if (_mailBridge != null)
                BridgeContainer.Register("ContactBridge", ((object)_mailBridge));
            return _mailBridge;
        }

        public static com.daltedor.sharepoint.sidebar.plugins.SidebarPluginsChain getSidebarPluginsChain()
        {
            if (_pluginsHandler == null)
            {
                // The plugin instances are gathered once and wrapped in a single chain object;
                // later calls reuse this chain rather than querying the extension point again.
                _pluginsHandler = new SidebarPluginsChain((SidebarPlugin[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<SidebarPlugin>.Value));
            }
            return _pluginsHandler;
        }

        public static ILicenseResolver[] getLicenseResolvers()
        {
            // The array is cached and the same array object is handed to every caller, so a caller
            // that changes an element changes it for all.
            if (_licenseResolver == null)
                _licenseResolver = (ILicenseResolver[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<ILicenseResolver>.Value);
            return _licenseResolver;
        }

        public static Properties getMySiteHostsMappingAsProperties()
        {
            // A new Properties object is built on each call from the cached mapping array.
            Properties properties = new Properties();
            MySiteHostsMapping[] mappings = getMySiteHostsMapping();
            // Mappings are merged in array order with putAll, so on a repeated key the later
            // mapping wins: if the first maps a to x and the second maps a to y, the result holds
            // a to y.
            for (int index = 0; index < mappings.Length; index++)
            {
                MySiteHostsMapping mapping = mappings[index];
                ((Hashtable)properties).putAll((Map)mapping.getMapping());
            }
            return properties;
        }

        public static Runnable getTestRunner()
        {
            // Not cached: each call asks for a Runnable again, passing the class name string
            // com.daltedor.common.TestRunner as a second argument.
            return (Runnable)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<Runnable>.Value, "com.daltedor.common.TestRunner");
        }

        public static MenuExtensionProvider getMenuExtensionProvider()
        {
            if (_menuExtensionProvider == null)
                _menuExtensionProvider = (MenuExtensionProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<MenuExtensionProvider>.Value);
            return _menuExtensionProvider;
        }

        public static com.daltedor.sharepoint.sidebar.extensions.IProvisioningProvider[] getProvisioningProviders()
        {
            if (_provisioningProviders == null)
                _provisioningProviders = (IProvisioningProvider[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<IProvisioningProvider>.Value);
            return _provisioningProviders;
        }

        public static IOutlookConnector getOutlookConnector()
        {
            if (_outlookConnector == null)
                _outlookConnector = ((IOutlookConnector)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<IOutlookConnector>.Value));
            return _outlookConnector;
        }

        public static com.daltedor.obvaro.bridge.IHookBridge getHookBridge()
        {
            if (_hookBridge == null)
                _hookBridge = ((com.daltedor.obvaro.bridge.IHookBridge)(object)BridgeContainer.GetBridge("HookBridge"));
            return _hookBridge;
        }

        public static IExternalTabsProvider getExternalTabsProvider()
        {
            if (_externalTabsProvider == null)
                _externalTabsProvider = ((IExternalTabsProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<IExternalTabsProvider>.Value));
            return _externalTabsProvider;
        }

        public static IPeopleTabProvider getPeopleTabProvider()
        {
            // The lookup happens only while the social tab setting is true; once a provider is
            // cached it is returned even if the setting later turns false, and while it is false
            // with nothing cached the result is null.
            if (_peopleTabProvider == null && ((BaseConfigurationElement)com.daltedor.configurations.SocialConfiguration.EnableSocialTab).isTrue())
                _peopleTabProvider = (IPeopleTabProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<IPeopleTabProvider>.Value);
            return _peopleTabProvider;
        }

        public static com.daltedor.sharepoint.sidebar.extensions.ISelectionUIProvider getSelectionUIProvider()
        {
            if (_selectionUIProvider == null)
                _selectionUIProvider = ((ISelectionUIProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<ISelectionUIProvider>.Value));
            return _selectionUIProvider;
        }

        public static IPeopleSelectionProvider createPeopleSelectionProvider()
        {
            // Returns null only when the license check fails and the window is not embedded;
            // either a passing license or an embedded window is enough to proceed. Nothing is
            // cached, so each call performs a fresh lookup.
            if (!JUIUtil.verifyLicense() && !JUIUtil.EMBEDDED_WINDOW)
                return null;
            return (IPeopleSelectionProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<IPeopleSelectionProvider>.Value);
        }

        public static com.daltedor.sharepoint.sidebar.extensions.ISidebarInitializer getSidebarInitializers()
        {
            // One proxy object stands for all contributed initializers; Log is passed to the
            // instantiator along with the interface.
            if (_sidebarInitializers == null)
                _sidebarInitializers = ((ISidebarInitializer)(object)ExtensionPointInstantiator.createProxyForInstancesOf(ClassLiteral<ISidebarInitializer>.Value, Log));
            return _sidebarInitializers;
        }

        public static LogDeliveryProvider getLogDeliveryProvider()
        {
            if (_logDeliveryProvider == null)
            {
                // Runs only while nothing is cached; because a default Adapter is supplied below,
                // this scan normally happens once.
                LogDeliveryProvider[] providers = (LogDeliveryProvider[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<LogDeliveryProvider>.Value);
                for (int index = 0; index < providers.Length; index++)
                {
                    LogDeliveryProvider provider = providers[index];
                    // The first provider whose supportEmbeded answer equals EMBEDDED_WINDOW is
                    // taken: in an embedded window the first one returning true wins, otherwise
                    // the first one returning false.
                    if (provider.supportEmbeded() == com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
                    {
                        _logDeliveryProvider = provider;
                        break;
                    }
                }
                // With no matching provider, a new LogDeliveryProvider.Adapter is the default
                // passed to valOrDefault.
                _logDeliveryProvider = (LogDeliveryProvider)(object)JTextUtil.valOrDefault((object)_logDeliveryProvider, (object)new LogDeliveryProvider.Adapter());
            }
            return _logDeliveryProvider;
        }

        public static InternetBrowserProvider getInternetBrowserProvider()
        {
            if (_internetBrowserProvider == null)
                _internetBrowserProvider = (InternetBrowserProvider)(object)ExtensionPointInstantiator.getSingleInstance(ClassLiteral<InternetBrowserProvider>.Value);
            return _internetBrowserProvider;
        }

        public static com.daltedor.obvaro.bridge.IOutlookFoldersBridge getOutlookFoldersBridge()
        {
            if (_foldersBridge == null)
                _foldersBridge = ((com.daltedor.obvaro.bridge.IOutlookFoldersBridge)(object)BridgeContainer.GetBridge("OutlookFoldersBridge"));
            return _foldersBridge;
        }

        public static MySiteHostsMapping[] getMySiteHostsMapping()
        {
            // getMySiteHostsMappingAsProperties reads this same cached array, so both views
            // reflect the first lookup.
            if (_mySiteMappings == null)
                _mySiteMappings = (MySiteHostsMapping[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<MySiteHostsMapping>.Value);
            return _mySiteMappings;
        }

        private static string[] getUploadOperationHandlerModulesFilenames()
        {
            // Collects one .NET module file name per settings subitem under
            // NetPlugins.RegistryKey.
            ArrayList filenames = new ArrayList();
            try
            {
                string registryKey = Obvaro.SDK.Internal.NetPlugins.RegistryKey;
                IMergedSettingsProvider settingsProvider = (IMergedSettingsProvider)Activator.getSettingsProvider();
                string[] subItems = ((ISettingsProvider)settingsProvider).getSubItems(registryKey);
                for (int index = 0; index < subItems.Length; index++)
                {
                    string subItem = subItems[index];
                    // Each value is read from the path registryKey, a backslash, then the subitem:
                    // a subitem A gives the path registryKey\A.
                    string filename = ((ISettingsProvider)settingsProvider).getValue(new StringBuilder(java.lang.String.valueOf((object)registryKey)).append("\\").append(subItem).toString());
                    // Empty values are skipped, so the result can be shorter than the subitem
                    // count.
                    if (JTextUtil.notEmpty(filename))
                        ((List)filenames).add(filename);
                }
            }
            catch (global::System.Exception ex)
            {
                // Any failure is logged and not rethrown; names collected before the failure are
                // still returned, and an error on the first read yields an empty array.
                Log.log(Level.SEVERE, "Failed getting of metadata .NET modules filenames", ex);
            }
            // Copied into a string array of exactly the list's size.
            return (string[])(object[])((List)filenames).toArray((object[])new string[((List)filenames).size()]);
        }

        /// <summary>
        /// A new list is built on every call. Handlers from the extension point come first, and the
        /// .NET module handlers follow them.
        /// </summary>
        /// <summary>
        /// New instances of the activity providers contributed for the given kind of feed (the
        /// elements whose type attribute names it, or that name none).
        /// </summary>
        public static List createActivitiesProviders(string type)
        {
            ArrayList providers = new ArrayList();
            org.eclipse.core.runtime.IExtensionPoint point = org.eclipse.core.runtime.Platform.getExtensionRegistry().getExtensionPoint("com.obvaro.sdk.activitiesProvider");
            // A missing extension point gives an empty list rather than null.
            if (point == null)
                return providers;
            foreach (org.eclipse.core.runtime.IExtension extension in point.getExtensions())
            {
                foreach (org.eclipse.core.runtime.IConfigurationElement element in extension.getConfigurationElements())
                {
                    string elementType = element.getAttribute("type");
                    // Elements without a type attribute apply to every feed type; an element with
                    // a type is kept only on an exact, case-sensitive match, so an element typed
                    // news is skipped when type is feed.
                    if (JTextUtil.notEmpty(elementType) && !elementType.Equals(type))
                        continue;
                    try
                    {
                        // Each kept element yields a new object created from its class attribute.
                        providers.add((Obvaro.SDK.Social.Internal.IActivitiesProvider)element.createExecutableExtension("class"));
                    }
                    catch (global::System.Exception ex)
                    {
                        // A failure for one element is logged and the loop moves on, so one broken
                        // contribution does not stop the rest.
                        Log.log(Level.SEVERE, "Creating an activities provider failed", ex);
                    }
                }
            }
            return providers;
        }

        public static List createUploadOperationHandlers()
        {
            ArrayList handlers = new ArrayList();
            // Extension-point handlers go in first, so they precede any .NET module handlers in
            // the returned list.
            JColl.addAll((Collection)handlers, (object[])(IUploadOperationHandler[])(object)(object[])ExtensionPointInstantiator.createInstancesOf(ClassLiteral<IUploadOperationHandler>.Value, "com.obvaro.sdk.uploadOperation"));
            // Without enterprise content, only the extension-point handlers are returned and
            // settings are never read.
            if (!JUIUtil.showEnterpriseContent())
                return handlers;
            try
            {
                string[] filenames = getUploadOperationHandlerModulesFilenames();
                // An empty file-name list skips NetPlugins.Load entirely.
                if (filenames.Length > 0)
                {
                    object[] loaded = Obvaro.SDK.Internal.NetPlugins.Load(filenames);
                    for (int index = 0; index < loaded.Length; index++)
                    {
                        // Each loaded object is cast to IUploadOperationHandler; a failing cast
                        // lands in the catch, leaving the handlers added before it in the list.
                        object handler = loaded[index];
                        ((List)handlers).add((IUploadOperationHandler)handler);
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                // Failures are logged and the handlers gathered so far are still returned.
                Log.log(Level.SEVERE, "Could not load configuration provider", ex);
            }
            return handlers;
        }

        public static IFileUploadDataProvider[] getUploadDataProviders()
        {
            // Cached like the other array getters; the same array goes to every caller.
            if (_uploadDataProviders == null)
                _uploadDataProviders = (IFileUploadDataProvider[])(object)(object[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<IFileUploadDataProvider>.Value);
            return _uploadDataProviders;
        }

        internal static CallerID getCallerID()
        {
            // Created lazily so the static constructor can call this before other static state is
            // set; the same instance is returned afterwards.
            if (_callerID == null)
                _callerID = new ExtensionsHelperCallerID();
            return _callerID;
        }

        /// <summary>
        /// A subclass with no members of its own; its only use in this class is as the caller ID
        /// passed to Logger.getLogger.
        /// </summary>
        private sealed class ExtensionsHelperCallerID : CallerID
        {
            internal ExtensionsHelperCallerID()
            {
            }
        }
    }
}
