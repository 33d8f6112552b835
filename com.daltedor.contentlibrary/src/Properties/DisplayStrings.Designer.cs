namespace com.daltedor.contentlibrary.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("com.daltedor.contentlibrary.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ApprovalStatusApproved {
            get {
                return ResourceManager.GetString("ApprovalStatusApproved", resourceCulture);
            }
        }
        
        internal static string ApprovalStatusDraft {
            get {
                return ResourceManager.GetString("ApprovalStatusDraft", resourceCulture);
            }
        }
        
        internal static string ApprovalStatusNotEnabled {
            get {
                return ResourceManager.GetString("ApprovalStatusNotEnabled", resourceCulture);
            }
        }
        
        internal static string ApprovalStatusPending {
            get {
                return ResourceManager.GetString("ApprovalStatusPending", resourceCulture);
            }
        }
        
        internal static string ApprovalStatusRejected {
            get {
                return ResourceManager.GetString("ApprovalStatusRejected", resourceCulture);
            }
        }
        
        internal static string ApprovalStatusScheduled {
            get {
                return ResourceManager.GetString("ApprovalStatusScheduled", resourceCulture);
            }
        }
        
        internal static string at {
            get {
                return ResourceManager.GetString("at", resourceCulture);
            }
        }
        
        internal static string Cal_at {
            get {
                return ResourceManager.GetString("Cal_at", resourceCulture);
            }
        }
        
        internal static string Cal_DailyEveryDay {
            get {
                return ResourceManager.GetString("Cal_DailyEveryDay", resourceCulture);
            }
        }
        
        internal static string Cal_DailyEveryOneDay {
            get {
                return ResourceManager.GetString("Cal_DailyEveryOneDay", resourceCulture);
            }
        }
        
        internal static string Cal_DailyEveryWeekday {
            get {
                return ResourceManager.GetString("Cal_DailyEveryWeekday", resourceCulture);
            }
        }
        
        internal static string Cal_Day {
            get {
                return ResourceManager.GetString("Cal_Day", resourceCulture);
            }
        }
        
        internal static string Cal_effective {
            get {
                return ResourceManager.GetString("Cal_effective", resourceCulture);
            }
        }
        
        internal static string Cal_EveryWeek {
            get {
                return ResourceManager.GetString("Cal_EveryWeek", resourceCulture);
            }
        }
        
        internal static string Cal_First {
            get {
                return ResourceManager.GetString("Cal_First", resourceCulture);
            }
        }
        
        internal static string Cal_Fourth {
            get {
                return ResourceManager.GetString("Cal_Fourth", resourceCulture);
            }
        }
        
        internal static string Cal_from {
            get {
                return ResourceManager.GetString("Cal_from", resourceCulture);
            }
        }
        
        internal static string Cal_Last {
            get {
                return ResourceManager.GetString("Cal_Last", resourceCulture);
            }
        }
        
        internal static string Cal_Monthly {
            get {
                return ResourceManager.GetString("Cal_Monthly", resourceCulture);
            }
        }
        
        internal static string Cal_MonthlyByDay {
            get {
                return ResourceManager.GetString("Cal_MonthlyByDay", resourceCulture);
            }
        }
        
        internal static string Cal_MonthlyByDayEveryMonth {
            get {
                return ResourceManager.GetString("Cal_MonthlyByDayEveryMonth", resourceCulture);
            }
        }
        
        internal static string Cal_MonthlyEveryMonth {
            get {
                return ResourceManager.GetString("Cal_MonthlyEveryMonth", resourceCulture);
            }
        }
        
        internal static string Cal_Second {
            get {
                return ResourceManager.GetString("Cal_Second", resourceCulture);
            }
        }
        
        internal static string Cal_Third {
            get {
                return ResourceManager.GetString("Cal_Third", resourceCulture);
            }
        }
        
        internal static string Cal_to {
            get {
                return ResourceManager.GetString("Cal_to", resourceCulture);
            }
        }
        
        internal static string Cal_until {
            get {
                return ResourceManager.GetString("Cal_until", resourceCulture);
            }
        }
        
        internal static string Cal_WeekDay {
            get {
                return ResourceManager.GetString("Cal_WeekDay", resourceCulture);
            }
        }
        
        internal static string Cal_WeekendDay {
            get {
                return ResourceManager.GetString("Cal_WeekendDay", resourceCulture);
            }
        }
        
        internal static string Cal_Weekly {
            get {
                return ResourceManager.GetString("Cal_Weekly", resourceCulture);
            }
        }
        
        internal static string Cal_Yearly {
            get {
                return ResourceManager.GetString("Cal_Yearly", resourceCulture);
            }
        }
        
        internal static string Cal_YearlyByDay {
            get {
                return ResourceManager.GetString("Cal_YearlyByDay", resourceCulture);
            }
        }
        
        internal static string ChatsAndMeetingsDisplayName {
            get {
                return ResourceManager.GetString("ChatsAndMeetingsDisplayName", resourceCulture);
            }
        }
        
        internal static string ChooseCertificate {
            get {
                return ResourceManager.GetString("ChooseCertificate", resourceCulture);
            }
        }
        
        internal static string ContentSiteConnection_getFactory_Unknown_server_type {
            get {
                return ResourceManager.GetString("ContentSiteConnection_getFactory_Unknown_server_type", resourceCulture);
            }
        }
        
        internal static string ContentType {
            get {
                return ResourceManager.GetString("ContentType", resourceCulture);
            }
        }
        
        internal static string DayOfWeek1 {
            get {
                return ResourceManager.GetString("DayOfWeek1", resourceCulture);
            }
        }
        
        internal static string DayOfWeek2 {
            get {
                return ResourceManager.GetString("DayOfWeek2", resourceCulture);
            }
        }
        
        internal static string DayOfWeek3 {
            get {
                return ResourceManager.GetString("DayOfWeek3", resourceCulture);
            }
        }
        
        internal static string DayOfWeek4 {
            get {
                return ResourceManager.GetString("DayOfWeek4", resourceCulture);
            }
        }
        
        internal static string DayOfWeek5 {
            get {
                return ResourceManager.GetString("DayOfWeek5", resourceCulture);
            }
        }
        
        internal static string DayOfWeek6 {
            get {
                return ResourceManager.GetString("DayOfWeek6", resourceCulture);
            }
        }
        
        internal static string DayOfWeek7 {
            get {
                return ResourceManager.GetString("DayOfWeek7", resourceCulture);
            }
        }
        
        internal static string EditPropertyOnTheServer {
            get {
                return ResourceManager.GetString("EditPropertyOnTheServer", resourceCulture);
            }
        }
        
        internal static string FactoryDisplayName {
            get {
                return ResourceManager.GetString("FactoryDisplayName", resourceCulture);
            }
        }
        
        internal static string FactoryEntDisplayName {
            get {
                return ResourceManager.GetString("FactoryEntDisplayName", resourceCulture);
            }
        }
        
        internal static string FieldTitle_AppIcon {
            get {
                return ResourceManager.GetString("FieldTitle_AppIcon", resourceCulture);
            }
        }
        
        internal static string FieldTitle_Created {
            get {
                return ResourceManager.GetString("FieldTitle_Created", resourceCulture);
            }
        }
        
        internal static string FieldTitle_CreatedBy {
            get {
                return ResourceManager.GetString("FieldTitle_CreatedBy", resourceCulture);
            }
        }
        
        internal static string FieldTitle_DocIcon {
            get {
                return ResourceManager.GetString("FieldTitle_DocIcon", resourceCulture);
            }
        }
        
        internal static string FieldTitle_FileSize {
            get {
                return ResourceManager.GetString("FieldTitle_FileSize", resourceCulture);
            }
        }
        
        internal static string FieldTitle_Modified {
            get {
                return ResourceManager.GetString("FieldTitle_Modified", resourceCulture);
            }
        }
        
        internal static string FieldTitle_ModifiedBy {
            get {
                return ResourceManager.GetString("FieldTitle_ModifiedBy", resourceCulture);
            }
        }
        
        internal static string FieldTitle_Name {
            get {
                return ResourceManager.GetString("FieldTitle_Name", resourceCulture);
            }
        }
        
        internal static string FieldTitle_Path {
            get {
                return ResourceManager.GetString("FieldTitle_Path", resourceCulture);
            }
        }
        
        internal static string FieldTitle_SharedBy {
            get {
                return ResourceManager.GetString("FieldTitle_SharedBy", resourceCulture);
            }
        }
        
        internal static string FieldTitle_SharedDate {
            get {
                return ResourceManager.GetString("FieldTitle_SharedDate", resourceCulture);
            }
        }
        
        internal static string FieldTitle_SiteName {
            get {
                return ResourceManager.GetString("FieldTitle_SiteName", resourceCulture);
            }
        }
        
        internal static string FieldTitle_Title {
            get {
                return ResourceManager.GetString("FieldTitle_Title", resourceCulture);
            }
        }
        
        internal static string FieldType_SortAscending_DateTime {
            get {
                return ResourceManager.GetString("FieldType_SortAscending_DateTime", resourceCulture);
            }
        }
        
        internal static string FieldType_SortAscending_Generic {
            get {
                return ResourceManager.GetString("FieldType_SortAscending_Generic", resourceCulture);
            }
        }
        
        internal static string FieldType_SortAscending_Number {
            get {
                return ResourceManager.GetString("FieldType_SortAscending_Number", resourceCulture);
            }
        }
        
        internal static string FieldType_SortDescending_DateTime {
            get {
                return ResourceManager.GetString("FieldType_SortDescending_DateTime", resourceCulture);
            }
        }
        
        internal static string FieldType_SortDescending_Generic {
            get {
                return ResourceManager.GetString("FieldType_SortDescending_Generic", resourceCulture);
            }
        }
        
        internal static string FieldType_SortDescending_Number {
            get {
                return ResourceManager.GetString("FieldType_SortDescending_Number", resourceCulture);
            }
        }
        
        internal static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_AnnouncementList {
            get {
                return ResourceManager.GetString("ListDisplayName_AnnouncementList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_ContactList {
            get {
                return ResourceManager.GetString("ListDisplayName_ContactList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_CustomList {
            get {
                return ResourceManager.GetString("ListDisplayName_CustomList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_DocumentLibrary {
            get {
                return ResourceManager.GetString("ListDisplayName_DocumentLibrary", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_EventList {
            get {
                return ResourceManager.GetString("ListDisplayName_EventList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_IssueList {
            get {
                return ResourceManager.GetString("ListDisplayName_IssueList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_LinkList {
            get {
                return ResourceManager.GetString("ListDisplayName_LinkList", resourceCulture);
            }
        }
        
        internal static string ListDisplayName_TaskList {
            get {
                return ResourceManager.GetString("ListDisplayName_TaskList", resourceCulture);
            }
        }
        
        internal static string MonthOfYear1 {
            get {
                return ResourceManager.GetString("MonthOfYear1", resourceCulture);
            }
        }
        
        internal static string MonthOfYear10 {
            get {
                return ResourceManager.GetString("MonthOfYear10", resourceCulture);
            }
        }
        
        internal static string MonthOfYear11 {
            get {
                return ResourceManager.GetString("MonthOfYear11", resourceCulture);
            }
        }
        
        internal static string MonthOfYear12 {
            get {
                return ResourceManager.GetString("MonthOfYear12", resourceCulture);
            }
        }
        
        internal static string MonthOfYear2 {
            get {
                return ResourceManager.GetString("MonthOfYear2", resourceCulture);
            }
        }
        
        internal static string MonthOfYear3 {
            get {
                return ResourceManager.GetString("MonthOfYear3", resourceCulture);
            }
        }
        
        internal static string MonthOfYear4 {
            get {
                return ResourceManager.GetString("MonthOfYear4", resourceCulture);
            }
        }
        
        internal static string MonthOfYear5 {
            get {
                return ResourceManager.GetString("MonthOfYear5", resourceCulture);
            }
        }
        
        internal static string MonthOfYear6 {
            get {
                return ResourceManager.GetString("MonthOfYear6", resourceCulture);
            }
        }
        
        internal static string MonthOfYear7 {
            get {
                return ResourceManager.GetString("MonthOfYear7", resourceCulture);
            }
        }
        
        internal static string MonthOfYear8 {
            get {
                return ResourceManager.GetString("MonthOfYear8", resourceCulture);
            }
        }
        
        internal static string MonthOfYear9 {
            get {
                return ResourceManager.GetString("MonthOfYear9", resourceCulture);
            }
        }
        
        internal static string NewExcelForm {
            get {
                return ResourceManager.GetString("NewExcelForm", resourceCulture);
            }
        }
        
        internal static string NewExcelWorkbook {
            get {
                return ResourceManager.GetString("NewExcelWorkbook", resourceCulture);
            }
        }
        
        internal static string NewOneNoteNotebook {
            get {
                return ResourceManager.GetString("NewOneNoteNotebook", resourceCulture);
            }
        }
        
        internal static string NewPowerpointPresentation {
            get {
                return ResourceManager.GetString("NewPowerpointPresentation", resourceCulture);
            }
        }
        
        internal static string NewVisioDrawing {
            get {
                return ResourceManager.GetString("NewVisioDrawing", resourceCulture);
            }
        }
        
        internal static string NewWordDocument {
            get {
                return ResourceManager.GetString("NewWordDocument", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NoTitle {
            get {
                return ResourceManager.GetString("NoTitle", resourceCulture);
            }
        }
        
        internal static string NoView {
            get {
                return ResourceManager.GetString("NoView", resourceCulture);
            }
        }
        
        internal static string NoViewRecursive {
            get {
                return ResourceManager.GetString("NoViewRecursive", resourceCulture);
            }
        }
        
        internal static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        internal static string Person {
            get {
                return ResourceManager.GetString("Person", resourceCulture);
            }
        }
        
        internal static string RecentItemsViewName {
            get {
                return ResourceManager.GetString("RecentItemsViewName", resourceCulture);
            }
        }
        
        internal static string RetentionLabel {
            get {
                return ResourceManager.GetString("RetentionLabel", resourceCulture);
            }
        }
        
        internal static string RunningWorkflowCategoryName {
            get {
                return ResourceManager.GetString("RunningWorkflowCategoryName", resourceCulture);
            }
        }
        
        internal static string SearchResultsView {
            get {
                return ResourceManager.GetString("SearchResultsView", resourceCulture);
            }
        }
        
        internal static string SentBy {
            get {
                return ResourceManager.GetString("SentBy", resourceCulture);
            }
        }
        
        internal static string SharedWithMeLibraryName {
            get {
                return ResourceManager.GetString("SharedWithMeLibraryName", resourceCulture);
            }
        }
        
        internal static string SharePointGroup {
            get {
                return ResourceManager.GetString("SharePointGroup", resourceCulture);
            }
        }
        
        internal static string ShowHideAttachments {
            get {
                return ResourceManager.GetString("ShowHideAttachments", resourceCulture);
            }
        }
        
        internal static string TermSetNotReady {
            get {
                return ResourceManager.GetString("TermSetNotReady", resourceCulture);
            }
        }
        
        internal static string ViewsMyCheckedOutDocs {
            get {
                return ResourceManager.GetString("ViewsMyCheckedOutDocs", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
