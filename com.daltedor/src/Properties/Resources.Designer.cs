namespace com.daltedor.settings.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("com.daltedor.settings.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static string Get(string name) {
            return ResourceManager.GetString(name, Culture);
        }

        internal static string NullMessage { get { return Get("NullMessage"); } }
        internal static string NullOrEmptyMessage { get { return Get("NullOrEmptyMessage"); } }
        internal static string DocLink_BrowserDesc { get { return Get("DocLink_BrowserDesc"); } }
        internal static string DocLink_DesktopDesc { get { return Get("DocLink_DesktopDesc"); } }
        internal static string DocumentNew { get { return Get("DocumentNew"); } }
        internal static string DocumentUpload { get { return Get("DocumentUpload"); } }
        internal static string DocumentDownload { get { return Get("DocumentDownload"); } }
        internal static string DocumentOpen { get { return Get("DocumentOpen"); } }
        internal static string DocumentEdit { get { return Get("DocumentEdit"); } }
        internal static string DocumentCheckIn { get { return Get("DocumentCheckIn"); } }
        internal static string DocumentCheckOut { get { return Get("DocumentCheckOut"); } }
        internal static string DocumentApproveReject { get { return Get("DocumentApproveReject"); } }
        internal static string CopyLink { get { return Get("CopyLink"); } }
        internal static string CopyLinkWithDocumentID { get { return Get("CopyLinkWithDocumentID"); } }
        internal static string CopyAddress { get { return Get("CopyAddress"); } }
        internal static string PropertyEdit { get { return Get("PropertyEdit"); } }
        internal static string Search { get { return Get("Search"); } }
        internal static string AddNewSite { get { return Get("AddNewSite"); } }
        internal static string ReplaceAttachemtWithLink { get { return Get("ReplaceAttachemtWithLink"); } }
        internal static string SaveEmailToSharepoint { get { return Get("SaveEmailToSharepoint"); } }
        internal static string SendUsageInfo { get { return Get("SendUsageInfo"); } }
        internal static string ViewSitesAndBlogs { get { return Get("ViewSitesAndBlogs"); } }
        internal static string OpenOrganizationChart { get { return Get("OpenOrganizationChart"); } }
        internal static string ViewProfile { get { return Get("ViewProfile"); } }
        internal static string NavigateToSomeoneFiles { get { return Get("NavigateToSomeoneFiles"); } }
        internal static string NavigateToMySiteDocuments { get { return Get("NavigateToMySiteDocuments"); } }
        internal static string BaseNavigation { get { return Get("BaseNavigation"); } }
        internal static string OutlookRulesUpload { get { return Get("OutlookRulesUpload"); } }
        internal static string LinksGenerated { get { return Get("LinksGenerated"); } }
        internal static string AddCloud { get { return Get("AddCloud"); } }
    }
}
