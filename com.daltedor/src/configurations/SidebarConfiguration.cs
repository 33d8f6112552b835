/*
 * Declares the sidebar's settings as static instances of this class. Create makes a top-level
 * entry from a name and, optionally, a value; PropCreate derives an entry from an existing one;
 * most entries are finished with Cache(). Listeners attach to the shared Change event through
 * addHandler and detach through removeHandler. Static field initializers run in textual order, and
 * a few values are computed from entries declared earlier, so the order of those fields matters.
 * Enum helpers such as SidebarDockPosition, OpenDocumentsMode, SidebarStateBehavior and
 * StartPageEnum read their values from fields here.
 */
using System.Web;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
    public class SidebarConfiguration : BaseConfigurationElement<SidebarConfiguration>
    {
        /// <summary>
        /// Subscribes the listener's OnChange to the Change event reached through this class. Each
        /// call adds one more subscription, so registering the same listener twice delivers every
        /// change to it twice.
        /// </summary>
        public static void addHandler(ISettingChangeListener handler)
        {
            SidebarConfiguration.Change += handler.OnChange;
        }

        /// <summary>
        /// Removal matches by delegate target and method, so only the listener instance passed to
        /// addHandler is detached, and one call removes one subscription.
        /// </summary>
        public static void removeHandler(ISettingChangeListener handler)
        {
            SidebarConfiguration.Change -= handler.OnChange;
        }


        public static readonly SidebarConfiguration GdiCompatible =
          Create("GDICompatible")
              .Cache();

        public static readonly SidebarConfiguration Language = 
            Create("Language")
                .Cache();

        public static readonly SidebarConfiguration FabricIconsColor =
        Create("FabricIconsColor", 0L)
            .Cache();


        public static readonly SidebarConfiguration FabricIconsInLightMode =
        Create("FabricIconsInLightMode", true)
            .Cache();

        public static readonly SidebarConfiguration UseThemeColor =
        Create("UseThemeColor", true)
            .Cache();


        public static readonly SidebarConfiguration UITheme =
        Create("UITheme")
            .Cache();

        public static readonly SidebarConfiguration UseCompositedExStyle =
        Create("UseCompositedExStyle", true)
            .Cache();


        public static readonly SidebarConfiguration UseFullRedrawMode =
        Create("UseFullRedrawMode", false)
            .Cache();

        public static readonly SidebarConfiguration HideAdHocShareSection =
        Create("HideAdHocShareSection")
            .Cache();

        public static readonly SidebarConfiguration HideLanguagesSection =
        Create("HideLanguagesSection")
            .Cache();

        public static readonly SidebarConfiguration MaxRecommendedSidebars =
        Create("MaxRecommendedSidebars")
            .Cache();

        /// <summary>
        /// 0x7FFFFFFFFFFFFFFF is long.MaxValue, unlike the 1500 given to RestartDelay just below.
        /// </summary>
        public static readonly SidebarConfiguration RestartDiagnosticDelay =
        Create("RestartDiagnosticDelay", 0x7FFFFFFFFFFFFFFFL)
            .Cache();

        public static readonly SidebarConfiguration RestartDelay = 
            Create("RestartDelay", 1500L)
                .Cache();

        /// <summary>
        /// The result of PropCreate("ProgID") is what gets cached and stored, so this field holds
        /// the derived entry, not a top-level ReloadAddins one.
        /// </summary>
        public static readonly SidebarConfiguration ReloadAddins =
            Create("ReloadAddins")
                .PropCreate("ProgID")
                .Cache();

        public static readonly SidebarConfiguration MinimizeFootprint =
        Create("MinimizeFootprint")
            .Cache();

        /// <summary>
        /// SidebarStateBehavior.FromSettings reads this with getInt and looks it up by ordinal. The
        /// value passed here is -1, and whenever the lookup yields null the state falls back to
        /// Default.
        /// </summary>
        public static readonly SidebarConfiguration SidebarInitialState =
            Create("SidebarInitialState_v1", -1L)
                .Cache();


        public static readonly SidebarConfiguration SupportsRTLLanguages =
            Create("SupportsRTLLanguages")
                .Cache();

        /// <summary>
        /// Must stay above TaskPaneResize. That initializer calls SidebarDockPosition.FromSettings,
        /// which reads this field while this class is still initializing, and a field not yet
        /// assigned would still be null.
        /// </summary>
        public static readonly SidebarConfiguration SidebarDockPositionKey =
                Create("SidebarDockPosition", "Default") /* SidebarDockPosition.Default */
                    .Cache();

        /// <summary>
        /// The value given to Create is computed once, during type initialization, from the dock
        /// position stored at that moment. With "Default" stored it is false; with "Right" or
        /// "Left" it is true. Later changes to the dock setting do not change it.
        /// </summary>
        public static readonly SidebarConfiguration TaskPaneResize =
            Create("TaskPaneResize", SidebarDockPosition.FromSettings() != SidebarDockPosition.Default)
                .Cache();

        public static readonly SidebarConfiguration AltImagesLocation =
                Create("AltImagesLocation")
                    .Cache();

        public static readonly SidebarConfiguration ShowCloseButton =
            Create("ShowCloseButton", false)
                .Cache();


        /// <summary>
        /// Not cached, and serves as the parent from which the four hotkey entries below are
        /// derived, so it must be declared before them.
        /// </summary>
        public static readonly SidebarConfiguration SidebarHotkeysParent =
            Create("SidebarHotkeys");

        public static readonly SidebarConfiguration SidebarHotkeysFocus = SidebarHotkeysParent.PropCreate("Focus", "H").Cache();
        public static readonly SidebarConfiguration SidebarHotkeysMenu = SidebarHotkeysParent.PropCreate("Menu", "P").Cache();
        public static readonly SidebarConfiguration SidebarHotkeysMinimize = SidebarHotkeysParent.PropCreate("Minimize", "E").Cache();
        public static readonly SidebarConfiguration SidebarHotkeysClose = SidebarHotkeysParent.PropCreate("Close", "X").Cache();


        public static readonly SidebarConfiguration ShowCatalogLibraries = 
            Create("ShowCatalogLibraries")
                .Cache();

        /// <summary>
        /// Read and written by StartPageEnum. FromSettings maps "Default View" to LastView and
        /// unmatched strings to AllSites, and ToSettings stores the chosen value back here.
        /// </summary>
        public static readonly SidebarConfiguration StartPage =
            Create("StartPage")
                .Cache();

        public static readonly SidebarConfiguration EnableDeclareRecordAction =
            Create("EnableDeclareRecordAction", false)
                .Cache();

        public static readonly SidebarConfiguration RunWithSingleRedraw =
            Create("RunWithSingleRedraw", true)
                .Cache();


        /// <summary>
        /// Parent of the drop-folder group. Every PropCreate on OutlookDropFolders below derives
        /// its entry from this one, so this field must be declared before them.
        /// </summary>
        public static readonly SidebarConfiguration OutlookDropFolders =
            Create("OutlookDropFolders", true)
                .Cache();

        /// <summary>
        /// CustomAccount and FolderEntryId are derived from OutlookDropFolders like the interval
        /// and scheduler entries; within this group, FolderEntryId alone is also marked NoTracking.
        /// </summary>
        public static readonly SidebarConfiguration OutlookDropFoldersCustomAccount = OutlookDropFolders.PropCreate("CustomAccount").Cache();
        public static readonly SidebarConfiguration FolderEntryId = OutlookDropFolders.PropCreate("FolderEntryId").NoTracking().Cache();

        public static readonly SidebarConfiguration StartInterval = OutlookDropFolders.PropCreate("StartInterval", 5000L).Cache();
        public static readonly SidebarConfiguration ReconnectInterval = OutlookDropFolders.PropCreate("ReconnectInterval", 300000L).Cache();
        public static readonly SidebarConfiguration MailDelayInterval = OutlookDropFolders.PropCreate("MailDelayInterval", 1000L).Cache();
        public static readonly SidebarConfiguration FolderUploadInterval = OutlookDropFolders.PropCreate("FolderUploadInterval").Cache();

        /// <summary>
        /// Field names in this group differ from the strings passed to PropCreate
        /// (DropFolderSrheduleStartTime carries "SchedulerStartTime"), so search by the string when
        /// tracing a stored value.
        /// </summary>
        public static readonly SidebarConfiguration DropFolderSrheduleStartTime
            = OutlookDropFolders.PropCreate("SchedulerStartTime", "01:00").Cache();

        public static readonly SidebarConfiguration DropFolderScheduleEndTime
            = OutlookDropFolders.PropCreate("SchedulerEndTime", "05:00").Cache();

        public static readonly SidebarConfiguration DropFolderEnableScheduler
         = OutlookDropFolders.PropCreate("EnableScheduler", false).Cache();

        public static readonly SidebarConfiguration DropFolderSchedulerRepeatInterval
        = OutlookDropFolders.PropCreate("SchedulerRepeatInterval", 1440L).Cache();

        public static readonly SidebarConfiguration DropFolderSchedulerUseRandomStart
        = OutlookDropFolders.PropCreate("SchedulerUseRandomStart", true).Cache();

        /// <summary>
        /// Not cached, unlike the surrounding drop-folder entries, and given no value besides its
        /// name.
        /// </summary>
        public static readonly SidebarConfiguration DropFolderOverwriteExisting =
            OutlookDropFolders.PropCreate("OverwriteExisting");


        public static readonly SidebarConfiguration UseExchangeSynchonizer =
            OutlookDropFolders.PropCreate("UseExchangeSynchonizer", false)
                .Cache();

        public static readonly SidebarConfiguration OutlookRulesMetadataField =
            OutlookDropFolders.PropCreate("MetadataColumnName")
                .Cache();

        public static readonly SidebarConfiguration OutlookRulesMetadataValues =
            OutlookDropFolders.PropCreate("MetadataColumnValues")
                .Cache();

        public static readonly SidebarConfiguration UseTermSuggestions =
            Create("UseTermSuggestions", "")
                .TrackUsageOnly()
                .Cache();

        public static readonly SidebarConfiguration PromoteCollage =
            Create("PromoteCollage", false)
                .Cache();

        public static readonly SidebarConfiguration SaveWithGroupValueDelay
            = Create("SaveWithGroupValueDelay", 2L)
                .Cache();

        public static readonly SidebarConfiguration ShowFavoritesInOffice =
            Create("ShowFavoritesInOffice", true)
                .Cache();

        public static readonly SidebarConfiguration RecentViewFoldersButton =
            Create("RecentViewFoldersButton", true)
                .Cache();

        public static readonly SidebarConfiguration EnableObvaroNotifications
            //Don't change value (used in usage tracking)
            = Create("EnableObvaroNotifications", true)
                .Cache();

        /// <summary>
        /// Derived from EnableObvaroNotifications, so it must stay declared after that field.
        /// </summary>
        public static readonly SidebarConfiguration ObvaroNotificationsCustomUrl
            = EnableObvaroNotifications.PropCreate("ObvaroNotificationsCustomUrl")
                .Cache();


        /// <summary>
        /// Parent of the location and length limits below. RecentLocationsLimitOld is read while
        /// RecentLocationsLimit is being initialized, so both this field and that one must precede
        /// it.
        /// </summary>
        public static readonly SidebarConfiguration OutlookSaveMessageMenu =
            Create("OutlookSaveMessageMenu")
                .Cache();

        public static readonly SidebarConfiguration RecentLocationsLimitOld
            = OutlookSaveMessageMenu.PropCreate("RecentLocationsLimit", 7L)
                .Cache();

        /// <summary>
        /// The value is read once from RecentLocationsLimitOld.getInt() at type initialization and
        /// widened to long. If the older entry yields 7, the value given to Create here is 7 as
        /// well, and later changes to the older entry do not carry over.
        /// </summary>
        public static readonly SidebarConfiguration RecentLocationsLimit
            = Create("RecentLocationsLimit", (long)RecentLocationsLimitOld.getInt())
                .Cache();

        /// <summary>
        /// Chained the same way from RecentLocationsLimit, so with the older entry yielding 7, all
        /// three limits start from 7. Reordering these three fields would make an initializer read
        /// a null field.
        /// </summary>
        public static readonly SidebarConfiguration GraphLocationsLimit
            = OutlookSaveMessageMenu.PropCreate("GraphLocationsLimit", (long)RecentLocationsLimit.getInt())
                .Cache();

        public static readonly SidebarConfiguration ItemLengthLimit
            = OutlookSaveMessageMenu.PropCreate("ItemLengthLimit", 50L)
                .Cache();

        public static readonly SidebarConfiguration SelectedItemLengthLimit
            = OutlookSaveMessageMenu.PropCreate("SelectedItemLengthLimit", 75L)
                .Cache();

        public static readonly SidebarConfiguration RecentMailsCacheLimit
            = Create("RecentMailsCacheLimit", 20L)
                .Cache();

        /// <summary>
        /// ProxyOverride and WebBrowserVersionWarning are not cached, unlike the web view entries
        /// after them.
        /// </summary>
        public static readonly SidebarConfiguration ProxyOverride
            = Create("ProxyOverride");

        public static readonly SidebarConfiguration WebBrowserVersionWarning
            = Create("WebBrowserVersionWarning", false);

        public static readonly SidebarConfiguration WebBrowserModule
            = Create("WebBrowserModule", "Default")
                .Cache();

        public static readonly SidebarConfiguration WebView2UseOSPrimaryAccount
            = Create("WebView2UseOSPrimaryAccount", true)
                .Cache();

        public static readonly SidebarConfiguration WebViewUseSystemProxyResolver
            = Create("WebViewUseSystemProxyResolver", true)
                .Cache();

        public static readonly SidebarConfiguration UseCookiesCache
            = Create("UseCookiesCache", true)
                .Cache();

        public static readonly SidebarConfiguration DebugWebView
            = Create("DebugWebView")
                .Cache();

        public static readonly SidebarConfiguration WebViewExtraCommandLineFlags
            = Create("WebViewExtraCommandLineFlags")
                .Cache(); //Example: --disable-gpu-sandbox --show-layout-shift-regions --enable-blink-features=PatchRequestKeepalive

        public static readonly SidebarConfiguration CleanWebViewFilesOnStartup
            = Create("CleanWebViewFilesOnStartup")
                .Cache();

        public static readonly SidebarConfiguration UseTransientCookies
            = Create("UseTransientCookies")
                .Cache();

        /// <summary>
        /// This entry and SidebarInsertAfterPosition are not cached.
        /// </summary>
        public static readonly SidebarConfiguration SidebarReparentToControl =
            Create("SidebarReparentToControl");

        public static readonly SidebarConfiguration SidebarInsertAfterPosition =
            Create("SidebarInsertAfterPosition", 0L);

        /// <summary>
        /// Parent of OnBoardUser, UpgradeShown and TeamsUpgradeShown, which are derived from it and
        /// so must follow it. OnBoardUser alone among them is not cached.
        /// </summary>
        public static readonly SidebarConfiguration NewOnBoardingeExperience =
            Create("NewOnBoardingeExperience", true)
                .Cache();

        public static readonly SidebarConfiguration OnBoardUser =
            NewOnBoardingeExperience.PropCreate("OnBoardUser");

        public static readonly SidebarConfiguration UpgradeShown =
            NewOnBoardingeExperience.PropCreate("UpgradeShown", false)
                .Cache();

        public static readonly SidebarConfiguration TeamsUpgradeShown =
            NewOnBoardingeExperience.PropCreate("TeamsUpgradeShown", false)
                .Cache();

        public static readonly SidebarConfiguration SetOutlookCompatibilityMode =
        Create("SetOutlookCompatibilityMode", true)
            .Cache();

        public static readonly SidebarConfiguration HelpTaskPane =
            Create("HelpTaskPane")
                .Cache();

        public static readonly SidebarConfiguration ShowAddAttachmentError =
            Create("ShowAddAttachmentError", false)
                .Cache();

        /// <summary>
        /// Parent of ShareToTeamsCallout, which is derived from it and not cached.
        /// CalloutMoreThanOnce below is a separate top-level entry, also not cached.
        /// </summary>
        public static readonly SidebarConfiguration CalloutManager =
            Create("CalloutManager")
                .Cache();
        
        public static readonly SidebarConfiguration ShareToTeamsCallout =
            CalloutManager.PropCreate("ShareToTeamsCallout_v1");

        public static readonly SidebarConfiguration CalloutMoreThanOnce =
            Create("CalloutMoreThanOnce", 0L);

        public static readonly SidebarConfiguration ViralInviteFriends =
            Create("ViralInviteFriends")
            .Cache();

        public static readonly SidebarConfiguration ImplicitDocTemplates =
            Create("ImplicitDocTemplates")
                .Cache();

        public static readonly SidebarConfiguration UseWebServiceToUpdateMetadata =
            Create("UseWebServiceToUpdateMetadata", true)
                .Cache();

        public static readonly SidebarConfiguration AutoEmailHeaderMappingBehavior =
            Create("AutoEmailHeaderMappingBehavior")
                .Cache();

        /// <summary>
        /// Parent of the four related-items entries below. ShowRelatedItemsLeadProperty alone is
        /// given a value ("ObjectID"), and ShowRelatedItemsTempViewName is marked NoTracking.
        /// </summary>
        public static readonly SidebarConfiguration ShowRelatedItems =
            Create("ShowRelatedItems", false)
                .Cache();

        public static readonly SidebarConfiguration ShowRelatedItemsLeadProperty =
            ShowRelatedItems.PropCreate("ObjectIDKey", "ObjectID")
                .Cache();

        public static readonly SidebarConfiguration ShowRelatedItemsProperty =
            ShowRelatedItems.PropCreate("ParentObjectIDKey")
                .Cache();

        public static readonly SidebarConfiguration ShowRelatedItemsTitle =
            ShowRelatedItems.PropCreate("RelatedActionName")
                .Cache();
        public static readonly SidebarConfiguration ShowRelatedItemsTempViewName 
            = ShowRelatedItems.PropCreate("RelatedViewName").NoTracking().Cache();

        /// <summary>
        /// Not cached; its value is a fixed address string.
        /// </summary>
        public static readonly SidebarConfiguration ShareToTeamsOverride =
            Create("ShareToTeamsOverride", "https://share-to-teams.product.example");

        /// <summary>
        /// Read by OpenDocumentsMode.FromSettings, which turns any string it cannot match into
        /// Browser.
        /// </summary>
        public static readonly SidebarConfiguration OpenDocumentsMode =
            Create("OpenDocumentsMode")
                .Cache();

        /// <summary>
        /// The string passed is "OpenEMailsMode", with a capital M that the field name lacks.
        /// </summary>
        public static readonly SidebarConfiguration OpenEmailsMode =
            Create("OpenEMailsMode")
                .Cache();

        public static readonly SidebarConfiguration Licensed =
            Create("Licensed", false)
                .Cache();

    }
}
