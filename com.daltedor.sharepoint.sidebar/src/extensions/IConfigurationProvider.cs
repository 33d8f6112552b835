/*
 * Declares the contract for the sidebar's configuration store. It hands out, finds, adds, updates
 * and removes site configurations, and it exposes the provisioned favorites, branding, email,
 * upload, UI and social settings. It also keeps small pieces of view state such as the sort
 * column, the people view height and status, and notification times, and it lets java.beans
 * PropertyChangeListener objects subscribe to changes. The int constants are single-bit site flags
 * with named unions, and a nested mirror class repeats every constant. Because it extends the
 * persistent preference provider, an implementation also serves as a preference store.
 */
using System;
using ikvm.@internal;
using com.daltedor.social;

namespace com.daltedor.sharepoint.sidebar.extensions {
    /// <summary>
    /// The attribute names the Java interface this type implements, which is the same base
    /// interface declared on the next line, so the two have to change together.
    /// </summary>
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.social.IPersistentPreferenceProvider"})]
    public interface IConfigurationProvider : global::com.daltedor.social.IPersistentPreferenceProvider
    {
        // Each of the five string constants holds its own identifier as its text. String
        // comparisons see only the text, so renaming an identifier alone changes nothing at run
        // time.
        public const string EVENT_CONFIGURATIONS_LIST_CHANGED = "EVENT_CONFIGURATIONS_LIST_CHANGED";
        public const string EVENT_SOCIALNETWROKING_CHANGED = "EVENT_SOCIALNETWROKING_CHANGED";
        public const string EVENT_VISIBLE_COLUMNS_CHANGED = "EVENT_VISIBLE_COLUMNS_CHANGED";
        public const string PROPERTIES_HEIGHT_CHANGED = "PROPERTIES_HEIGHT_CHANGED";
        public const string PARAM_RUN_EVENT_DIRECTLY = "PARAM_RUN_EVENT_DIRECTLY";
        // The single flags are distinct powers of two from 1 to 256, so any OR of them keeps each
        // member recoverable with a bitwise AND. For example, (AllSites & WithRemovedSites) != 0
        // because 15 & 8 = 8.
        public const int PersistentSites = 1;
        public const int WithMySite = 2;
        public const int WithOfflineSite = 4;
        public const int WithRemovedSites = 8;
        public const int NavigableSitesOnly = 16;
        public const int AllSiteFactories = 32;
        public const int DefaultToSocialServer = 64;
        public const int DefaultSearchSite = 128;
        public const int KnownSites = 256;
        // This and the following constants are unions of the single flags above:
        // persistent sites plus removed sites.
        public const int PersistentSitesWithRemoved = PersistentSites | WithRemovedSites;
        // The personal site and the offline site, without PersistentSites.
        public const int NotSyncedSites = WithMySite | WithOfflineSite;
        // Persistent, removed and all site factories.
        public const int AllPersistentSitesWithRemoved = PersistentSites | WithRemovedSites | AllSiteFactories;
        // Persistent sites restricted to navigable ones.
        public const int NavigablePersistentSites = PersistentSites | NavigableSitesOnly;
        // NavigableOnlineSites without the DefaultToSocialServer bit.
        public const int NavigableOnlineSitesWithoutDefault = PersistentSites | WithMySite | NavigableSitesOnly;
        // The navigable online sites, defaulting to the social server.
        public const int NavigableOnlineSites = NavigableOnlineSitesWithoutDefault | DefaultToSocialServer;
        // AllSites below adds removed sites. DefaultSearchSite and
        // KnownSites appear in no union.
        public const int VisibleSites = PersistentSites | WithMySite | WithOfflineSite;
        // Worked values of the unions: PersistentSitesWithRemoved is 9, NotSyncedSites 6,
        // AllPersistentSitesWithRemoved 41, NavigablePersistentSites 17,
        // NavigableOnlineSitesWithoutDefault 19, NavigableOnlineSites 83 and VisibleSites 7. This
        // one is 1|2|4|8 = 15, which sets every bit up to WithRemovedSites and none above it.
        public const int AllSites = VisibleSites | WithRemovedSites;
        // Mirror of every interface constant, hidden from Java by HideFromJavaAttribute. Each
        // value repeats the outer one, so a change to a flag or an event text has to be made in
        // both places or the two copies disagree.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public static class __Fields
        {
            public const string EVENT_CONFIGURATIONS_LIST_CHANGED = "EVENT_CONFIGURATIONS_LIST_CHANGED";
            public const string EVENT_SOCIALNETWROKING_CHANGED = "EVENT_SOCIALNETWROKING_CHANGED";
            public const string EVENT_VISIBLE_COLUMNS_CHANGED = "EVENT_VISIBLE_COLUMNS_CHANGED";
            public const string PROPERTIES_HEIGHT_CHANGED = "PROPERTIES_HEIGHT_CHANGED";
            public const string PARAM_RUN_EVENT_DIRECTLY = "PARAM_RUN_EVENT_DIRECTLY";
            public const int PersistentSites = 1;
            public const int WithMySite = 2;
            public const int WithOfflineSite = 4;
            public const int WithRemovedSites = 8;
            public const int NavigableSitesOnly = 16;
            public const int AllSiteFactories = 32;
            public const int DefaultToSocialServer = 64;
            public const int DefaultSearchSite = 128;
            public const int KnownSites = 256;
            /// <summary>
            /// These unions are built from this class's own flags, because name lookup inside the
            /// nested class finds its members first, so they follow a flag changed here even if the
            /// outer copy is not.
            /// </summary>
            public const int PersistentSitesWithRemoved = PersistentSites | WithRemovedSites;
            public const int NotSyncedSites = WithMySite | WithOfflineSite;
            public const int AllPersistentSitesWithRemoved = PersistentSites | WithRemovedSites | AllSiteFactories;
            public const int NavigablePersistentSites = PersistentSites | NavigableSitesOnly;
            public const int NavigableOnlineSitesWithoutDefault = PersistentSites | WithMySite | NavigableSitesOnly;
            public const int NavigableOnlineSites = NavigableOnlineSitesWithoutDefault | DefaultToSocialServer;
            public const int VisibleSites = PersistentSites | WithMySite | WithOfflineSite;
            public const int AllSites = VisibleSites | WithRemovedSites;
        }
        // SignatureAttribute keeps the Java generic type: the returned raw java.util.List holds
        // ISiteConfiguration elements, so items need a cast when read.
        [global::IKVM.Attributes.SignatureAttribute("(I)Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
        global::java.util.List getSiteConfigurations(int arg0);
        // Returns the same list type as the one-argument overload; per the attribute, the
        // Predicate is typed over ISiteConfiguration, so the filter is given site configurations.
        [global::IKVM.Attributes.SignatureAttribute("(ILcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;)Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
        global::java.util.List getSiteConfigurations(int arg0, global::com.daltedor.common.collections.Predicate arg1);
        global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList getFavoriteList();
        BrandingConfigurationProvisioned getBrandingConfiguration();
        GlobalSitesConfiguration getGlobalSitesConfiguration();
        global::com.daltedor.configurations.EmailConfiguration getEmailConfiguration();
        UploadConfiguration getUploadConfiguration();
        // This setSocialServer takes the server string, a bool and an IProperties bag, while the
        // ISidebarInternal version takes only the string.
        string getSocialServer();
        bool hasStandaloneWindow();
        // loadObject and saveObject pair on a string key and carry an untyped object, so the
        // reader has to know which type was stored under each key.
        global::System.Object loadObject(string arg0);
        void saveObject(string arg0, global::System.Object arg1);
        void setSocialServer(string arg0, bool arg1, global::com.daltedor.utils.IProperties arg2);
        bool isShowHeaderMappingTip();
        bool isShowRatingTip();
        ISiteConfiguration createSiteConfiguration();
        ISiteConfiguration findSiteConfiguration(string arg0, int arg1);
        bool addSiteConfiguration(ISiteConfiguration arg0);
        global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder getFavoritesRoot();
        global::com.daltedor.sharepoint.sidebar.favorites.ISuggestionManager getSuggestionManager();
        ISiteConfiguration getSelectedSocialSite(bool arg0, bool arg1);
        bool isKnownSite(string arg0, bool arg1);
        ISiteConfiguration getProvisionedDefaultSearchSite();
        bool siteExists(ISiteConfiguration arg0);
        // This is the two-argument overload; a four-argument one further down takes two more
        // bools.
        void updateSiteConfiguration(ISiteConfiguration arg0, bool arg1);
        MainPageSupportEmail getMainPageSupportEmail();
        ISiteConfiguration getProvisionedDefaultSocialServer();
        bool isDisableSocialServerAutoSelection();
        bool isDisableSocialServerAutoSelectionReadOnly();
        // Takes two object arrays, while getHomeState at the end returns a single array.
        void setHomeState(global::System.Object[] arg0, global::System.Object[] arg1);
        UIConfiguration getUIConfiguration();
        bool ifDisableCustomCredentials();
        SocialConfiguration getSocialConfiguration();
        global::com.daltedor.sharepoint.view.ListVisibleColumns getListVisibleColumns();
        void raiseVisibleColumnsChanged();
        void removeSiteConfiguration(ISiteConfiguration arg0);
        void updateSocialServerIfNeeded();
        bool autoUpdateFriendlyName(ISiteConfiguration arg0, global::com.daltedor.contentlibrary.ContentSite arg1, bool arg2);
        void reloadSitesList();
        // Both arguments are lists of ISiteConfiguration per the attribute and share one type, so
        // swapping them still compiles; keep the argument order that existing callers use.
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;)V")]
        void setSiteConfigurations(global::java.util.List arg0, global::java.util.List arg1);
        void setChangeEventsEnabled(bool arg0);
        void addChangeListener(global::java.beans.PropertyChangeListener arg0);
        void removeChangeListener(global::java.beans.PropertyChangeListener arg0);
        void setUIConfiguration(UIConfiguration arg0);
        bool supportsPromptAuthentication();
        global::com.daltedor.sharepoint.sidebar.plugins.builtin.OpenWebdavBehavior getOpenWebdavBehavior();
        bool hasProvisionedSites();
        ISiteConfiguration getOfflineSiteConfig();
        void updateSiteConfiguration(ISiteConfiguration arg0, bool arg1, bool arg2, bool arg3);
        global::com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScopeList getSearchScopeList();
        void checkLicense(ISiteConfiguration arg0, global::com.daltedor.common.RunnableWithArgument arg1);
        void assertLicense(ISiteConfiguration arg0);
        global::com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration getLogDeliveryConfiguration();
        global::com.daltedor.sharepoint.sidebar.favorites.IFavorite getStoredLocation();
        SearchHistory getSearchHistory();
        void setStoredLocation(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite arg0);
        // Returns an SWT internal LONG handle wrapper rather than a plain number.
        global::org.eclipse.swt.@internal.LONG getExternalListenerHandle();
        // Per the attribute, the list holds strings.
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Ljava/lang/String;>;)V")]
        void setSiteOrder(global::java.util.List arg0);
        bool isMySiteDisplayed();
        bool isCallUpgrade();
        // People view height and status come as get/set pairs, with a separate value kept for the
        // non-minimized status.
        int getPeopleFullViewHeight();
        void setPeopleFullViewHeight(int arg0);
        int getPeopleViewStatus();
        void setPeopleViewStatus(int arg0);
        int getPeopleViewStatusNonMinimized();
        void setPeopleViewStatusNonMinimized(int arg0);
        // This setter returns a bool, unlike every other setter in this interface, which returns
        // void.
        bool setIsDelayingInitialization(bool arg0);
        bool getIsDelayingInitialization();
        // Sort column name and direction come back as two separate strings; applySort also takes
        // two strings.
        System.String getSitesSortColumnName();
        System.String getSitesSortColumnDirection();
        void init();
        // Both the key and the value are plain strings, unlike loadObject and saveObject, which
        // carry objects.
        void setProperty(string arg0, string arg1);
        string getProperty(string arg0);
        // Per the attribute, the list holds ISiteConfiguration. One IProvisioningSource goes with
        // the whole batch rather than with each site.
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;Lcom/daltedor/sharepoint/sidebar/provisioning/IProvisioningSource;)V")]
        void addProvisionedSites(global::java.util.List arg0, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource arg1);
        void saveSuggestionManager(global::com.daltedor.sharepoint.sidebar.favorites.ISuggestionManager arg0);
        void clearKnownSites();
        void registerKnownSite(ISiteConfiguration arg0);
        bool isPersonalSite(ISiteConfiguration arg0);
        void applySort(System.String arg0, System.String arg1);
        // Each of the two notification timestamps is written as a long but read back as a string,
        // so convert the text before comparing times.
        System.String getObvaroNotificationsLastCheckTime();
        void setObvaroNotificationsLastCheckTime(long arg0);
        string getLastNotificationTime();
        void setLastNotificationTime(long arg0);
        // Read notification ids travel as one string, not as a list.
        string getReadNotificationIds();
        void setReadNotificationIds(string str);
        global::System.Object[] getHomeState();
    }
}
