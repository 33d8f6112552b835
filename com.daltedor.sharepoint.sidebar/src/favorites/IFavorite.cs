/*
 * Declares the contract for a sidebar favorite, an ISyncedItem that reports its kind, its
 * addresses and breadcrumbs, its follow and offline flags, its Outlook and metadata sync settings
 * and its internet link. It also nests two enum classes built on java.lang.Enum. FavoriteType
 * names the kind of location and, given a favorite, decides upload permission and display names.
 * CollageSyncStatus holds a three-way sync choice. Each enum maps its constants to fixed strings
 * with toName and back with a case-insensitive fromName that falls back to a default, so parsing
 * never throws but an unknown string becomes that default.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.favorites
{
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.contentlibrary;
    using com.daltedor.settings;
    using com.daltedor.sharepoint.services;

    /// <summary>
    /// The two enums and WithAltServerTypeDisplayName are nested inside this interface, so callers
    /// reach them as IFavorite.FavoriteType, IFavorite.CollageSyncStatus and
    /// IFavorite.WithAltServerTypeDisplayName.
    /// </summary>
    public interface IFavorite : ISyncedItem
    {
        /// <summary>
        /// Returns one of the FavoriteType constants below; that type's canUpload and toDisplayName
        /// take this favorite back as their argument and read its getListType.
        /// </summary>
        FavoriteType getType();

        /// <summary>
        /// the full url that it represented as favorite
        /// </summary>
        string getFullUrl();

        string getFolderPath();

        bool isFollow();

        void follow(bool b1, bool b2);

        string getBreadCrumbs();

        string getSiteUrl();

        bool referToMySite();

        bool getOffline();

        bool isOfflineUserDecision();

        bool isOffline();

        bool isReadOnly();

        void setOffline(bool b);

        void setOfflineUserDecision(bool b);

        ContentLibraryListType getListType();

        string getTitle();

        string getLibraryId();

        bool isSameFavorite(IFavorite @if);

        string getMySiteUrl();

        string getMySiteName();

        string getToolTip();

        string getShortBreadCrumbs();

        void setTitle(string str);

        string getLibraryViewId();

        bool isDefaultView();

        string[] getLibraryTags();

        bool isInitialized(bool b);

        bool isDocumentSet();

        bool isSiteSkyDrive();

        string getDocumentName();

        bool isEncoded();

        bool escapeSpecial();

        bool ifFollowSubFolders();

        SyncOrigin getSyncOrigin();

        SyncOrigin getLinkOrigin();

        bool isHidden();

        string getFavoritesGroupName();

        bool isResolved();

        bool getSyncWithOutlook();

        void setSyncWithOutlook(bool b);

        bool getSyncOutlookFolderHandled();

        void setSyncOutlookFolderHandled(bool b);

        string getSyncMetadataFieldName();

        void setSyncMetadataFieldName(string str);

        string getSyncMetadataFieldValue();

        void setSyncMetadataFieldValue(string str);

        /// <summary>
        /// Takes one of the three CollageSyncStatus constants; a value parsed with
        /// CollageSyncStatus.fromName is sync whenever the stored name is empty or unknown.
        /// </summary>
        void setCollageSyncStatus(CollageSyncStatus ifcss);

        CollageSyncStatus getCollageSyncStatus();


        string getInternetLink();

        void setInternetLink(string str);

        bool hasInternetLink();


        object getContainingFolder();


        // enums

        [Serializable]
        public sealed class CollageSyncStatus : java.lang.Enum
        {
            /// <summary>
            /// These three fields are assigned by the static constructor below, and the public
            /// properties read them. Compare values by reference, as toName does, since the private
            /// constructor allows no other instances.
            /// </summary>
            internal static IFavorite.CollageSyncStatus sync;
            internal static IFavorite.CollageSyncStatus doNotSync;
            internal static IFavorite.CollageSyncStatus notSupported;
            /// <summary>
            /// Holds the constants in ordinal order, 0 to 2. It is never handed out directly;
            /// values() returns a copy.
            /// </summary>
            private static IFavorite.CollageSyncStatus[] allValues;

            public static IFavorite.CollageSyncStatus Sync { get { return sync; } }

            public static IFavorite.CollageSyncStatus DoNotSync { get { return doNotSync; } }

            public static IFavorite.CollageSyncStatus NotSupported { get { return notSupported; } }

            // The name the compiled callers use for Sync.
            public static IFavorite.CollageSyncStatus fmw { get { return sync; } }

            /// <summary>
            /// str becomes the enum name and i the ordinal in java.lang.Enum. Because the
            /// constructor is private, the three instances made by the static constructor are the
            /// only ones.
            /// </summary>
            private CollageSyncStatus(string str, int i)
                    : base(str, i)
            {
            }

            /// <summary>
            /// Returns a fresh array on every call. A caller that overwrites or reorders the result
            /// cannot change allValues, which later calls copy again.
            /// </summary>
            public static IFavorite.CollageSyncStatus[] values()
            {
                var collageSyncStatusesList = allValues;

                var list = new IFavorite.CollageSyncStatus[collageSyncStatusesList.Length];
                Array.Copy(
                    collageSyncStatusesList,
                    list,
                    collageSyncStatusesList.Length
                );

                return list;
            }

            static CollageSyncStatus()
            {
                // Each ordinal equals the constant's index in allValues, so values()[i] has
                // ordinal i.
                sync = new IFavorite.CollageSyncStatus("Sync", 0);
                doNotSync = new IFavorite.CollageSyncStatus("DoNotSync", 1);
                notSupported = new IFavorite.CollageSyncStatus("NotSupported", 2);
                allValues = new IFavorite.CollageSyncStatus[]
                {
                    sync, doNotSync, notSupported
                };
            }

            /// <summary>
            /// Maps each constant to its fixed message string by reference comparison. The closing
            /// base.toString() returns the enum name, such as "DoNotSync", and is reached only if
            /// an instance matches none of the three branches.
            /// </summary>
            public string toName()
            {
                if (this == sync)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_Sync;
                }
                if (this == doNotSync)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_DoNotSync;
                }
                if (this == notSupported)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_NotSupported;
                }

                return base.toString();
            }

            /// <summary>
            /// Inverse of toName. fromName(toName(doNotSync)) returns doNotSync because it compares
            /// against the very string toName returns, ignoring case. A null, empty or unmatched
            /// name returns sync rather than failing.
            /// </summary>
            public static IFavorite.CollageSyncStatus fromName(string name)
            {
                // Only a name that passes JTextUtil.notEmpty is compared; any other name skips the
                // comparisons and reaches the default below.
                if (com.daltedor.common.JTextUtil.notEmpty(name))
                {
                    if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_Sync
                    ))
                    {
                        return sync;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_DoNotSync
                    ))
                    {
                        return doNotSync;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.CollageSync_NotSupported
                    ))
                    {
                        return notSupported;
                    }
                }

                // The shared default for an empty or unrecognised name, so a missing stored status
                // reads as sync.
                return sync;
            }

            /// <summary>
            /// Looks up by enum name, the first constructor argument such as "NotSupported",
            /// through java.lang.Enum.valueOf and the class literal. fromName instead matches the
            /// toName message strings.
            /// </summary>
            public static IFavorite.CollageSyncStatus valueOf(string str)
            {
                return (IFavorite.CollageSyncStatus)java.lang.Enum.valueOf(
                    ikvm.@internal.ClassLiteral<IFavorite.CollageSyncStatus>.Value,
                    str
                );
            }
        }

        // FavoriteType Enum
        [Serializable]
        public sealed class FavoriteType : java.lang.Enum
        {
            internal static IFavorite.FavoriteType none;
            internal static IFavorite.FavoriteType site;
            internal static IFavorite.FavoriteType followedSite;
            internal static IFavorite.FavoriteType office365Group;
            internal static IFavorite.FavoriteType office365Team;
            internal static IFavorite.FavoriteType office365TeamChannel;
            internal static IFavorite.FavoriteType office365PrivateTeamChannel;
            internal static IFavorite.FavoriteType office365SharedTeamChannel;
            internal static IFavorite.FavoriteType siteSkyDrive;
            internal static IFavorite.FavoriteType folder;
            internal static IFavorite.FavoriteType document;
            internal static IFavorite.FavoriteType documentSet;
            internal static IFavorite.FavoriteType library;
            internal static IFavorite.FavoriteType libraryLink;
            internal static IFavorite.FavoriteType libraryOfflineSkyDrivePro;
            internal static IFavorite.FavoriteType libraryOffline;
            internal static IFavorite.FavoriteType allFavorites;
            internal static IFavorite.FavoriteType allOffice365Groups;
            /// <summary>
            /// Set only through the three-argument constructor. It is true for followedSite, the
            /// five group, team and channel types, allFavorites, allOffice365Groups,
            /// sharePointSites and recentLocations.
            /// </summary>
            private bool _isVirt;
            /// <summary>
            /// Holds the eighteen constants from the static constructor, none through
            /// allOffice365Groups, in ordinal order. values() copies it.
            /// </summary>
            private static IFavorite.FavoriteType[] allValues;

            public static IFavorite.FavoriteType None { get { return none; } }

            public static IFavorite.FavoriteType Site { get { return site; } }

            public static IFavorite.FavoriteType FollowedSite { get { return followedSite; } }

            public static IFavorite.FavoriteType Office365Group { get { return office365Group; } }

            public static IFavorite.FavoriteType Office365Team { get { return office365Team; } }

            public static IFavorite.FavoriteType Office365TeamChannel { get { return office365TeamChannel; } }

            public static IFavorite.FavoriteType Office365PrivateTeamChannel { get { return office365PrivateTeamChannel; } }

            public static IFavorite.FavoriteType Office365SharedTeamChannel { get { return office365SharedTeamChannel; } }

            public static IFavorite.FavoriteType SiteSkyDrive { get { return siteSkyDrive; } }

            public static IFavorite.FavoriteType Folder { get { return folder; } }

            public static IFavorite.FavoriteType Document { get { return document; } }

            public static IFavorite.FavoriteType DocumentSet { get { return documentSet; } }

            public static IFavorite.FavoriteType Library { get { return library; } }

            public static IFavorite.FavoriteType LibraryLink { get { return libraryLink; } }

            public static IFavorite.FavoriteType LibraryOfflineSkyDrivePro { get { return libraryOfflineSkyDrivePro; } }

            public static IFavorite.FavoriteType LibraryOffline { get { return libraryOffline; } }

            public static IFavorite.FavoriteType AllFavorites { get { return allFavorites; } }

            public static IFavorite.FavoriteType AllOffice365Groups { get { return allOffice365Groups; } }

            // Names the compiled callers use for the group, team and channel types and for Library.
            public static IFavorite.FavoriteType fng { get { return office365Group; } }
            public static IFavorite.FavoriteType fnh { get { return office365Team; } }
            public static IFavorite.FavoriteType fni { get { return office365TeamChannel; } }
            public static IFavorite.FavoriteType fnj { get { return office365PrivateTeamChannel; } }
            public static IFavorite.FavoriteType fnk { get { return office365SharedTeamChannel; } }
            public static IFavorite.FavoriteType fnp { get { return library; } }
            public static IFavorite.FavoriteType fnf { get { return followedSite; } }
            public static IFavorite.FavoriteType fnt { get { return allFavorites; } }
            public static IFavorite.FavoriteType fnu { get { return allOffice365Groups; } }
            public static IFavorite.FavoriteType SITE { get { return site; } }
            public static IFavorite.FavoriteType FOLDER { get { return folder; } }
            public static IFavorite.FavoriteType DocumentLibrary { get { return library; } }
            public static IFavorite.FavoriteType Office365PrivateChannel { get { return office365PrivateTeamChannel; } }
            public static IFavorite.FavoriteType Favorites { get { return allFavorites; } }

            // Further kinds of location: a person, an Outlook folder, My Site, and the virtual
            // all-sites and recent-locations lists.
            private static readonly IFavorite.FavoriteType person = new IFavorite.FavoriteType("Person", 18);
            private static readonly IFavorite.FavoriteType outlookFolder = new IFavorite.FavoriteType("OutlookFolder", 19);
            private static readonly IFavorite.FavoriteType mySite = new IFavorite.FavoriteType("MySite", 20);
            /// <summary>
            /// Built with the three-argument constructor, so isVirtualFavorite is true for this
            /// type and for recentLocations. Like person, outlookFolder and mySite, it carries an
            /// ordinal from 18 to 22, after the last one in allValues, and is not among the entries
            /// values() returns.
            /// </summary>
            private static readonly IFavorite.FavoriteType sharePointSites = new IFavorite.FavoriteType("SharePointSites", 21, true);
            private static readonly IFavorite.FavoriteType recentLocations = new IFavorite.FavoriteType("RecentLocations", 22, true);
            public static IFavorite.FavoriteType Person { get { return person; } }
            public static IFavorite.FavoriteType PERSON { get { return person; } }
            public static IFavorite.FavoriteType OutlookFolder { get { return outlookFolder; } }
            public static IFavorite.FavoriteType MY_SITE { get { return mySite; } }
            public static IFavorite.FavoriteType SharePointSites { get { return sharePointSites; } }
            public static IFavorite.FavoriteType RECENT_LOCATIONS { get { return recentLocations; } }

            /// <summary>
            /// Decides upload permission in two tiers. The group, team and channel types always
            /// allow upload without reading fav. Folder, documentSet, libraryLink and library allow
            /// it only when fav's list type is DocumentLibrary. Every other type returns false,
            /// again without reading fav.
            /// </summary>
            public bool canUpload(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
            {
                // True for every type except the five group, team and channel types. Those skip to
                // return true, so fav may even be null for them.
                if (this != office365Group &&
                    this != office365Team &&
                    this != office365TeamChannel &&
                    this != office365PrivateTeamChannel &&
                    this != office365SharedTeamChannel)
                {
                    // && binds tighter than ||, so this reads (not one of the four container
                    // types) || (list type is not DocumentLibrary). For site, the first part is
                    // true and short-circuits to false without touching fav. For folder, it
                    // depends on fav.getListType(): DocumentLibrary gives true, anything else
                    // gives false.
                    if (this != folder &&
                        this != documentSet &&
                        this != libraryLink &&
                        this != library ||
                        fav.getListType() != com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary)
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Maps a type to its fixed message string. preferDocumentLibrary only affects library
            /// and libraryLink, choosing the library strings over the list strings. none, document,
            /// allFavorites, allOffice365Groups and the five types declared above fall through to
            /// the enum name.
            /// </summary>
            public string toName(bool preferDocumentLibrary)
            {
                if (this == site)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Site;
                }
                if (this == followedSite)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_FollowedSite;
                }
                if (this == siteSkyDrive)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_SiteSkyDrive;
                }
                if (this == library)
                {
                    return preferDocumentLibrary ? com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Library : com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_List;
                }
                if (this == libraryOffline)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryOffline;
                }
                if (this == libraryOfflineSkyDrivePro)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryOfflineSkyDrivePro;
                }
                if (this == folder)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Folder;
                }
                if (this == documentSet)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_DocumentSet;
                }
                if (this == libraryLink)
                {
                    return preferDocumentLibrary ? com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryLink : com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_ListLink;
                }
                if (this == office365Group)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365Group;
                }
                if (this == office365Team)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365Team;
                }
                if (this == office365TeamChannel)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365TeamChannel;
                }
                if (this == office365PrivateTeamChannel)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365PrivateTeamChannel;
                }
                if (this == office365SharedTeamChannel)
                {
                    return com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365SharedTeamChannel;
                }

                // Calls java.lang.Enum's toString, not the override below, so it returns the
                // constructor name, such as "Document", instead of recursing back into toName.
                return base.toString();
            }

            /// <summary>
            /// Returns a new eighteen-element copy on each call. Editing it leaves allValues and
            /// later results unchanged.
            /// </summary>
            public static IFavorite.FavoriteType[] values()
            {
                var favoriteTypesList = allValues;

                var list = new IFavorite.FavoriteType[favoriteTypesList.Length];
                Array.Copy(
                    favoriteTypesList,
                    list,
                    favoriteTypesList.Length
                );

                return list;
            }

            /// <summary>
            /// Passes true only when fav's list type is DocumentLibrary. fav is read on every call,
            /// even for types whose name ignores the flag, so it must not be null here.
            /// </summary>
            public string toDisplayName(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
            {
                return com.daltedor.sharepoint.sidebar.SideBarMessages.getFavoriteTypeDisplayName(
                    this,
                    fav.getListType() == com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary
                );
            }

            /// <summary>
            /// Reports the flag fixed at construction. No method changes it afterwards, so a given
            /// constant always answers the same way.
            /// </summary>
            public bool isVirtualFavorite()
            {
                return _isVirt;
            }

            /// <summary>
            /// The two-argument form used for the non-virtual types; it passes false for isVirt.
            /// </summary>
            private FavoriteType(string str, int i)
                    : this(str, i, false)
            {
            }

            /// <summary>
            /// str and i go to java.lang.Enum as the name and ordinal, and isVirt is kept for
            /// isVirtualFavorite.
            /// </summary>
            private FavoriteType(string str, int i, bool isVirt)
                    : base(str, i)
            {
                _isVirt = isVirt;
            }

            /// <summary>
            /// Uses the library wording. Because toString below returns this too, string conversion
            /// of library yields the Favorite_Library string, never Favorite_List.
            /// </summary>
            public string toName()
            {
                return toName(true);
            }

            /// <summary>
            /// Ordinals 0 to 17 match each constant's index in allValues. These assignments run
            /// after the static field initializers above, so person through recentLocations already
            /// exist when this body starts.
            /// </summary>
            static FavoriteType()
            {
                none = new IFavorite.FavoriteType("None", 0);
                site = new IFavorite.FavoriteType("Site", 1);
                followedSite = new IFavorite.FavoriteType("FollowedSite", 2, true);
                office365Group = new IFavorite.FavoriteType("Office365Group", 3, true);
                office365Team = new IFavorite.FavoriteType("Office365Team", 4, true);
                office365TeamChannel = new IFavorite.FavoriteType("Office365TeamChannel", 5, true);
                office365PrivateTeamChannel = new IFavorite.FavoriteType("Office365PrivateTeamChannel", 6, true);
                office365SharedTeamChannel = new IFavorite.FavoriteType("Office365SharedTeamChannel", 7, true);
                siteSkyDrive = new IFavorite.FavoriteType("SiteSkyDrive", 8);
                folder = new IFavorite.FavoriteType("Folder", 9);
                document = new IFavorite.FavoriteType("Document", 10);
                documentSet = new IFavorite.FavoriteType("DocumentSet", 11);
                library = new IFavorite.FavoriteType("Library", 12);
                libraryLink = new IFavorite.FavoriteType("LibraryLink", 13);
                libraryOfflineSkyDrivePro = new IFavorite.FavoriteType("LibraryOfflineSkyDrivePro", 14);
                libraryOffline = new IFavorite.FavoriteType("LibraryOffline", 15);
                allFavorites = new IFavorite.FavoriteType("AllFavorites", 16, true);
                allOffice365Groups = new IFavorite.FavoriteType("AllOffice365Groups", 17, true);
                allValues = new IFavorite.FavoriteType[]
                {
                    none, site, followedSite, office365Group, office365Team,
                    office365TeamChannel, office365PrivateTeamChannel, office365SharedTeamChannel, siteSkyDrive, folder,
                    document, documentSet, library, libraryLink, libraryOfflineSkyDrivePro,
                    libraryOffline, allFavorites, allOffice365Groups
                };
            }

            /// <summary>
            /// Overrides the java.lang.Enum default so that printing or concatenating a
            /// FavoriteType gives its toName(true) string. Named types without a branch still show
            /// their enum name.
            /// </summary>
            public override string toString()
            {
                return toName();
            }

            /// <summary>
            /// Parses the strings toName produces, ignoring case, and tests them in order, so the
            /// first match wins. It returns none for a null, empty or unmatched name.
            /// </summary>
            public static IFavorite.FavoriteType fromName(string name)
            {
                if (com.daltedor.common.JTextUtil.notEmpty(name))
                {
                    // A round trip is not guaranteed. toName(false) for library yields
                    // Favorite_List, which no branch tests, so fromName gives back none. The same
                    // holds for libraryLink with Favorite_ListLink.
                    if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Site
                    ))
                    {
                        return site;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_FollowedSite
                    ))
                    {
                        return followedSite;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_SiteSkyDrive
                    ))
                    {
                        return siteSkyDrive;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Library
                    ))
                    {
                        return library;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryOffline
                    ))
                    {
                        return libraryOffline;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryOfflineSkyDrivePro
                    ))
                    {
                        return libraryOfflineSkyDrivePro;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Folder
                    ))
                    {
                        return folder;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_DocumentSet
                    ))
                    {
                        return documentSet;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_LibraryLink
                    ))
                    {
                        return libraryLink;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365Group
                    ))
                    {
                        return office365Group;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365Team
                    ))
                    {
                        return office365Team;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365TeamChannel
                    ))
                    {
                        return office365TeamChannel;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365PrivateTeamChannel
                    ))
                    {
                        return office365PrivateTeamChannel;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(
                        name,
                        com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.Favorite_Office365SharedTeamChannel
                    ))
                    {
                        return office365SharedTeamChannel;
                    }
                }

                // The fallback also covers document, allFavorites, allOffice365Groups and the five
                // types declared separately, because none of them has a branch above.
                return none;
            }

            /// <summary>
            /// Resolves by enum name, such as "LibraryLink", through java.lang.Enum.valueOf and the
            /// class literal. This differs from fromName, which matches the message strings and
            /// never throws.
            /// </summary>
            public static IFavorite.FavoriteType valueOf(string str)
            {
                return (IFavorite.FavoriteType)java.lang.Enum.valueOf(
                    ikvm.@internal.ClassLiteral<IFavorite.FavoriteType>.Value,
                    str
                );
            }
        }

        /// <summary>
        /// A favorite that supplies one more string, getAltServerDisplayName, on top of everything
        /// IFavorite requires.
        /// </summary>
        public interface WithAltServerTypeDisplayName : IFavorite
        {
            string getAltServerDisplayName();
        }
    }
}
