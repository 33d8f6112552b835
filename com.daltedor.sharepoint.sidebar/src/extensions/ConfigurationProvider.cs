/*
 * Keeps the sidebar's SharePoint site list in memory inside a SitesConfiguration, loads it from
 * stored objects, merges it with provisioned sites and writes it back with passwords split into a
 * separate map. Reads go through getSiteConfigurations, which filters the current
 * SitesConfiguration with SiteConfigurationFilter by include-flag bits and then appends My Site
 * and the offline site. Add, update and remove change _sitesConfiguration first, then save, raise
 * change events and re-check the selected social server. setSiteConfigurations wraps its work in
 * inConfigurationChange, which defers saves and sorts through the _delayedActions bit mask until
 * the wrapper closes. Known sites form a separate list with their own storage key.
 */
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.logging;
using com.daltedor.sharepoint.sidebar.provisioning;
using com.daltedor.utils;
using java.util;
using java.util.logging;
using org.eclipse.swt.@internal;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public class ConfigurationProvider : ConfigurationProviderBase {

        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ClassLiteral<com.daltedor.sharepoint.sidebar.extensions.ConfigurationProvider>.Value.getName());
        /// <summary>
        /// Level for the site dumps written on save and load; printSiteConfigurations builds a dump
        /// only when the logger accepts this level.
        /// </summary>
        private static Level _logLevelForSaveAndLoad = Level.FINER;

        /// <summary>
        /// Taken by init and resetMySiteConfigs around their work on _sitesConfiguration.
        /// </summary>
        private object _sitesConfigLock = new object();
        /// <summary>
        /// Current in-memory site list. Several methods replace it with a new instance built by
        /// createSitesConfiguration rather than editing it, so a reference held across those calls
        /// keeps pointing at the earlier instance.
        /// </summary>
        private SitesConfiguration _sitesConfiguration;
        /// <summary>
        /// SiteConfiguration.AdHocConfig entries, kept unique by case-insensitive URL through
        /// registerKnownSite. Accessed under lock(this) and stored as an array under
        /// "SharePointKnownSites".
        /// </summary>
        private readonly List _knownSites;
        /// <summary>
        /// Holds the fullState from the last setHomeState call, or whatever loadHomeState returned
        /// at construction, which can be null.
        /// </summary>
        private object[] _homeState;
        /// <summary>
        /// True between inConfigurationChange(true) and inConfigurationChange(false). While it is
        /// set, SaveSPConfiguration and applySort() record a bit in _delayedActions and return
        /// without doing their work.
        /// </summary>
        private bool _inConfigChange;
        /// <summary>
        /// Bit mask built from Save and Sort. With both actions deferred it holds 1 | 16 = 17. It
        /// is read and reset to 0 under lock(this) in inConfigurationChange.
        /// </summary>
        private int _delayedActions;
        /// <summary>
        /// Bit for a deferred SaveSPConfiguration. It must not overlap Sort, because both are
        /// tested separately with &amp;.
        /// </summary>
        private readonly int Save = 1;
        /// <summary>
        /// Bit for a deferred applySort.
        /// </summary>
        private readonly int Sort = 16;
        /// <summary>
        /// Set by init under _sitesConfigLock before internalInit runs, so internalInit runs once
        /// per instance.
        /// </summary>
        protected internal bool _isInitialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationProvider() {
            // loadSitesConfigurations catches its own exceptions and returns an empty list on
            // failure, so construction continues even when the stored data cannot be read.
            _sitesConfiguration = createSitesConfiguration(loadSitesConfigurations());
            _knownSites = loadKnownSites();
            _homeState = loadHomeState();
            // With an empty list the merge finds no active provisioned match for any site, and its
            // last loop turns every stored provisioned site into a normal site.
            List provisionedSites = JUIUtil.showEnterpriseContent() ? _provisionedSites : new ArrayList();
            // mergeProvisionedSites reads the current list through getSiteConfigurations(AllPersistentSitesWithRemoved),
            // which reads _sitesConfiguration, so the loaded sites must be installed first and the
            // merged result installed again here.
            _sitesConfiguration = createSitesConfiguration(mergeProvisionedSites(provisionedSites, null));
            // The listener keeps a reference to this provider. Each ShowMySite change rebuilds My
            // Site through onShowMySiteChanged.
            com.daltedor.configurations.SocialConfiguration.addHandler(new ShowMySiteListener(this));
        }

        #region ConfigurationProvider
        /// <summary>
        /// Unless a widget allows several sites, at most one visible site with a connection factory
        /// is allowed. An empty list, or one with only hidden or removed sites, allows adding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool canAddSite(List configs) {
            if (BrandingProvider.DynamicSidebarWidgetEnabled.isTrue() || BrandingProvider.SPConnectWidgetEnabled.isTrue()) {
                return true;
            }
    
            // The loop checks only isRemoved and the connection factory. A site that is hidden but
            // not removed still blocks adding. For example, one removed site plus one site whose
            // server type has no factory gives true.
            foreach (ISiteConfiguration config in configs) {
                if (!config.isRemoved() && ContentSiteConnection.getFactory(config.getServerType()) != null) {
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onShowMySiteChanged(bool isIncluded) {
            // The base class handles the setting change first, then My Site and the offline site
            // are rebuilt with the current social server.
            bool show = isIncluded;
            base.onShowMySiteChanged(show);
            resetMySiteConfigs(getSocialServer(), show);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual List loadSitesConfigurations() {
            Log.fine("ConfigurationProvider loadSitesConfigurations");
            try {
                Map data = (Map)loadObject("SharePointSitesData003");
                object accounts = (List)loadObject("SharePointSitesAccounts");

                // Missing password data does not stop the load; the sites are still read, with
                // decryptPassword(false, "") called instead.
                bool hasData = data != null;
                // A missing account list is treated as a first run: both view orders are set to 1,
                // but only where they are still empty.
                if (accounts == null) {
                    accounts = new ArrayList();
                    if (ViewConfiguration.SharePointSitesViewOrder.isEmpty()) {
                        ViewConfiguration.SharePointSitesViewOrder.setValue(1L);
                    }
                    if (ViewConfiguration.TeamsViewOrder.isEmpty()) {
                        ViewConfiguration.TeamsViewOrder.setValue(1L);
                    }
                }

                // The foreach casts every stored item to ISiteConfiguration. A stored item of
                // another type throws and sends the load into the catch below.
                foreach (ISiteConfiguration config in ((List)accounts)) {
                    if (config is SiteConfiguration) {
                        // Each SiteConfiguration receives the encrypted password stored under its
                        // own unique identifier. Other ISiteConfiguration implementations are
                        // returned without a password step.
                        if (hasData) {
                            ((SiteConfiguration)config).decryptPassword(true, (string)data.get(config.getUniqueIdentifier()));
                        } else {
                            ((SiteConfiguration)config).decryptPassword(false, "");
                        }
                    }
                }

                // printSiteConfigurations returns its argument unchanged, so this line logs the
                // loaded list at FINER and returns that same list.
                return printSiteConfigurations(((List)accounts), false);
            } catch (System.Exception e) {
                // Any failure, including a bad cast of the stored data, is logged and produces an
                // empty site list rather than an exception.
                Log.log(Level.SEVERE, "ERROR_UPDATING_CONFIGURATION", e);
                return printSiteConfigurations(new ArrayList(), false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual SitesConfiguration createSitesConfiguration(List siteConfigurations) {
            return new SitesConfiguration(siteConfigurations);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List loadKnownSites() {
            // The stored value can have three shapes: nothing, a List in the older form, or an
            // AdHocConfig array.
            object knowSitesConfigs = loadObject("SharePointKnownSites");
            if (knowSitesConfigs == null) {
                knowSitesConfigs = new SiteConfiguration.AdHocConfig[0];
            } else {
                // A stored List is upgraded. Each entry goes through registerKnownSite with
                // upgrading set, which checks passwords and drops duplicate URLs. The result is
                // written back as an array, so later loads take the array path.
                if (knowSitesConfigs is List) {
                    List sitesConfigFull = new ArrayList();
                    foreach (ISiteConfiguration config in (List)knowSitesConfigs) {
                        registerKnownSite(sitesConfigFull, config, true);
                    }
                    saveObject("SharePointKnownSites", ((SiteConfiguration.AdHocConfig[])sitesConfigFull.toArray(new SiteConfiguration.AdHocConfig[0])));
                    return sitesConfigFull;
                }
            }
            // Arrays.asList gives a fixed-size view, so it is copied into an ArrayList to allow
            // the add in registerKnownSite and the clear in clearKnownSites.
            return new ArrayList(Arrays.asList((SiteConfiguration.AdHocConfig[])knowSitesConfigs));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private object[] loadHomeState() {
            // Gives null when nothing is stored under "HOME_STATE"; getHomeState then returns null
            // until setHomeState runs.
            return (object[])loadObject("HOME_STATE");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual List mergeProvisionedSites(List provisionedSites, IProvisioningSource provSource) {
            Log.fine("Starting to merge sites with provisioned sites");

            // Stored sites, including removed ones
            // and ones with no connection factory.
            List sitesConfigurations = getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved);
            foreach (ISiteConfiguration provConfig in provisionedSites) {
                Log.fine("merging" + provConfig.getFriendlyName());
                //find provSite in user sites
                int found = 0;
                foreach (ISiteConfiguration userSite in sitesConfigurations) {
                    // remove hidden provisioned sites from current list
                    if (provConfig.isHidden() && provConfig.isSame(userSite)) {
                        userSite.setHidden(true);
                        continue;
                    }

                    // search for provisioned site in provisioned sites
                    if (userSite.isProvisionedAccount()) {
                        if (userSite.isSame(provConfig)) {
                            Log.fine("Found a provisioned match from current sites");
                            mergeSites(provConfig, userSite, true);
                            found = 1;
                            break;
                        } else {
                            continue;
                        }
                    }
                }

                 //not found - maybe sites have been updated
                if (found == 0) {
                    foreach (ISiteConfiguration userSite in sitesConfigurations) {
                        if (userSite.isSame(provConfig)) {
                            Log.fine("Found a non provisioned match from current sites");
                            mergeSites(provConfig, userSite, true);
                            found = 1;
                            break;
                        } else {
                            continue;
                        }
                    }
                }

                if (found == 0) {
                    Log.fine("Match was not found, adding provisioned site");
                    // The append is tested against the list being built, which includes sites
                    // appended earlier in this loop. With both widget flags off, once one visible
                    // site with a factory is in the list, later unmatched provisioned sites are
                    // not added.
                    if (!provConfig.isHidden() && canAddSite(sitesConfigurations)) {
                        sitesConfigurations.add(provConfig);
                    }
                }
            }

            //If we have previously provisioned sites that are not longer in the provisioned sites list
            //(meaning they were removed), we need to update them to no longer be provisioned
            foreach (ISiteConfiguration userSite in sitesConfigurations) {
                // This loop also runs over sites appended above. Their isProvisionedAccount result
                // decides whether they are checked against provisionedSites.
                Log.fine("Checking previously provisioned site " + userSite.getFriendlyName());
                if (userSite.isProvisionedAccount()) {
                    //the provisioned account has already been merged to the provisioned one.
                    //here we're checking if the site is still provisioned

                    int found = 0;
                    foreach (ISiteConfiguration provConfig in provisionedSites) {
                        if (userSite.isSame(provConfig)) {
                            Log.fine("Found an active provisioned match, keeping provisioned");
                            found = 1;
                            break;
                        }
                    }

                    // && binds tighter than ||, so this reads (found == 0 && same source) ||
                    // enterprise content hidden. With provSource null, fromSameProvisionSource
                    // gives true, so every unmatched provisioned site is unprovisioned. With a
                    // source "A" and a site from source "B", the site stays provisioned. When
                    // enterprise content is hidden, every provisioned site is unprovisioned.
                    if (found == 0 && fromSameProvisionSource(userSite, provSource) || !JUIUtil.showEnterpriseContent()) {
                        Log.fine("Haven't found an active provisioned match, changing to unprovisioned");
                        userSite.setProvisionedAccount(null);
                        // Marks the site modified after its provisioned account is cleared.
                        userSite.setModified(true);
                    }
                } else {
                    Log.fine("Site was not provisioned");
                }
            }
            return sitesConfigurations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool provisionedSitesHasChanged() {
            List cachedProv = _provisionedSites;
            initProvisionedSites();
            return !JColl.listEqualsNoOrder(cachedProv, _provisionedSites);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void reloadSitesList() {
            // Nothing is rebuilt unless the provisioned set changed. When it did, the in-memory
            // list is rebuilt from stored data, so it reflects the last save plus the new merge,
            // and the result is not saved here.
            if (provisionedSitesHasChanged()) {
                Log.info("Proivisoned sites modified, refreshing sites list");
                List provisionedSites = JUIUtil.showEnterpriseContent() ? _provisionedSites : new ArrayList();
                // The stored sites must be installed before the merge, because
                // mergeProvisionedSites reads _sitesConfiguration through getSiteConfigurations.
                _sitesConfiguration = createSitesConfiguration(loadSitesConfigurations());
                _sitesConfiguration = createSitesConfiguration(mergeProvisionedSites(provisionedSites, null));
                // The merged list is filtered again with AllPersistentSitesWithRemoved before hidden sites are removed and My
                // Site and the offline site are rebuilt.
                _sitesConfiguration = createSitesConfiguration(getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved));
                // Hidden sites, including those hidden by a hidden provisioned entry during the
                // merge, are dropped before My Site and the offline site are rebuilt with the
                // current social server and ShowMySite value.
                _sitesConfiguration.removeHiddenConfigurations();
                _sitesConfiguration.resetSpecialSites(getSocialServer(), com.daltedor.configurations.SocialConfiguration.ShowMySite.isTrue());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool siteExists(ISiteConfiguration config) {
            return _sitesConfiguration.siteExists(config);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void init() {
            // The flag is set before internalInit runs. A second caller returns at once, and so
            // does a re-entrant call from the same thread, because C# lock is reentrant.
            lock (_sitesConfigLock)
            {
                if (_isInitialized) {
                    return;
                }
                _isInitialized = true;
                internalInit();
            }
        }

        public override object[] getHomeState() {
            // After a restart this is the state saved by setHomeState, not the fullState that was
            // held in memory before.
            return _homeState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setHomeState(object[] state, object[] fullState) {
            // Memory keeps fullState while storage receives state, so the two can differ until the
            // next load.
            _homeState = fullState;
            saveObject("HOME_STATE", state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List getSiteConfigurations(int includeFlag) {
            // A null predicate means only the include flags filter the list.
            return getSiteConfigurations(includeFlag, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void internalInit() {
            List siteConfigurations = getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved);

            Log.fine("ConfigurationProvider initSites with " + siteConfigurations.ToString());
            _sitesConfiguration = createSitesConfiguration(siteConfigurations);
            _sitesConfiguration.sortSites(getSiteOrder());
            SaveSPConfiguration();
            resetDefaultSocialServerIfNeeded();
            setSocialServerToConfigs(getSocialServer(), com.daltedor.configurations.SocialConfiguration.ShowMySite.isTrue());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override List getSiteOrder() {
            // The base value can be null when no order has been stored.
            object order = base.getSiteOrder();
            // With no stored order, the order falls back to the current order of the sites under
            // PersistentSites (not removed, with a connection factory).
            if (((List)order) == null) {
                List siteConfigurations = getSiteConfigurations(IConfigurationProvider.PersistentSites);
                order = new ArrayList(siteConfigurations.size());
                foreach (ISiteConfiguration config in (List)siteConfigurations) {
                    ((List)order).add(config.getUniqueIdentifier());
                }
            }

            return (List)order;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void SaveSPConfiguration() {
            lock (this)
            {
                if (_inConfigChange) {
                    _delayedActions = _delayedActions | Save;
                    return;
                }
            }

            // Removed sites and sites with no connection factory are stored too, so a removed site
            // keeps its removed state across restarts.
            List configs = getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved);
            ArrayList toSave = new ArrayList(configs.size());
            HashMap data = new HashMap(configs.size());
            foreach (ISiteConfiguration config in configs) {
                if (config is SiteConfiguration) {
                    // The password and default-search flag are cleared on this new object, not on
                    // the list entry. The in-memory site therefore keeps both values while the
                    // stored copy has neither.
                    SiteConfiguration savedConfig = new SiteConfiguration((SiteConfiguration)config);
                    data.put(savedConfig.getUniqueIdentifier(), savedConfig.getEncryptedPassword());
                    savedConfig.setPassword("");
                    // The default-search flag is not stored. After a reload, this class sets it
                    // again through mergeSites from a provisioned site.
                    savedConfig.setDefaultSearchSite(false);
                    toSave.add(savedConfig);
                    continue;
                }
                // Items that are not SiteConfiguration are stored unchanged and get no entry in
                // the password map.
                toSave.add(config);
            }

            saveObject("SharePointSitesAccounts", toSave);
            saveObject("SharePointSitesData003", data);

            // Logs the list that was written, which holds the blanked passwords, at FINER.
            printSiteConfigurations(toSave, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void resetDefaultSocialServerIfNeeded() {
            if (isDisableSocialServerAutoSelection() && isDisableSocialServerAutoSelectionReadOnly()) {
                ISiteConfiguration provisionedDefaultSocialServer = getProvisionedDefaultSocialServer();

                string server = provisionedDefaultSocialServer == null ? "None" : provisionedDefaultSocialServer.getSocialNetworkingServer();
                if (JTextUtil.IsNullOrEmpty(server))
                    server = "None";

                setSocialServer(server);
            }

            string currentSocialServer = getSocialServer();
            if (hasSocialServer(currentSocialServer)) {
                List configs = getSiteConfigurations(IConfigurationProvider.PersistentSites);
                List networkingServers = SiteHelper.getSocialNetworkingServers(configs);
                if (!networkingServers.contains(currentSocialServer)) {
                    // Setting "None" first and then "" makes two setSocialServer calls, and each
                    // one that changes the value raises its own social networking change event.
                    setSocialServer("None");
                    if (networkingServers.size() == 0) {
                        setSocialServer("");
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void setSocialServerToConfigs(string socialServer, bool withMySite) {
            // The favorites list receives the My Site config of the current SitesConfiguration, so
            // this must run after any rebuild of special sites.
            _sitesConfiguration.setSocialServer(socialServer, withMySite);
            _favoriteList.setSocialServer(_sitesConfiguration.getMySiteConfig(), socialServer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setSocialServer(string server, bool asyncRaise, com.daltedor.utils.IProperties prms) {
            bool raiseAsync = asyncRaise;
            Log.fine("setSocialServer to: " + server + " prev=" + getSocialServer());
            if (getSocialServer() != null && getSocialServer().Equals(server)) {
                return;
            }

            base.setSocialServer(server);
            SiteHelper.registerAuthentication(getSelectedSocialSite(false, false), true);
            setSocialServerToConfigs(server, com.daltedor.configurations.SocialConfiguration.ShowMySite.isTrue());

            // With raiseAsync the event is raised later, when the scheduled
            // SocialNetworkingChangeJob runs. Otherwise it is raised before this method returns.
            if (raiseAsync) {
                new SocialNetworkingChangeJob(this, prms).schedule();
            } else {
                raiseSocialNetworkingChangeEvent(prms);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List printSiteConfigurations(List configs, bool isSave) {
            if (Log.isLoggable(_logLevelForSaveAndLoad)) {
                lock (this)
                {
                    try {
                        if (isSave) {
                            Log.log(_logLevelForSaveAndLoad, "=== Save Sites Configurations: " + java.lang.System.currentTimeMillis());
                        } else {
                            Log.log(_logLevelForSaveAndLoad, "=== Load Sites Configurations: " + java.lang.System.currentTimeMillis());
                        }

                        foreach (ISiteConfiguration s in configs) {
                            printSiteConfiguration(s);
                        }
                    } catch (System.Exception e) {
                        Log.log(_logLevelForSaveAndLoad, "Save Sites Configurations - exception caugth:", e);
                    }
                }
            }
            return configs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool registerKnownSite(List knownSites, ISiteConfiguration config, bool upgrading) {
            // Password verification runs only on the upgrade path from loadKnownSites, and only
            // for SiteConfiguration instances. It happens before the duplicate check, so
            // duplicates are verified too.
            if (config is SiteConfiguration && upgrading)
                ((SiteConfiguration)config).verifyNoPasswords(false);

            foreach (SiteConfiguration.AdHocConfig siteConfig in knownSites) {
                if (java.lang.String.instancehelper_equalsIgnoreCase(siteConfig.getSiteUrl(), config.getSiteUrl())) {
                    return false;
                }
            }

            knownSites.add(new SiteConfiguration.AdHocConfig(config));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void mergeSites(ISiteConfiguration provSite, ISiteConfiguration userSite, bool includeNonTransiant) {
            userSite.setProvisionedAccount(provSite);
            userSite.setProvisioningSource(provSite.getProvisioningSource());
            userSite.setSettingsProvisioned(provSite.isSettingsProvisioned());
            userSite.setReadOnlyProvisionedIntegratedSecurity(provSite.isReadOnlyProvisionedIntegratedSecurity());
            userSite.setReadOnlyProvisionedSubSitesHidden(provSite.isReadOnlyProvisionedSubSitesHidden());
            userSite.setDefaultSocialServer(provSite.isDefaultSocialServer());
            userSite.setReadOnlyProvisionedDefaultSocialServer(provSite.isReadOnlyProvisionedDefaultSocialServer());
            userSite.setDefaultSearchSite(provSite.isDefaultSearchSite());
            userSite.setReadOnlyProvisionedDefaultSearchSite(provSite.isReadOnlyProvisionedDefaultSearchSite());
            userSite.setReadOnlyProvisionedOpenInWebApps(provSite.isReadOnlyProvisionedOpenInWebApps());
            userSite.setReadOnlyProvisionedBrowserAuthentication(provSite.isReadOnlyProvisionedBrowserAuthentication());
            userSite.setReadOnlyDefaultApplicationPage(provSite.isReadOnlyDefaultApplicationPage());
            userSite.setReadOnlyProvisionedClientCertificateId(provSite.isReadOnlyProvisionedClientCertificateId());
            userSite.setReadOnly(provSite.isReadOnly());

            // on some setting we'll need to reset the values if those settings have changed, even if the site is not just been provioned
            if (includeNonTransiant) {
                // When automatic name updates are on, the name is not copied;
                // autoUpdateFriendlyName sets it from the site instead.
                if (com.daltedor.configurations.GlobalSitesConfiguration.AutomaticSiteNameUpdate.isFalse())
                    userSite.setFriendlyName(provSite.getFriendlyName());

                // the only time it could be false is if we don't know this is an i.s site.
                if (provSite.isIntegratedSecurity())
                    userSite.setIntegratedSecurity(provSite.isIntegratedSecurity());

                // Hidden subsites and open-in-web-apps are copied as they are, even when the
                // provisioned value is false. The settings below are copied only when the
                // provisioned value is true or non-empty, so a provisioned false or empty value
                // never clears the user's value.
                userSite.setSubSitesHidden(provSite.getSubSitesHidden());

                userSite.setOpenInWebApps(provSite.getOpenInWebApps());

                if (provSite.isBrowserAuthentication())
                    userSite.setBrowserAuthentication(true);

                if (JTextUtil.notEmpty(provSite.getDefaultApplicationPage())) {
                    userSite.setDefaultApplicationPage(provSite.getDefaultApplicationPage());
                }

                if (JTextUtil.notEmpty(provSite.getClientCertificateId())) {
                    userSite.setClientCertificateId(provSite.getClientCertificateId());
                }
            }

            userSite.setModified(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool fromSameProvisionSource(ISiteConfiguration config, IProvisioningSource provSource) {
            if (provSource != null && config.getProvisioningSource() != null && !java.lang.String.instancehelper_equalsIgnoreCase(config.getProvisioningSource().getId(), provSource.getId())) return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void applySort() {
            lock (this)
            {
                if (_inConfigChange) {
                    _delayedActions = _delayedActions | Sort;
                    return;
                }
            }

            if (JTextUtil.IsNullOrEmpty(getSitesSortColumnName()))
                return;

            applySort(getSitesSortColumnName(), getSitesSortColumnDirection());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void changed(ISiteConfiguration config, bool allowSync) {
            config.setModified(true);
            raiseChangeEvent((allowSync && (config.getSyncOrigin() == null || config.getSyncOrigin().isDirty())));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual bool setDefaultSocialServerIfNeeded(string socialServer) {
            if (JTextUtil.IsNullOrEmpty(socialServer) || (!JUIUtil.verifyLicense() && !JUIUtil.EMBEDDED_WINDOW)) {
                return false;
            }

            ISiteConfiguration provisionedDefaultSS = getProvisionedDefaultSocialServer();

            // With no current server, there are three outcomes. With no provisioned default and
            // auto-selection disabled, the server becomes "None" and false is returned. A
            // provisioned default that names another server leaves it unset and returns false.
            // Otherwise the given server is taken. Example: the default names "s1"; given "s2"
            // gives false, given "s1" sets it and gives true.
            if (JTextUtil.IsNullOrEmpty(getSocialServer())) {
                if (provisionedDefaultSS == null && isDisableSocialServerAutoSelection()) {
                    setSocialServer("None");
                } else if (provisionedDefaultSS != null && !socialServer.Equals(provisionedDefaultSS.getSocialNetworkingServer())) {
                } else {
                    setSocialServer(socialServer);
                    return true;
                }
            } else {
                // Once a server is set, only a read-only provisioned default naming the given
                // server replaces it; every other case keeps the current server.
                if (provisionedDefaultSS != null && provisionedDefaultSS.isReadOnlyProvisionedDefaultSocialServer()
                        && socialServer.Equals(provisionedDefaultSS.getSocialNetworkingServer())) {
                    setSocialServer(socialServer);
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void updateSiteConfiguration(ISiteConfiguration config, bool minimal, bool raiseEvent, bool forceUpdate) {

            bool isMinimalUpdate = minimal;
            bool isForceUpdate = forceUpdate;
            bool isRaiseEvent = raiseEvent;

            if (ISiteConfiguration.Properties.XPRESS.isTrue(config))
                return;

            try {
                config.setModified(false);
                if (!isMinimalUpdate) {
                    // A full update recomputes the site's social server before the change is
                    // applied; a minimal update skips this.
                    SiteHelper.updateSocialServer(config);
                }

                // updateSiteConfiguration on SitesConfiguration returns false when nothing
                // changed. Without forceUpdate the method stops there, with no save and no events.
                if (!_sitesConfiguration.updateSiteConfiguration(config) && !isForceUpdate) {
                    return;
                }

                SaveSPConfiguration();
                // Without raiseEvent the change is saved silently: no site-updated or change
                // event, and no social server check. autoUpdateFriendlyName relies on this.
                if (isRaiseEvent) {
                    onSiteUpdated(config);
                    changed(config, true);
                    setDefaultSocialServerIfNeeded(config.getSocialNetworkingServer());
                    resetDefaultSocialServerIfNeeded();
                }
            } catch (System.Exception e) {
                Log.log(Level.SEVERE, "ERROR_UPDATING_ACCOUNT", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void updateSiteConfigurationInternal(ISiteConfiguration config, bool minimal, bool allowSync) {
            if (ISiteConfiguration.Properties.XPRESS.isTrue(config))
                return;

            try {
                config.setModified(false);
                if (!minimal) {
                    SiteHelper.updateSocialServer(config);
                }

                if (!_sitesConfiguration.updateSiteConfiguration(config)) {
                    return;
                }

                SaveSPConfiguration();
                onSiteUpdated(config);
                changed(config, allowSync);
                setDefaultSocialServerIfNeeded(config.getSocialNetworkingServer());
                resetDefaultSocialServerIfNeeded();
            } catch (System.Exception e) {
                Log.log(Level.SEVERE, "ERROR_UPDATING_ACCOUNT", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool autoUpdateFriendlyName(ISiteConfiguration config, ContentSite site, bool isTemp) {
            if (site == null) {
                return false;
            }

            if (ISiteConfiguration.Properties.XPRESS.isTrue(config)) {
                config.setFriendlyName(site.getName());
                return true;
            }

            // OneDrive sites, and any site when automatic name updates are off, keep their current
            // name.
            if (config.isAnyOneDriveSite() || com.daltedor.configurations.GlobalSitesConfiguration.AutomaticSiteNameUpdate.isFalse()) {
                return false;
            }

            string rootSiteName = site.getRootSite().getName();
            if (rootSiteName.Equals(config.getFriendlyName())) {
                return false;
            }

            // When not temporary, the stored entry is updated through a clone as a minimal, silent
            // update. With isTemp only the passed object changes, and nothing is saved.
            if (!isTemp) {
                ISiteConfiguration updatedConfig = (ISiteConfiguration)config.clone();
                updatedConfig.setFriendlyName(rootSiteName);
                updateSiteConfiguration(updatedConfig, true, false, false);
            }

            // The caller's object is renamed too, so it agrees with the stored entry.
            config.setFriendlyName(rootSiteName);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printSiteConfiguration(ISiteConfiguration s)
        {
            java.lang.StringBuilder toPrint = new java.lang.StringBuilder();
            toPrint.append(JTextUtil.NewLine);
            toPrint.append("Name: " + JTextUtil.nullToEmpty(s.getFriendlyName()) + JTextUtil.NewLine);
            toPrint.append("URL : " + JTextUtil.nullToEmpty(s.getSiteUrl()) + JTextUtil.NewLine);
            toPrint.append("Orig: " + JTextUtil.nullToEmpty(s.getOriginalUrl()) + JTextUtil.NewLine);

            toPrint.append("ID  : " + JTextUtil.nullToEmpty(s.getUniqueIdentifier()) + JTextUtil.NewLine);
            toPrint.append("Sync: " + JTextUtil.nullToEmpty(syncOriginToString(s.getSyncOrigin())) + JTextUtil.NewLine);
            toPrint.append("User: " + JTextUtil.nullToEmpty(s.getUsername()) + JTextUtil.NewLine);
            toPrint.append("Auth: " + JTextUtil.nullToEmpty((object)s.getAuthenticationType()) + JTextUtil.NewLine);
            toPrint.append("Hidden: " + JTextUtil.nullToEmpty((object)java.lang.Boolean.valueOf(s.isHidden())) + JTextUtil.NewLine);
            toPrint.append("ForceRemove: " + JTextUtil.nullToEmpty((object)java.lang.Boolean.valueOf(s.isForceRemoved())) + JTextUtil.NewLine);
            toPrint.append("Prov key: " + JTextUtil.nullToEmpty(ISiteConfiguration.Properties.SHAREPOINT_PROVISIONED.getString(s)) + JTextUtil.NewLine);
            toPrint.append("IsProvisionedAccount: " + java.lang.Boolean.toString(s.isProvisionedAccount()) + JTextUtil.NewLine);
            toPrint.append("========================" + JTextUtil.NewLine);

            Log.log(_logLevelForSaveAndLoad, toPrint.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string syncOriginToString(SyncOrigin so)
        {
            if (so == null)
            {
                return "No sync origin";
            }

            java.lang.StringBuilder sb = new java.lang.StringBuilder();
            sb.append(JTextUtil.nullToEmpty(so.getSocialServer()));
            sb.append(":");
            sb.append(JTextUtil.nullToEmpty(so.getGroup()));
            sb.append(":");
            sb.append(JTextUtil.nullToEmpty(so.getId()));
            return sb.ToString();
        }

        /// <summary>
        /// Returns the first site under PersistentSites marked as default social server, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ISiteConfiguration getProvisionedDefaultSocialServer() {
            List configs = getSiteConfigurations(IConfigurationProvider.PersistentSites);
            // The test is the isDefaultSocialServer flag alone, which mergeSites copies from
            // provisioned sites. When several sites carry it, the earliest in list order wins.
            foreach (ISiteConfiguration config in configs) {
                if (config.isDefaultSocialServer()) {
                    return config;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setSocialServer(string server) {
            setSocialServer(server, true, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void inConfigurationChange(bool on) {
            bool isEnterConfig = on;
            if (isEnterConfig == _inConfigChange) {
                return;
            }

            int delayedActions = 0;
            lock (this)
            {
                _inConfigChange = isEnterConfig;
                delayedActions = _delayedActions;
                _delayedActions = 0;
            }

            // On exit, a deferred sort runs before a deferred save. Example: mask 17 gives 17 & 16
            // > 0, so sort, then 17 & 1 > 0, so save.
            if (!isEnterConfig) {
                if ((delayedActions & Sort) > 0) {
                    applySort();
                }
                if ((delayedActions & Save) > 0) {
                    SaveSPConfiguration();
                }
            }

            // Change events are enabled again only after the deferred actions have run, so the
            // change event raised by setSiteOrder during a deferred sort occurs while events are
            // still disabled.
            setChangeEventsEnabled(!isEnterConfig);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void updateSiteConfiguration(ISiteConfiguration config, bool minimal) {
            // Uses the event-raising, non-forced form of the full update.
            updateSiteConfiguration(config, minimal, true, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void removeSiteConfiguration(ISiteConfiguration config) {
            try {
                // The removed flag is read before the call below, because that call can change the
                // site's state.
                bool removed = config.isRemoved();

                // The removal call runs before removed is tested, so an already-removed site is
                // still passed to SitesConfiguration, but nothing is saved and no events follow.
                if (!_sitesConfiguration.removeSiteConfiguration(config.getUniqueIdentifier()) || removed) {
                    return;
                }
                SaveSPConfiguration();
                onSiteRemoved(config);
                changed(config, true);
                resetDefaultSocialServerIfNeeded();
                SiteHelper.unregisterAuthentication(config);
            } catch (System.Exception e) {
                Log.log(Level.SEVERE, "ERROR_UPDATING_CONFIGURATION", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool addSiteConfiguration(ISiteConfiguration config) {
            // contains relies on the sites' equals, so the usage log runs only for a site that is
            // not already present, removed ones included.
            if (!getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved).contains(config)) {
                // the site doesn't already exist, we need to log it.
                UsageLogManager.logActivity(
                    (!config.isSharepointOnline() || !config.isBrowserAuthentication()) ? UsageInfo.AddNewSite : UsageInfo.AddCloud,
                    config.getSiteUrl(), config.getActualUsername(), config.getFriendlyName(), null);
            }

            // The social server is computed before the limit check, so it is set on config even
            // when the site is then rejected.
            SiteHelper.updateSocialServer(config);

            // Removed sites are passed too, but canAddSite counts only visible
            // sites with a connection factory.
            if (!canAddSite(getSiteConfigurations(IConfigurationProvider.PersistentSitesWithRemoved))) {
                Log.log(Level.SEVERE, JTextUtil.format("Only one site is allowed. The site '{0}' cannot be added.", config.getSiteUrl()));
                return false;
            }

            if (!_sitesConfiguration.addSiteConfiguration(config)) {
                return false;
            }

            try {
                // Inside setSiteConfigurations, the sort and the save here are deferred until the
                // configuration change ends.
                applySort();
                changed(config, true);
                setDefaultSocialServerIfNeeded(config.getSocialNetworkingServer());
                SaveSPConfiguration();
            } catch (System.Exception e) {
                Log.log(Level.SEVERE, "ERROR_UPDATING_CONFIGURATION", e);
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setSiteOrder(List siteOrder) {
            // getSiteOrder may build a default order from the current sites, so an equal new order
            // returns without raising an event.
            if (JColl.equalsWithOrder(getSiteOrder(), siteOrder)) {
                return;
            }

            // The in-memory list is sorted first, then the order is stored through the base class,
            // and a change event is raised without sync.
            _sitesConfiguration.sortSites(siteOrder);
            base.setSiteOrder(siteOrder);
            raiseChangeEvent(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void updateSocialServerIfNeeded() {
            // Stops at the first persistent site whose server setDefaultSocialServerIfNeeded
            // accepts; list order decides which site wins.
            List configs = getSiteConfigurations(IConfigurationProvider.PersistentSites);

            foreach (ISiteConfiguration config in configs) {
                if (setDefaultSocialServerIfNeeded(config.getSocialNetworkingServer()))
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setSiteConfigurations(List newConfigs, List baseList) {
            if (Log.isLoggable(Level.FINE)) {
                Log.log(Level.FINE, JTextUtil.format("Settings site list to {0}.", newConfigs.ToString()));
            }

            // Change events are disabled here and saves and sorts deferred until the closing call
            // at the end.
            inConfigurationChange(true);

            HashMap prevConfigs = new HashMap();
            ISiteConfiguration[] currConfigs = _sitesConfiguration.getSiteConfigurations();

            foreach (ISiteConfiguration config in ((List)baseList)) {
                prevConfigs.put(config.getUniqueIdentifier(), config);
            }

            ArrayList siteOrder = new ArrayList(newConfigs.size());
            Iterator iter = newConfigs.iterator(); // Defined here because we use it to remove elements inside the for loop
            while (iter.hasNext()) {
                ISiteConfiguration site = (ISiteConfiguration)(iter.next());
                // Make sure we don't have modified flag on - this is intended as 'new' list.
                string id = site.getUniqueIdentifier();
                // Matching is by unique identifier. A site with the same id is kept and updated
                // only when its modified flag is set, which mergeSites sets.
                if (prevConfigs.containsKey(id)) {
                    // this site was in previous config, just move it to a new map / list
                    if (site.isModified()) {
                        updateSiteConfiguration(site, true);
                    }
                    prevConfigs.remove(id);
                    iter.remove();
                } else {
                    // A new id that equals a current site under itemEquals replaces it: the
                    // current site is removed and its id dropped from the previous map, so the
                    // loop below does not remove it a second time.
                    ISiteConfiguration currentConfig = (ISiteConfiguration)JColl.find(currConfigs, JPred.itemEquals(site));
                    if (currentConfig != null) {
                        prevConfigs.remove(currentConfig.getUniqueIdentifier());
                        removeSiteConfiguration(currentConfig);
                    }
                }
                // The modified flag is cleared on every entry, including those still waiting in
                // newConfigs to be added.
                site.setModified(false);
                siteOrder.add(id);
            }

            // Previous sites whose ids did not appear in newConfigs are removed; each removal
            // defers its save to the end of the configuration change.
            Iterator iterSites = prevConfigs.values().iterator();
            while (iterSites.hasNext()) {
                //delete this site - it's not in the new list.
                ISiteConfiguration config = (ISiteConfiguration)(iterSites.next());
                removeSiteConfiguration(config);
            }

            // add new sites - flag only for updating social server.
            Iterator iterNewConfigs = newConfigs.iterator();
            while (iterNewConfigs.hasNext()) {
                ISiteConfiguration config = (ISiteConfiguration)(iterNewConfigs.next());
                // Each remaining site is tagged with SiteSource Manual before it is added. If the
                // one-site limit rejects it, addSiteConfiguration logs and returns false, but its
                // id is still in siteOrder.
                addSiteConfiguration(config.setProperty(ISiteConfiguration.Properties.SiteSource, ISiteConfiguration.Source.Manual.ToString()));
            }

            // applySort here only records the Sort bit, because the configuration change is still
            // open. It runs inside inConfigurationChange(false). setSiteOrder runs immediately.
            if (JTextUtil.notEmpty(getSitesSortColumnName())) {
                applySort();
            } else {
                // the resulting siteOrder should be the same as in newConfigs, but we will use our result list instead,
                // this way if we have a problem, we will use the current siteConfigs to create an appropriate siteOrder
                setSiteOrder(siteOrder);
            }

            // Runs before the configuration change closes, so its social server changes see the
            // reconciled list.
            updateSocialServerIfNeeded();

            inConfigurationChange(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List getSiteConfigurations(int includeFlag, Predicate predicate) {
            /*
             * since we might me adding  'integrated' sites to our list, we must first create
             * a list of new objects (which can have changed). otherwise we'll mess up
             * the sitesConfiguration.
             */
            List ret = JColl.select(_sitesConfiguration.getSiteConfigurations(), new SiteConfigurationFilter(this, predicate, includeFlag));

            ISiteConfiguration offline = _sitesConfiguration.getOfflineConfig();

            // My Site (WithMySite) and the offline site (WithOfflineSite) are appended after the filtered sites.
            // The predicate applies to them too.
            if ((includeFlag & IConfigurationProvider.WithMySite) > 0 && isMySiteDisplayed())
                if (predicate == null || predicate.evaluate(getMySiteConfig()))
                    ret.add(getMySiteConfig());

            if ((includeFlag & IConfigurationProvider.WithOfflineSite) > 0 && offline != null)
                if (predicate == null || predicate.evaluate(offline))
                    ret.add(offline);

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isMySiteDisplayed() {
            return _sitesConfiguration.isMySiteDisplayed();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ISiteConfiguration getMySiteConfig() {
            return _sitesConfiguration.getMySiteConfig();
        }

        /// <summary>
        /// A new SitesConfiguration is built and its special sites reset before it replaces
        /// _sitesConfiguration, so the field moves straight from the old list to the fully rebuilt
        /// one. The favorites are then reset to the new My Site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void resetMySiteConfigs(string server, bool isIncluded) {
            bool include = isIncluded;
            lock (_sitesConfigLock)
            {
                var oldSitesConfiguration = createSitesConfiguration(getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved));
                oldSitesConfiguration.resetSpecialSites(server, include);
                _sitesConfiguration = oldSitesConfiguration;
                _favoriteList.resetSpecialFavorites(_sitesConfiguration.getMySiteConfig());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override ISiteConfiguration createSiteConfiguration() {
            return SiteConfiguration.NewSiteConfiguration();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LONG getExternalListenerHandle() {
            return new ExtLONG(0L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ISiteConfiguration getProvisionedDefaultSearchSite() {
            List configs = getSiteConfigurations(IConfigurationProvider.PersistentSites);
            foreach (ISiteConfiguration config in configs) {
                if (config.isDefaultSearchSite()) {
                    return config;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void addProvisionedSites(List provisionedSites, IProvisioningSource provSource) {
            List mergedSites = mergeProvisionedSites(provisionedSites, provSource);
            setSiteConfigurations(mergedSites, getSiteConfigurations(IConfigurationProvider.AllPersistentSitesWithRemoved));
            // The configuration change has already run any deferred save, so this writes the final
            // list once more.
            SaveSPConfiguration();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void clearKnownSites() {
            lock (this)
            {
                _knownSites.clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isKnownSite(string url, bool testAdHocSharing) {
            lock (this)
            {
                foreach (SiteConfiguration.AdHocConfig knownSite in _knownSites) {
                    if (JFileUtil.urlStartsWith(knownSite.getSiteUrl(), JWebUtil.getTopLevelSiteURL(url))) {
                        if (!testAdHocSharing || knownSite.supportsAdHocSharing(JFileUtil.urlStartsWith(url, knownSite.getSiteUrl()))) {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void registerKnownSite(ISiteConfiguration config) {
            lock (this)
            {
                if (registerKnownSite(_knownSites, config, false)) {
                    saveObject("SharePointKnownSites", _knownSites.toArray(new SiteConfiguration.AdHocConfig[0]));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ISiteConfiguration getOfflineSiteConfig() {
            return _sitesConfiguration.getOfflineConfig();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isPersonalSite(ISiteConfiguration config) {
            return config.Equals(getMySiteConfig());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ISiteConfiguration findSiteConfiguration(string siteURL, int includeFlags) {
            // The lookup uses the list built from includeFlags, so My Site and the offline site
            // are searched only when those flags are included.
            List configs = getSiteConfigurations(includeFlags);
            ISiteConfiguration config = SitesConfiguration.findSiteConfiguration(siteURL, configs);
            // DefaultToSocialServer allows a temporary configuration on the selected social site when no stored
            // site matches. It is not added to the list.
            if (config == null && (includeFlags & IConfigurationProvider.DefaultToSocialServer) != 0 && NavigationConfiguration.AllowDefaultToSocialServer.isTrue()) {
                config = SiteConfiguration.createTempConfiguration(getSelectedSocialSite(true, false), siteURL);
            }
            return config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void applySort(string sortColumnName, string sortColumnDirection) {
            // Only sites under PersistentSites are sorted. The resulting order is stored through
            // setSiteOrder.
            List sitesList = getSiteConfigurations(IConfigurationProvider.PersistentSites);
            applySort(sitesList, sortColumnName, sortColumnDirection);
            // The sorted list is reduced to unique identifiers. setSiteOrder then re-sorts
            // SitesConfiguration and stores the order, and does nothing if the order is unchanged.
            setSiteOrder(JColl.collect(sitesList, new UniqueIdentifierTransformer()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void applySort(List sitesList, string sortColumnName, string sortColumnDirection) {
            // A direction of "Descending", ignoring case, reverses the comparator; other direction
            // strings sort ascending. The list is sorted in place.
            if (java.lang.String.instancehelper_equalsIgnoreCase(sortColumnDirection, "Descending")) {
                java.util.Collections.sort(sitesList, java.util.Collections.reverseOrder(new SiteConfigurationComparator(sortColumnName)));
            } else {
                java.util.Collections.sort(sitesList, new SiteConfigurationComparator(sortColumnName));
            }
        }

        /// <summary>
        /// Forwards only ShowMySite changes, found by reference comparison, and reads the setting's
        /// current value when the change arrives.
        /// </summary>
        private sealed class ShowMySiteListener : java.lang.Object, ISettingChangeListener
        {
            private readonly ConfigurationProvider _provider;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ShowMySiteListener(ConfigurationProvider provider) {
                _provider = provider;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void OnChange(ISettingsEnum setting) {
                if (object.ReferenceEquals(setting, com.daltedor.configurations.SocialConfiguration.ShowMySite))
                    _provider.onShowMySiteChanged(com.daltedor.configurations.SocialConfiguration.ShowMySite.isTrue());
            }
        }

        /// <summary>
        /// Raises the social networking change event with the given properties when the scheduled
        /// job runs; setSocialServer schedules it when asyncRaise is set.
        /// </summary>
        private sealed class SocialNetworkingChangeJob : SecondJob
        {
            private readonly ConfigurationProvider _provider;
            private readonly IProperties _properties;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SocialNetworkingChangeJob(ConfigurationProvider provider, IProperties properties) {
                _provider = provider;
                _properties = properties;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void run() {
                _provider.raiseSocialNetworkingChangeEvent(_properties);
            }
        }

        /// <summary>
        /// Include flag bits: PersistentSites stored sites, WithRemovedSites also removed, AllSiteFactories also sites with no connection
        /// factory, NavigableSitesOnly drops the selected social site when it is hidden from navigation.
        /// </summary>
        private sealed class SiteConfigurationFilter : java.lang.Object, Predicate
        {
            private readonly ConfigurationProvider _provider;
            private readonly Predicate _predicate;
            private readonly int _includeFlag;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SiteConfigurationFilter(ConfigurationProvider provider, Predicate predicate, int includeFlag) {
                _provider = provider;
                _predicate = predicate;
                _includeFlag = includeFlag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool evaluate(object obj) {
                // A non-ISiteConfiguration object makes this cast throw.
                ISiteConfiguration item = (ISiteConfiguration)obj;

                if (_predicate != null && !_predicate.evaluate(item)) {
                    return false;
                }

                // Example: with the flags PersistentSites only, a removed site is rejected here;
                // adding WithRemovedSites lets it pass this check.
                if ((_includeFlag & IConfigurationProvider.WithRemovedSites) == 0 && item.isRemoved()) {
                    return false;
                }

                if ((_includeFlag & IConfigurationProvider.AllSiteFactories) == 0 && ContentSiteConnection.getFactory(item.getServerType()) == null) {
                    return false;
                }

                // This check applies only when HideSocialFromNavigation is on, and only to the
                // site equal to the currently selected social site.
                if ((_includeFlag & IConfigurationProvider.NavigableSitesOnly) != 0 && com.daltedor.configurations.SocialConfiguration.HideSocialFromNavigation.isTrue()
                        && item.Equals(_provider.getSelectedSocialSite(true, false))) {
                    return false;
                }

                // Without PersistentSites no stored site passes, so WithMySite or WithOfflineSite alone give only My Site or
                // the offline site.
                return (_includeFlag & IConfigurationProvider.PersistentSites) > 0;
            }
        }

        /// <summary>
        /// Maps each site to its unique identifier, which is the form that setSiteOrder expects.
        /// </summary>
        private sealed class UniqueIdentifierTransformer : java.lang.Object, Transformer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public object transform(object obj) {
                return ((ISiteConfiguration)obj).getUniqueIdentifier();
            }
        }

        /// <summary>
        /// Column names are matched ignoring case. "URL" compares site URLs and "SubSites" compares
        /// hidden-subsite flags; any other name, including an empty one, compares friendly names,
        /// all ignoring case.
        /// </summary>
        public class SiteConfigurationComparator : java.lang.Object, java.util.Comparator
        {
            private string _columnName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SiteConfigurationComparator(string columnName) {
                _columnName = columnName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int compare(object o1, object o2) {
                ISiteConfiguration site1 = (ISiteConfiguration)o1;
                ISiteConfiguration site2 = (ISiteConfiguration)o2;

                if (java.lang.String.instancehelper_equalsIgnoreCase(_columnName, "URL")) {
                    return java.lang.String.instancehelper_compareToIgnoreCase(site1.getSiteUrl(), site2.getSiteUrl());
                }

                if (java.lang.String.instancehelper_equalsIgnoreCase(_columnName, "SubSites")) {
                    // Sites with visible subsites (false) sort before those with hidden subsites
                    // (true). For example, true against false gives 1.
                    return (site1.getSubSitesHidden() == site2.getSubSitesHidden()) ? 0 : (site1.getSubSitesHidden() ? 1 : -1);
                }

                return java.lang.String.instancehelper_compareToIgnoreCase(site1.getFriendlyName(), site2.getFriendlyName());
            }

            /// <summary>
            /// These methods pass the interface's default Comparator methods through to this
            /// comparator.
            /// </summary>
            public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
            public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
            public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
            public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
            public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
        }
        #endregion
    }
}
