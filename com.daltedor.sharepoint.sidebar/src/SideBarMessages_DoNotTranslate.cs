/*
 * Holds fixed, non-localized strings for the sidebar (relative paths, registry names, favorite and
 * mail item type identifiers, tab names, URLs and a JSON response) as public static fields filled
 * from a properties bundle. The static constructor asks Eclipse NLS to load that bundle once, on
 * first use of the class, and copy each entry into the field whose name matches its key. Code
 * elsewhere then reads the fields directly. No instance is ever created, so all of its state lives
 * in these static fields.
 */
namespace com.daltedor.sharepoint.sidebar{
using System.Runtime.CompilerServices;
public class SideBarMessages_DoNotTranslate : org.eclipse.osgi.util.NLS
{
/// <summary>
/// NLS turns this dotted name into a resource path by replacing dots with slashes and appending
/// .properties, then looks it up through the class's loader. Moving or renaming the properties file
/// therefore means changing this constant to match.
/// </summary>
private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.sidebar_DoNotTranslate";
/// <summary>
/// Each public static string below is bound by exact name to a key in the bundle. Renaming a field
/// without renaming its key in the properties file leaves that field without its intended value.
/// </summary>
public static string MySiteDocumentsLibRelPath;
public static string MySiteSharedDocumentsRelPath;
public static string SkyDriveProFolderPrefix;
public static string SharePointOffline_GrooveInstallRootPath;
public static string SharePointOffline_GrooveInstallRootKey;
public static string SharePointOffline_OneDriveTenants;
public static string SharePointOffline_OneDriveAccountsRootPath;
public static string SharePointOffline_LocalSyncClientDiskLocationRegistryPropName;
public static string SharePointOffline_SkyDriveSpFolderName;
public static string SharePointOffline_OneDrive17CommandLine;
public static string Favorite_Document;
public static string Favorite_DocumentSet;
public static string Favorite_Folder;
public static string Favorite_FollowedSite;
public static string Favorite_Library;
public static string Favorite_LibraryLink;
public static string Favorite_List;
public static string Favorite_ListLink;
public static string Favorite_LibraryOffline;
public static string Favorite_LibraryOfflineSkyDrivePro;
public static string Favorite_Site;
public static string Favorite_SiteSkyDrive;
public static string Favorite_Office365Group;
public static string Favorite_Office365Team;
public static string Favorite_Office365TeamChannel;
public static string Favorite_Office365PrivateTeamChannel;
public static string Favorite_Office365SharedTeamChannel;
public static string CollageSync_Sync;
public static string CollageSync_DoNotSync;
public static string CollageSync_NotSupported;
public static string CollageSaveToSharePoint_Success;
public static string CollageSaveToSharePoint_Error;
public static string MailItem_Activity;
public static string MailItem_Appointment;
public static string MailItem_Contact;
public static string MailItem_DistList;
public static string MailItem_Document;
public static string MailItem_Note;
public static string MailItem_Post;
public static string MailItem_StickyNote;
public static string MailItem_Report;
public static string MailItem_Resend;
public static string MailItem_Schedule;
public static string MailItem_Task;
public static string ObvaroPrefsPath;
public static string FavoritesGroupName;
public static string ListsGroupName;
public static string SitesGroupName;
public static string freeVersionHeartBeatHookUrl;
public static string TopicsFreeEditionUrl;
public static string EnterpriseSearchViewId;
public static string CollageLearnMore;
public static string TopicsTabName;
public static string YammerTabName;
public static string DrillDownTabName;
public static string K2TabName;
public static string K2_FailedToConnectTitle;
public static string K2_FailedToConnectBody;
public static string TopicsIntegratedBC_DiscoverMoreAbout;
public static string SuccessJsonResponse;
/// <summary>
/// Runs before any static field is first read, so callers see the loaded values rather than unset
/// fields.
/// </summary>
static SideBarMessages_DoNotTranslate()
{
// The class literal tells NLS which class's public static fields to fill and which class loader to
// search for the bundle.
org.eclipse.osgi.util.NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<SideBarMessages_DoNotTranslate>.Value);
}
private static string[] fakeUse ()
{
return new string[] {SkyDriveProFolderPrefix, SharePointOffline_GrooveInstallRootPath, SharePointOffline_OneDriveTenants, SharePointOffline_OneDriveAccountsRootPath, SharePointOffline_SkyDriveSpFolderName, SharePointOffline_OneDrive17CommandLine, SharePointOffline_GrooveInstallRootKey, SharePointOffline_LocalSyncClientDiskLocationRegistryPropName, MailItem_Activity, MailItem_Appointment, MailItem_Contact, MailItem_DistList, MailItem_Document, MailItem_Note, MailItem_Post, MailItem_StickyNote, MailItem_Report, MailItem_Resend, MailItem_Schedule, MailItem_Task, Favorite_Document, Favorite_DocumentSet, Favorite_Folder, Favorite_List, Favorite_ListLink, Favorite_Library, Favorite_LibraryLink, Favorite_LibraryOffline, Favorite_LibraryOfflineSkyDrivePro, Favorite_Office365Team, Favorite_Office365TeamChannel, Favorite_Office365PrivateTeamChannel, Favorite_Site, Favorite_FollowedSite, Favorite_Office365Group, Favorite_SiteSkyDrive, FavoritesGroupName, ListsGroupName, SitesGroupName, CollageSaveToSharePoint_Success, CollageSaveToSharePoint_Error, TopicsTabName, YammerTabName, DrillDownTabName, K2TabName, freeVersionHeartBeatHookUrl, TopicsFreeEditionUrl};
}
/// <summary>
/// Private, so the class is used only through its static fields and is never instantiated.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
private SideBarMessages_DoNotTranslate ()
{
}
}
}
