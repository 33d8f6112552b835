using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Daltedor.Harmony.AddIn.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class DisplayStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal DisplayStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Daltedor.Harmony.AddIn.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string key)
        {
            return ResourceManager.GetString(key, resourceCulture);
        }

        internal static string About { get { return Get("About"); } }
        internal static string Advanced { get { return Get("Advanced"); } }
        internal static string All_sites { get { return Get("All_sites"); } }
        internal static string Always { get { return Get("Always"); } }
        internal static string Collage { get { return Get("Collage"); } }
        internal static string CompatibilityMode1709Message { get { return Get("CompatibilityMode1709Message"); } }
        internal static string CompatibilityMode1803Message { get { return Get("CompatibilityMode1803Message"); } }
        internal static string CorruptedConfigurationMessage { get { return Get("CorruptedConfigurationMessage"); } }
        internal static string Default_View { get { return Get("Default_View"); } }
        internal static string DoYouWantToSaveTo { get { return Get("DoYouWantToSaveTo"); } }
        internal static string DoYouWantToSaveWith { get { return Get("DoYouWantToSaveWith"); } }
        internal static string Drag_and_Drop { get { return Get("Drag_and_Drop"); } }
        internal static string E_mail_Settings { get { return Get("E_mail_Settings"); } }
        internal static string FailedReplaceAttachmentsNoSend { get { return Get("FailedReplaceAttachmentsNoSend"); } }
        internal static string FailedReplaceAttachmentsOnSend { get { return Get("FailedReplaceAttachmentsOnSend"); } }
        internal static string FailedReplaceAttachmentsTitle { get { return Get("FailedReplaceAttachmentsTitle"); } }
        internal static string FailedSaveAttachmentsNoSend { get { return Get("FailedSaveAttachmentsNoSend"); } }
        internal static string FailedSaveAttachmentsOnSend { get { return Get("FailedSaveAttachmentsOnSend"); } }
        internal static string FailedSaveAttachmentsTitle { get { return Get("FailedSaveAttachmentsTitle"); } }
        internal static string FailedSaveMessageNoSend { get { return Get("FailedSaveMessageNoSend"); } }
        internal static string FailedSaveMessageTitle { get { return Get("FailedSaveMessageTitle"); } }
        internal static string Favorites { get { return Get("Favorites"); } }
        internal static string HarmonyOnTheWeb { get { return Get("HarmonyOnTheWeb"); } }
        internal static string Hide__0__Sidebar { get { return Get("Hide__0__Sidebar"); } }
        internal static string HideSidebar { get { return Get("HideSidebar"); } }
        internal static string InviteBody { get { return Get("InviteBody"); } }
        internal static string InviteMultipleAddins { get { return Get("InviteMultipleAddins"); } }
        internal static string InviteSubject { get { return Get("InviteSubject"); } }
        internal static string K2_Worklist { get { return Get("K2_Worklist"); } }
        internal static string Language { get { return Get("Language"); } }
        internal static string lblNetworkText { get { return Get("lblNetworkText"); } }
        internal static string lblOfficeOnlineLinksText { get { return Get("lblOfficeOnlineLinksText"); } }
        internal static string LessOptions { get { return Get("LessOptions"); } }
        internal static string MatchOutlook { get { return Get("MatchOutlook"); } }
        internal static string MessageMoved { get { return Get("MessageMoved"); } }
        internal static string MoreOptions { get { return Get("MoreOptions"); } }
        internal static string Network_Settings { get { return Get("Network_Settings"); } }
        internal static string Never { get { return Get("Never"); } }
        internal static string NoSelectedLocation { get { return Get("NoSelectedLocation"); } }
        internal static string NotSupportedOnVistaMessage { get { return Get("NotSupportedOnVistaMessage"); } }
        internal static string OnlineHelp { get { return Get("OnlineHelp"); } }
        internal static string OpenInHarmonyText { get { return Get("OpenInHarmonyText"); } }
        internal static string Options { get { return Get("Options"); } }
        internal static string OutlookRestart { get { return Get("OutlookRestart"); } }
        internal static string PoweredBy { get { return Get("PoweredBy"); } }
        internal static string PreferencesButtonOptions { get { return Get("PreferencesButtonOptions"); } }
        internal static string ProductSidebar { get { return Get("ProductSidebar"); } }
        internal static string RememberMyChoice { get { return Get("RememberMyChoice"); } }
        internal static string Rename { get { return Get("Rename"); } }
        internal static string ReplaceMenuSuperTips { get { return Get("ReplaceMenuSuperTips"); } }
        internal static string RestartOutlook { get { return Get("RestartOutlook"); } }
        internal static string RestartRequired { get { return Get("RestartRequired"); } }
        internal static string SaveDialogAppearsOnSend { get { return Get("SaveDialogAppearsOnSend"); } }
        internal static string SaveTo { get { return Get("SaveTo"); } }
        internal static string SaveWith { get { return Get("SaveWith"); } }
        internal static string SelectLocation { get { return Get("SelectLocation"); } }
        internal static string SendLogsBodyText { get { return Get("SendLogsBodyText"); } }
        internal static string SendLogsEmailSubject { get { return Get("SendLogsEmailSubject"); } }
        internal static string SendLogsMenu { get { return Get("SendLogsMenu"); } }
        internal static string SendMessageAnyway { get { return Get("SendMessageAnyway"); } }
        internal static string ShowDocumentsInSidebar { get { return Get("ShowDocumentsInSidebar"); } }
        internal static string ShowSidebar { get { return Get("ShowSidebar"); } }
        internal static string StartUp { get { return Get("StartUp"); } }
        internal static string Updates { get { return Get("Updates"); } }
        internal static string WaitForUploadFinish { get { return Get("WaitForUploadFinish"); } }
    }
}
