/*
 * Defines a fixed set of named branding switches as subclasses of java.lang.Enum, each carrying a
 * built-in default text, and resolves their effective values at run time. getString asks the
 * branding provider, fetched through ResourceProvider on every call, for the value keyed by the
 * instance, and falls back to that default only when the answer is null; isTrue, isFalse and
 * getInt all read through getString. The static constructor builds 47 named instances with
 * ordinals 0 to 46, then appends one instance per name in extraKeys with ordinals from 47 upward
 * and swaps the enlarged array into allValues. Named instances live in fields and are exposed by
 * properties, while the appended ones are looked up by name through valueOf each time their
 * property is read.
 */
using System;

using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar.extensions
{
    /// <summary>
    /// The class is sealed and every constructor is private, so the only instances are the ones the
    /// static constructor creates; outside code can only obtain them, never add to them.
    /// </summary>
    [Serializable]
    public sealed class BrandingProvider : java.lang.Enum
    {

        /// <summary>
        /// Each of these static fields is null until the static constructor assigns it, and each is
        /// assigned exactly once there; the properties further down return these same references.
        /// </summary>
        internal static BrandingProvider breadCrumbsWithSitesList;

        internal static BrandingProvider legacyStyleBreadCrumbs;

        internal static BrandingProvider useLinkStyleCrumbs;

        internal static BrandingProvider defaultUploadOverrideBehavior;

        internal static BrandingProvider useNewOverrideBehaviorDialog;

        internal static BrandingProvider disableFilesEncryption;

        internal static BrandingProvider uploadEmptyFolders;

        internal static BrandingProvider uploadEmptyFoldersSilent;

        internal static BrandingProvider uploadOutlookFolders;

        internal static BrandingProvider uploadOverrideExistingFolders;

        internal static BrandingProvider downloadFolders;

        internal static BrandingProvider useMenuStyleTabs;

        internal static BrandingProvider showViewsToolbar;

        internal static BrandingProvider hideFilesTab;

        internal static BrandingProvider hideCommunitiesTab;

        internal static BrandingProvider hideProfilesTab;

        internal static BrandingProvider hideUpdatesTabWhenNoSocialServer;

        internal static BrandingProvider doNotHighlightNewUpdates;

        internal static BrandingProvider showDocumentUpdates;

        internal static BrandingProvider showBookmarks;

        internal static BrandingProvider enableMultiSites;

        internal static BrandingProvider enableMultiSocialServer;

        internal static BrandingProvider enableEmailFeatures;

        internal static BrandingProvider enableConnectToOutlook;

        internal static BrandingProvider enablePublicCommunities;

        internal static BrandingProvider enableYammerIntegration;

        internal static BrandingProvider enableCollage;

        internal static BrandingProvider enableEnhancedCredentials;

        internal static BrandingProvider disableClientCertificateAuthentication;

        internal static BrandingProvider onlyHttpsProtocol;

        internal static BrandingProvider useWindowsAuthenticationByDefault;

        internal static BrandingProvider supportsProvisionedAuthentication;

        internal static BrandingProvider defaultEditUserNameEnabled;

        internal static BrandingProvider miscIBMUITweaks;

        internal static BrandingProvider showFileNamesInPropertiesCaption;

        internal static BrandingProvider disableNewFolderIconInPathDialog;

        internal static BrandingProvider fullFilesSearchScopes;

        internal static BrandingProvider alwaysShowCurrentUserName;

        internal static BrandingProvider supportsColleaguesGroupsFilter;

        internal static BrandingProvider showActivityControlToolTip;

        internal static BrandingProvider keepParseEvents;

        internal static BrandingProvider fetchActivitesOnSourceAdded;

        internal static BrandingProvider refreshColleaguesOnPeopleSearchRefresh;

        internal static BrandingProvider translateBooleanValues;

        internal static BrandingProvider addRecentPeopleInShareDialog;

        internal static BrandingProvider supportRecursiveView;

        internal static BrandingProvider handleBidiStrings;

        /// <summary>
        /// Holds every instance in ordinal order, so the element at index k has ordinal k. It first
        /// holds the 47 named instances, and the static constructor then replaces it with the
        /// longer array that includes the extra keys.
        /// </summary>
        private static BrandingProvider[] allValues;

        /// <summary>
        /// C# runs static field initializers before the static constructor body, whatever their
        /// place in the file, so extraKeys and extraKeysOn are already filled when the loop below
        /// reads them, even though they are declared further down.
        /// </summary>
        static BrandingProvider()
        {
            // The ordinals passed here run 0 to 46 in the same order as the __Enum members, and
            // allValues is filled in that same order. Keeping the three in step means position and
            // ordinal agree; inserting a constant in the middle shifts every ordinal after it.
            breadCrumbsWithSitesList = new BrandingProvider("BreadCrumbsWithSitesList", 0, true);
            // The two-argument constructor leaves defVal null, so when the provider has no value
            // for this key getString returns null rather than "false".
            legacyStyleBreadCrumbs = new BrandingProvider("LegacyStyleBreadCrumbs", 1);
            useLinkStyleCrumbs = new BrandingProvider("UseLinkStyleCrumbs", 2);
            defaultUploadOverrideBehavior = new BrandingProvider("DefaultUploadOverrideBehavior", 3);
            useNewOverrideBehaviorDialog = new BrandingProvider("UseNewOverrideBehaviorDialog", 4);
            disableFilesEncryption = new BrandingProvider("DisableFilesEncryption", 5);
            // An explicit false stores the text "false", unlike the two-argument form. With no
            // provider value, getString on UploadEmptyFolders yields "false", while on
            // LegacyStyleBreadCrumbs it yields null.
            uploadEmptyFolders = new BrandingProvider("UploadEmptyFolders", 6, false);
            uploadEmptyFoldersSilent = new BrandingProvider("UploadEmptyFoldersSilent", 7, false);
            uploadOutlookFolders = new BrandingProvider("UploadOutlookFolders", 8, true);
            uploadOverrideExistingFolders = new BrandingProvider("UploadOverrideExistingFolders", 9, true);
            downloadFolders = new BrandingProvider("DownloadFolders", 10, false);
            useMenuStyleTabs = new BrandingProvider("UseMenuStyleTabs", 11);
            showViewsToolbar = new BrandingProvider("ShowViewsToolbar", 12, true);
            hideFilesTab = new BrandingProvider("HideFilesTab", 13);
            hideCommunitiesTab = new BrandingProvider("HideCommunitiesTab", 14);
            hideProfilesTab = new BrandingProvider("HideProfilesTab", 15);
            hideUpdatesTabWhenNoSocialServer = new BrandingProvider("HideUpdatesTabWhenNoSocialServer", 16);
            doNotHighlightNewUpdates = new BrandingProvider("DoNotHighlightNewUpdates", 17);
            showDocumentUpdates = new BrandingProvider("ShowDocumentUpdates", 18, true);
            showBookmarks = new BrandingProvider("ShowBookmarks", 19, true);
            enableMultiSites = new BrandingProvider("EnableMultiSites", 20, true);
            enableMultiSocialServer = new BrandingProvider("EnableMultiSocialServer", 21);
            // This default is computed once, while the class initializes. It copies
            // com.daltedor.configurations.SocialConfiguration.EnablePeopleViews as it stands at that moment. Later changes to
            // that setting do not change this default, though a branding override still can.
            enableEmailFeatures = new BrandingProvider("EnableEmailFeatures", 22, ((BaseConfigurationElement)com.daltedor.configurations.SocialConfiguration.EnablePeopleViews).isTrue());
            enableConnectToOutlook = new BrandingProvider("EnableConnectToOutlook", 23, true);
            enablePublicCommunities = new BrandingProvider("EnablePublicCommunities", 24);
            enableYammerIntegration = new BrandingProvider("EnableYammerIntegration", 25);
            enableCollage = new BrandingProvider("EnableCollage", 26);
            enableEnhancedCredentials = new BrandingProvider("EnableEnhancedCredentials", 27, true);
            disableClientCertificateAuthentication = new BrandingProvider("DisableClientCertificateAuthentication", 28);
            onlyHttpsProtocol = new BrandingProvider("OnlyHttpsProtocol", 29);
            useWindowsAuthenticationByDefault = new BrandingProvider("UseWindowsAuthenticationByDefault", 30);
            supportsProvisionedAuthentication = new BrandingProvider("SupportsProvisionedAuthentication", 31);
            defaultEditUserNameEnabled = new BrandingProvider("DefaultEditUserNameEnabled", 32, true);
            miscIBMUITweaks = new BrandingProvider("MiscIBMUITweaks", 33);
            showFileNamesInPropertiesCaption = new BrandingProvider("ShowFileNamesInPropertiesCaption", 34, true);
            disableNewFolderIconInPathDialog = new BrandingProvider("DisableNewFolderIconInPathDialog", 35);
            fullFilesSearchScopes = new BrandingProvider("FullFilesSearchScopes", 36);
            alwaysShowCurrentUserName = new BrandingProvider("AlwaysShowCurrentUserName", 37, true);
            supportsColleaguesGroupsFilter = new BrandingProvider("SupportsColleaguesGroupsFilter", 38, true);
            showActivityControlToolTip = new BrandingProvider("ShowActivityControlToolTip", 39);
            keepParseEvents = new BrandingProvider("KeepParseEvents", 40);
            fetchActivitesOnSourceAdded = new BrandingProvider("FetchActivitesOnSourceAdded", 41, true);
            refreshColleaguesOnPeopleSearchRefresh = new BrandingProvider("RefreshColleaguesOnPeopleSearchRefresh", 42);
            translateBooleanValues = new BrandingProvider("TranslateBooleanValues", 43);
            addRecentPeopleInShareDialog = new BrandingProvider("AddRecentPeopleInShareDialog", 44);
            supportRecursiveView = new BrandingProvider("SupportRecursiveView", 45, true);
            handleBidiStrings = new BrandingProvider("HandleBidiStrings", 46);
            allValues = new BrandingProvider[]
            {
                breadCrumbsWithSitesList, legacyStyleBreadCrumbs, useLinkStyleCrumbs, defaultUploadOverrideBehavior,
                useNewOverrideBehaviorDialog, disableFilesEncryption, uploadEmptyFolders, uploadEmptyFoldersSilent,
                uploadOutlookFolders, uploadOverrideExistingFolders, downloadFolders, useMenuStyleTabs,
                showViewsToolbar, hideFilesTab, hideCommunitiesTab, hideProfilesTab,
                hideUpdatesTabWhenNoSocialServer, doNotHighlightNewUpdates, showDocumentUpdates, showBookmarks,
                enableMultiSites, enableMultiSocialServer, enableEmailFeatures, enableConnectToOutlook,
                enablePublicCommunities, enableYammerIntegration, enableCollage, enableEnhancedCredentials,
                disableClientCertificateAuthentication, onlyHttpsProtocol, useWindowsAuthenticationByDefault,
                supportsProvisionedAuthentication, defaultEditUserNameEnabled, miscIBMUITweaks,
                showFileNamesInPropertiesCaption, disableNewFolderIconInPathDialog, fullFilesSearchScopes,
                alwaysShowCurrentUserName, supportsColleaguesGroupsFilter, showActivityControlToolTip,
                keepParseEvents, fetchActivitesOnSourceAdded, refreshColleaguesOnPeopleSearchRefresh,
                translateBooleanValues, addRecentPeopleInShareDialog, supportRecursiveView, handleBidiStrings
            };
            // The further switches, after the ones above: on by default those the sidebar's own layout takes as on (the
            // breadcrumbs shown, led by their home crumb), the others without a built-in default.
            BrandingProvider[] all = new BrandingProvider[allValues.Length + extraKeys.Length];
            // The named instances are copied to the front first, so each keeps its index equal to
            // its ordinal, and the extra instances can take the following slots.
            global::System.Array.Copy(allValues, all, allValues.Length);
            for (int k = 0; k < extraKeys.Length; k++)
            {
                // Each extra key gets ordinal allValues.Length + k, which still reads the old
                // 47-element array because the swap happens only afterwards. "ewj" at k = 0
                // becomes ordinal 47, and "breadCrumbsActions" at k = 2 becomes ordinal 49 with
                // default "true", since Array.IndexOf finds it in extraKeysOn. Every other extra
                // key gets a null default.
                all[allValues.Length + k] = new BrandingProvider(extraKeys[k], allValues.Length + k, global::System.Array.IndexOf(extraKeysOn, extraKeys[k]) >= 0 ? "true" : null);
            }
            // Only after this assignment do values() and the length used elsewhere cover the extra
            // instances as well as the named ones.
            allValues = all;
        }

        /// <summary>
        /// The fallback text returned by getString when the provider answers null. It may itself be
        /// null for instances built without a default.
        /// </summary>
        internal string defVal;

        /// <summary>
        /// base(str, i) hands the name and ordinal to java.lang.Enum; that name is the one valueOf
        /// matches against. A true argument stores "true" and false stores "false", the literal
        /// texts getString falls back to.
        /// </summary>
        private BrandingProvider(string str, int i, bool defVal) : base(str, i)
        {
            this.defVal = (defVal ? 1 : 0) != 0 ? "true" : "false";
        }

        /// <summary>
        /// No default is recorded, so defVal stays null and getString returns null whenever the
        /// provider has nothing for this key.
        /// </summary>
        private BrandingProvider(string str, int i) : base(str, i)
        {
        }

        /// <summary>
        /// The integer is stored as its decimal text through Integer.toString, so a default of 5
        /// becomes "5" and getInt can parse it back from the same string.
        /// </summary>
        private BrandingProvider(string str, int i, int defVal) : base(str, i)
        {
            this.defVal = java.lang.Integer.toString(defVal);
        }

        /// <summary>
        /// Stores the given text as it is, null included. The extra keys are built through this
        /// form, with "true" or null.
        /// </summary>
        private BrandingProvider(string str, int i, string defVal) : base(str, i)
        {
            this.defVal = defVal;
        }

        /// <summary>
        /// The params are passed through to getString unchanged, and JTextUtil.isTrue decides on
        /// the resulting text. When neither the provider nor defVal supplies a value, that text is
        /// null and the outcome is up to JTextUtil.isTrue.
        /// </summary>
        public bool isTrue(params object[] @params)
        {
            return JTextUtil.isTrue(getString(@params));
        }

        public bool isFalse(params object[] @params)
        {
            // isFalse is the exact negation of isTrue with the same params, so any text isTrue
            // rejects, a null text included, makes isFalse return true.
            int num;
            if (isTrue(@params))
                num = 0;
            else
                num = 1;
            return num != 0;
        }

        public int getInt()
        {
            // getString is called with no params here, so keys that need formatting arguments get
            // none. The text is handed to JTextUtil.invParseInt together with -1; a default of
            // "true" or "false" reaches it unchanged.
            return JTextUtil.invParseInt(getString(), -1);
        }

        public static IResourceProvider.IBrandingProvider instance()
        {
            // The cast on null chooses the ISiteConfiguration overload of
            // ResourceProvider.instance. Nothing is cached in this class, so each call fetches the
            // provider again and sees whatever it currently returns.
            return ResourceProvider.instance((ISiteConfiguration)null).getBrandingProvider();
        }

        public string getString(params object[] param)
        {
            // The instance itself serves as the lookup key, and param is forwarded to the provider
            // along with it.
            var a = instance().getString(this, param);
            // Only a null reference falls back to defVal; any non-null string the provider returns
            // wins over the built-in default.
            return (object)a == null ? defVal : a;
        }

        /// <summary>
        /// Unlike getString, images are looked up by a free string key rather than by one of the
        /// enum instances, so this method is static and needs no instance.
        /// </summary>
        public static org.eclipse.swt.graphics.Image getImage(string imageKey)
        {
            return instance().getImage(imageKey);
        }

        /// <summary>
        /// Returns a fresh copy of allValues each time, so a caller that writes into the result
        /// cannot change the shared array; after static initialization the copy holds the extra
        /// instances too.
        /// </summary>
        public static BrandingProvider[] values()
        {
            BrandingProvider[] copy = new BrandingProvider[allValues.Length];
            Array.Copy(allValues, copy, allValues.Length);
            return copy;
        }

        public static BrandingProvider valueOf(string str)
        {
            // ClassLiteral supplies the Java Class object for this type. java.lang.Enum.valueOf
            // matches the exact, case-sensitive name; it throws IllegalArgumentException when no
            // constant has that name and NullPointerException when the name is null.
            return (BrandingProvider)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<BrandingProvider>.Value, str);
        }

        /// <summary>
        /// HideFromJava keeps these properties out of the Java view of the type; they let C#
        /// callers reach the same static instances that the fields hold, with no lookup involved.
        /// </summary>
        public static BrandingProvider BreadCrumbsWithSitesList
        {
            [HideFromJava] get => breadCrumbsWithSitesList;
        }

        public static BrandingProvider LegacyStyleBreadCrumbs
        {
            [HideFromJava] get => legacyStyleBreadCrumbs;
        }

        public static BrandingProvider UseLinkStyleCrumbs
        {
            [HideFromJava] get => useLinkStyleCrumbs;
        }

        public static BrandingProvider DefaultUploadOverrideBehavior
        {
            [HideFromJava] get => defaultUploadOverrideBehavior;
        }

        public static BrandingProvider UseNewOverrideBehaviorDialog
        {
            [HideFromJava] get => useNewOverrideBehaviorDialog;
        }

        public static BrandingProvider DisableFilesEncryption
        {
            [HideFromJava] get => disableFilesEncryption;
        }

        public static BrandingProvider UploadEmptyFolders
        {
            [HideFromJava] get => uploadEmptyFolders;
        }

        public static BrandingProvider UploadEmptyFoldersSilent
        {
            [HideFromJava] get => uploadEmptyFoldersSilent;
        }

        public static BrandingProvider UploadOutlookFolders
        {
            [HideFromJava] get => uploadOutlookFolders;
        }

        public static BrandingProvider UploadOverrideExistingFolders
        {
            [HideFromJava] get => uploadOverrideExistingFolders;
        }

        public static BrandingProvider DownloadFolders
        {
            [HideFromJava] get => downloadFolders;
        }

        public static BrandingProvider UseMenuStyleTabs
        {
            [HideFromJava] get => useMenuStyleTabs;
        }

        public static BrandingProvider ShowViewsToolbar
        {
            [HideFromJava] get => showViewsToolbar;
        }

        public static BrandingProvider HideFilesTab
        {
            [HideFromJava] get => hideFilesTab;
        }

        public static BrandingProvider HideCommunitiesTab
        {
            [HideFromJava] get => hideCommunitiesTab;
        }

        public static BrandingProvider HideProfilesTab
        {
            [HideFromJava] get => hideProfilesTab;
        }

        public static BrandingProvider HideUpdatesTabWhenNoSocialServer
        {
            [HideFromJava] get => hideUpdatesTabWhenNoSocialServer;
        }

        public static BrandingProvider DoNotHighlightNewUpdates
        {
            [HideFromJava] get => doNotHighlightNewUpdates;
        }

        public static BrandingProvider ShowDocumentUpdates
        {
            [HideFromJava] get => showDocumentUpdates;
        }

        public static BrandingProvider ShowBookmarks
        {
            [HideFromJava] get => showBookmarks;
        }

        public static BrandingProvider EnableMultiSites
        {
            [HideFromJava] get => enableMultiSites;
        }

        public static BrandingProvider EnableMultiSocialServer
        {
            [HideFromJava] get => enableMultiSocialServer;
        }

        /// <summary>
        /// This instance is the one whose default was taken from configuration while the class was
        /// initializing, so reading it later returns that captured default unless the provider
        /// supplies a value.
        /// </summary>
        public static BrandingProvider EnableEmailFeatures
        {
            [HideFromJava] get => enableEmailFeatures;
        }

        public static BrandingProvider EnableConnectToOutlook
        {
            [HideFromJava] get => enableConnectToOutlook;
        }

        public static BrandingProvider EnablePublicCommunities
        {
            [HideFromJava] get => enablePublicCommunities;
        }

        public static BrandingProvider EnableYammerIntegration
        {
            [HideFromJava] get => enableYammerIntegration;
        }

        public static BrandingProvider EnableCollage
        {
            [HideFromJava] get => enableCollage;
        }

        public static BrandingProvider EnableEnhancedCredentials
        {
            [HideFromJava] get => enableEnhancedCredentials;
        }

        public static BrandingProvider DisableClientCertificateAuthentication
        {
            [HideFromJava] get => disableClientCertificateAuthentication;
        }

        public static BrandingProvider OnlyHttpsProtocol
        {
            [HideFromJava] get => onlyHttpsProtocol;
        }

        public static BrandingProvider UseWindowsAuthenticationByDefault
        {
            [HideFromJava] get => useWindowsAuthenticationByDefault;
        }

        public static BrandingProvider SupportsProvisionedAuthentication
        {
            [HideFromJava] get => supportsProvisionedAuthentication;
        }

        public static BrandingProvider DefaultEditUserNameEnabled
        {
            [HideFromJava] get => defaultEditUserNameEnabled;
        }

        public static BrandingProvider MiscIBMUITweaks
        {
            [HideFromJava] get => miscIBMUITweaks;
        }

        public static BrandingProvider ShowFileNamesInPropertiesCaption
        {
            [HideFromJava] get => showFileNamesInPropertiesCaption;
        }

        public static BrandingProvider DisableNewFolderIconInPathDialog
        {
            [HideFromJava] get => disableNewFolderIconInPathDialog;
        }

        public static BrandingProvider FullFilesSearchScopes
        {
            [HideFromJava] get => fullFilesSearchScopes;
        }

        public static BrandingProvider AlwaysShowCurrentUserName
        {
            [HideFromJava] get => alwaysShowCurrentUserName;
        }

        public static BrandingProvider SupportsColleaguesGroupsFilter
        {
            [HideFromJava] get => supportsColleaguesGroupsFilter;
        }

        public static BrandingProvider ShowActivityControlToolTip
        {
            [HideFromJava] get => showActivityControlToolTip;
        }

        public static BrandingProvider KeepParseEvents
        {
            [HideFromJava] get => keepParseEvents;
        }

        public static BrandingProvider FetchActivitesOnSourceAdded
        {
            [HideFromJava] get => fetchActivitesOnSourceAdded;
        }

        public static BrandingProvider RefreshColleaguesOnPeopleSearchRefresh
        {
            [HideFromJava] get => refreshColleaguesOnPeopleSearchRefresh;
        }

        public static BrandingProvider TranslateBooleanValues
        {
            [HideFromJava] get => translateBooleanValues;
        }

        public static BrandingProvider AddRecentPeopleInShareDialog
        {
            [HideFromJava] get => addRecentPeopleInShareDialog;
        }

        public static BrandingProvider SupportRecursiveView
        {
            [HideFromJava] get => supportRecursiveView;
        }

        public static BrandingProvider HandleBidiStrings
        {
            [HideFromJava] get => handleBidiStrings;
        }

        /// <summary>
        /// The position in this array fixes the ordinal: the key at index k gets 47 + k. Reordering
        /// or inserting names shifts the ordinals of every key that follows, and each name is also
        /// the text the extra properties pass to valueOf.
        /// </summary>
        private static readonly string[] extraKeys = new string[] { "ewj", "DontHaveSiteHomeSite", "breadCrumbsActions", "evv", "socialOnlyMode", "evu", "euz", "SHOW_RECENT_PEOPLE", "SHOW_BRANDING_IN_HEADER_BANNER", "IsBranded", "showToolbarLinks", "showNewsFeedToolbar", "legacyMode", "keepSearchPanelClosed", "hideCopyCommandContextMenu", "ewu", "ewt", "ewl", "ewe", "ewb", "evz", "evx", "evs", "evj", "eva", "breadCrumbsPreviousSiteName", "__n8a7fad81ceaa400fca1fd952", "YammerNetwork", "YammerEnabled", "SupportsSharing", "SupportsPeopleSearch", "SupportsFollowing", "SocialToolBarEnabled", "SocialTabContentsEnabled", "SocialServerUrl", "SitesConfigurable", "Shown", "ShowFavorites", "ShowColleaguesTabs", "ShowBreadcrumbs", "SPConnectWidgetEnabled", "SECOND_FALSE", "SC_SP_ENHANCED_CREDENTIALS_SUPPORT_VISIBLE", "SC_ENABLE_FRIENDLY_CREDENTIALS", "PrivateLabelingEnabled", "NavigationHomeLocation", "IsRtlVersion", "IsRightToLeft", "HideGoUpLinkAtUppestLocation", "FolderUploadEnabled", "FALSE", "FABRIC_ICONS", "EnableSocialTab", "EnableSaveEmailSimplifySelections", "EnableSaveAsForFolders", "EnableActivityStream", "DynamicSidebarWidgetEnabled", "BRANDING", "BrandCondition", "AlwaysRestoreBreadcrumbs", "AllowUnlimitedSites", "AUTO_REFRESH_COLLEAGUES" };

        /// <summary>
        /// Membership is tested with Array.IndexOf, which compares strings exactly and
        /// case-sensitively. A name listed here gets default "true" only if it also appears in
        /// extraKeys, because the loop only ever checks names taken from extraKeys.
        /// </summary>
        private static readonly string[] extraKeysOn = new string[] { "breadCrumbsActions", "ShowBreadcrumbs" };

        /// <summary>
        /// Each call performs a fresh name lookup through valueOf instead of reading a cached
        /// field, so it throws the same way valueOf does if the name is not among the constants.
        /// </summary>
        private static BrandingProvider extra(string name)
        {
            return valueOf(name);
        }

        /// <summary>
        /// These properties are not HideFromJava-tagged field reads like the ones above; each
        /// access goes through extra with the literal name, which must match its entry in extraKeys
        /// exactly.
        /// </summary>
        public static BrandingProvider ewj => extra("ewj");

        public static BrandingProvider DontHaveSiteHomeSite => extra("DontHaveSiteHomeSite");

        /// <summary>
        /// This key is in extraKeysOn, so its default is "true" and isTrue can succeed even when
        /// the provider has no value for it.
        /// </summary>
        public static BrandingProvider breadCrumbsActions => extra("breadCrumbsActions");

        public static BrandingProvider evv => extra("evv");

        public static BrandingProvider socialOnlyMode => extra("socialOnlyMode");

        public static BrandingProvider evu => extra("evu");

        public static BrandingProvider euz => extra("euz");

        public static BrandingProvider SHOW_RECENT_PEOPLE => extra("SHOW_RECENT_PEOPLE");

        public static BrandingProvider SHOW_BRANDING_IN_HEADER_BANNER => extra("SHOW_BRANDING_IN_HEADER_BANNER");

        public static BrandingProvider IsBranded => extra("IsBranded");

        public static BrandingProvider showToolbarLinks => extra("showToolbarLinks");

        public static BrandingProvider showNewsFeedToolbar => extra("showNewsFeedToolbar");

        public static BrandingProvider legacyMode => extra("legacyMode");

        public static BrandingProvider keepSearchPanelClosed => extra("keepSearchPanelClosed");

        public static BrandingProvider hideCopyCommandContextMenu => extra("hideCopyCommandContextMenu");

        public static BrandingProvider ewu => extra("ewu");

        public static BrandingProvider ewt => extra("ewt");

        public static BrandingProvider ewl => extra("ewl");

        public static BrandingProvider ewe => extra("ewe");

        public static BrandingProvider ewb => extra("ewb");

        public static BrandingProvider evz => extra("evz");

        public static BrandingProvider evx => extra("evx");

        public static BrandingProvider evs => extra("evs");

        public static BrandingProvider evj => extra("evj");

        public static BrandingProvider eva => extra("eva");

        /// <summary>
        /// This key is not in extraKeysOn, so its default is null and getString returns only what
        /// the provider supplies.
        /// </summary>
        public static BrandingProvider breadCrumbsPreviousSiteName => extra("breadCrumbsPreviousSiteName");

        public static BrandingProvider __n8a7fad81ceaa400fca1fd952 => extra("__n8a7fad81ceaa400fca1fd952");

        public static BrandingProvider YammerNetwork => extra("YammerNetwork");

        public static BrandingProvider YammerEnabled => extra("YammerEnabled");

        public static BrandingProvider SupportsSharing => extra("SupportsSharing");

        public static BrandingProvider SupportsPeopleSearch => extra("SupportsPeopleSearch");

        public static BrandingProvider SupportsFollowing => extra("SupportsFollowing");

        public static BrandingProvider SocialToolBarEnabled => extra("SocialToolBarEnabled");

        public static BrandingProvider SocialTabContentsEnabled => extra("SocialTabContentsEnabled");

        public static BrandingProvider SocialServerUrl => extra("SocialServerUrl");

        public static BrandingProvider SitesConfigurable => extra("SitesConfigurable");

        public static BrandingProvider Shown => extra("Shown");

        public static BrandingProvider ShowFavorites => extra("ShowFavorites");

        public static BrandingProvider ShowColleaguesTabs => extra("ShowColleaguesTabs");

        /// <summary>
        /// Like breadCrumbsActions, this key is listed in extraKeysOn, so its built-in default is
        /// "true" rather than null.
        /// </summary>
        public static BrandingProvider ShowBreadcrumbs => extra("ShowBreadcrumbs");

        public static BrandingProvider SPConnectWidgetEnabled => extra("SPConnectWidgetEnabled");

        /// <summary>
        /// The name has no effect on the value: this key's default is null like the other keys
        /// outside extraKeysOn, so getString returns null unless the provider answers.
        /// </summary>
        public static BrandingProvider SECOND_FALSE => extra("SECOND_FALSE");

        public static BrandingProvider SC_SP_ENHANCED_CREDENTIALS_SUPPORT_VISIBLE => extra("SC_SP_ENHANCED_CREDENTIALS_SUPPORT_VISIBLE");

        public static BrandingProvider SC_ENABLE_FRIENDLY_CREDENTIALS => extra("SC_ENABLE_FRIENDLY_CREDENTIALS");

        public static BrandingProvider PrivateLabelingEnabled => extra("PrivateLabelingEnabled");

        public static BrandingProvider NavigationHomeLocation => extra("NavigationHomeLocation");

        public static BrandingProvider IsRtlVersion => extra("IsRtlVersion");

        public static BrandingProvider IsRightToLeft => extra("IsRightToLeft");

        public static BrandingProvider HideGoUpLinkAtUppestLocation => extra("HideGoUpLinkAtUppestLocation");

        public static BrandingProvider FolderUploadEnabled => extra("FolderUploadEnabled");

        /// <summary>
        /// The same holds here: this key gets a null default, not the text "false", because it is
        /// absent from extraKeysOn.
        /// </summary>
        public static BrandingProvider FALSE => extra("FALSE");

        public static BrandingProvider FABRIC_ICONS => extra("FABRIC_ICONS");

        public static BrandingProvider EnableSocialTab => extra("EnableSocialTab");

        public static BrandingProvider EnableSaveEmailSimplifySelections => extra("EnableSaveEmailSimplifySelections");

        public static BrandingProvider EnableSaveAsForFolders => extra("EnableSaveAsForFolders");

        public static BrandingProvider EnableActivityStream => extra("EnableActivityStream");

        public static BrandingProvider DynamicSidebarWidgetEnabled => extra("DynamicSidebarWidgetEnabled");

        public static BrandingProvider BRANDING => extra("BRANDING");

        public static BrandingProvider BrandCondition => extra("BrandCondition");

        public static BrandingProvider AlwaysRestoreBreadcrumbs => extra("AlwaysRestoreBreadcrumbs");

        public static BrandingProvider AllowUnlimitedSites => extra("AllowUnlimitedSites");

        /// <summary>
        /// This is the last entry of extraKeys, so its ordinal is the highest and its instance sits
        /// at the final index of allValues.
        /// </summary>
        public static BrandingProvider AUTO_REFRESH_COLLEAGUES => extra("AUTO_REFRESH_COLLEAGUES");

        /// <summary>
        /// The members mirror the 47 named instances in ordinal order, so a member's numeric value
        /// equals the matching instance's ordinal, for example ShowBookmarks is 19. The extra keys
        /// have no members here, and HideFromJava keeps the nested enum out of the Java view.
        /// </summary>
        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            BreadCrumbsWithSitesList,
            LegacyStyleBreadCrumbs,
            UseLinkStyleCrumbs,
            DefaultUploadOverrideBehavior,
            UseNewOverrideBehaviorDialog,
            DisableFilesEncryption,
            UploadEmptyFolders,
            UploadEmptyFoldersSilent,
            UploadOutlookFolders,
            UploadOverrideExistingFolders,
            DownloadFolders,
            UseMenuStyleTabs,
            ShowViewsToolbar,
            HideFilesTab,
            HideCommunitiesTab,
            HideProfilesTab,
            HideUpdatesTabWhenNoSocialServer,
            DoNotHighlightNewUpdates,
            ShowDocumentUpdates,
            ShowBookmarks,
            EnableMultiSites,
            EnableMultiSocialServer,
            EnableEmailFeatures,
            EnableConnectToOutlook,
            EnablePublicCommunities,
            EnableYammerIntegration,
            EnableCollage,
            EnableEnhancedCredentials,
            DisableClientCertificateAuthentication,
            OnlyHttpsProtocol,
            UseWindowsAuthenticationByDefault,
            SupportsProvisionedAuthentication,
            DefaultEditUserNameEnabled,
            MiscIBMUITweaks,
            ShowFileNamesInPropertiesCaption,
            DisableNewFolderIconInPathDialog,
            FullFilesSearchScopes,
            AlwaysShowCurrentUserName,
            SupportsColleaguesGroupsFilter,
            ShowActivityControlToolTip,
            KeepParseEvents,
            FetchActivitesOnSourceAdded,
            RefreshColleaguesOnPeopleSearchRefresh,
            TranslateBooleanValues,
            AddRecentPeopleInShareDialog,
            SupportRecursiveView,
            HandleBidiStrings
        }
    }
}
