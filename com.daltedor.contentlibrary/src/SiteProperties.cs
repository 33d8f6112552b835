namespace com.daltedor.contentlibrary
{
	/// <summary>
	/// Defines site and folder properties when working with a ContentSIte
	/// </summary>
	public class SiteProperties: NodeProperties
	{
        /// <summary>
        /// Prefix string: "site."
        /// </summary>
        public new const string Prefix = "site.";

        /// <summary>
        /// Property string: "site.AllowSpecialCharactersInFileFolderNames"
        /// </summary>
        public const string AllowSpecialCharactersInFileFolderNames = Prefix + "AllowSpecialCharactersInFileFolderNames";
        /// <summary>
        /// Property string "site.EMailHidden"
        /// </summary>
        public const string EMailHidden = Prefix + "EMailHidden";
        /// <summary>
        /// Property string: "site.SupportsWebdav"
        /// </summary>
        public const string SupportsWebdav = Prefix + "SupportsWebdav";
        /// <summary>
        /// Property string: "site.SupportsUNCEditing"
        /// </summary>
        public const string SupportsUNCEditing = Prefix + "SupportsUNCEditing";
        /// <summary>
        /// Property string: "site.SupportsExtendedSocialServer"
        /// </summary>
        public const string SupportsExtendedSocialServer = Prefix + "SupportsExtendedSocialServer";
        /// <summary>
        /// Property string: "site.SupportsRecycleBin"
        /// </summary>
        public const string SupportsRecycleBin = Prefix + "SupportsRecycleBin";
        /// <summary>
        /// Property string: "site.DefaultLibraryId" this is the user's Public Library in MySites and the Local Library in TeamSites
        /// </summary>
        public const string DefaultLibraryId = Prefix + "DefaultLibraryId";
        /// <summary>
        /// Property string: "site.MySiteDefaultLibraryId"
        /// </summary>
        public const string MySiteDefaultLibraryId = Prefix + "MySiteDefaultLibraryId";
        /// <summary>
        /// Property string: "site.DefaultSearchLibraryId"
        /// </summary>
        public const string DefaultSearchLibraryId = Prefix + "DefaultSearchLibraryId";
        /// <summary>
        /// Property string: "site.RecentDocuemntsLibraryId"
        /// </summary>
        public const string RecentDocuemntsLibraryId = Prefix + "RecentDocuemntsLibraryId";
        /// <summary>
        /// Property string: "site.SupportsDocumentPreview"
        /// </summary>
        public const string SupportsDocumentPreview = Prefix + "SupportsDocumentPreview";
        /// <summary>
        /// Property string: "site.UseIdForDocumentPreview"
        /// </summary>
        public const string UseIdForDocumentPreview = Prefix + "UseIdForDocumentPreview";
        /// <summary>
        /// Property string: "site.MayAbortLargeFileUploads"
        /// </summary>
        public const string MayAbortLargeFileUploads = Prefix + "MayAbortLargeFileUploads";
        /// <summary>
        /// Property string: "site.ServerTypeName". This one is a dynamic property that will consider the external servers.
        /// </summary>
        public const string ServerTypeName = Prefix + "ServerTypeName";
        /// <summary>
        /// Property string: "site.ServerTypeDisplayName"
        /// </summary>
        public const string ServerTypeDisplayName = Prefix + "ServerTypeDisplayName";
        /// <summary>
        /// Property string: "site.ItemsIdsAreGlobal"  
        /// </summary>
        public const string ItemsIdsAreGlobal = Prefix + "ItemsIdsAreGlobal";
        /// <summary>
        /// Property string: "site.ItemsHaveManyLocations" 
        /// </summary>
        public const string ItemsHaveManyLocations = Prefix + "ItemsHaveManyLocations";
        /// <summary>
        /// Property string: "site.SupportsFileLocking". 0.87
        /// </summary>
        public const string SupportsFileLocking = Prefix + "SupportsFileLocking";
        /// <summary>
        /// Property string: "site.DontNeedDocumentsActivityFilter". 0.87
        /// </summary>
        public const string DontNeedDocumentsActivityFilter = Prefix + "DontNeedDocumentsActivityFilter";
        /// <summary>
        /// Property string: "site.HTMLDecoded". Hack for doc. conv.
        /// </summary>
        public const string HTMLDecodedBizcards = Prefix + "HTMLDecoded";
        /// <summary>
        /// Property string: "site.ShareAdditionalCommentMaxLength
        /// </summary>
        public const string ShareAdditionalCommentMaxLength = Prefix + "ShareAdditionalCommentMaxLength";
        /// <summary>
        /// Property string: "site.IsHyperlinkPropertyLengthLimited
        /// </summary>
        public const string IsHyperlinkPropertyLengthLimited = Prefix + "IsHyperlinkPropertyLengthLimited";
        /// <summary>
        /// Property string: "site.IsBrowserAuth
        /// </summary>
        public const string IsBrowserAuth = Prefix + "IsBrowserAuth";
        /// <summary>
        /// Property string: "site.IsOffline
        /// </summary>
        public const string IsOffline = Prefix + "IsOffline";

        /// <summary>
        /// Property string: "site.IsDisconnected
        /// </summary>
        public const string IsDisconnected = Prefix + "IsDisconnected";
        /// <summary>
        /// Property string: "site.IsCurrentUserPersonalSite
        /// </summary>
        public const string IsCurrentUserPersonalSite = Prefix + "IsCurrentUserPersonalSite";
        /// <summary>
        /// Property string: "site.IsCloudDomain
        /// </summary>
        public const string IsCloudDomain = Prefix + "IsCloudDomain";
        /// <summary>
        /// Property string: "site.SupportsFollowingPeople
        /// </summary>
        public const string SupportsFollowingPeople = Prefix + "SupportsFollowingPeople";
        /// <summary>
        /// Property string: "site.SupportsMySiteSharing
        /// </summary>
        public const string SupportsMySiteSharing = Prefix + "SupportsMySiteSharing";
        /// <summary>
        /// Property string: "site.SupportsTeamSiteSharing
        /// </summary>
        public const string SupportsTeamSiteSharing = Prefix + "SupportsTeamSiteSharing";
        /// <summary>
        /// Property string: "site.SupportsFolderSharing
        /// </summary>
        public const string SupportsFolderSharing = Prefix + "SupportsFolderSharing";
        /// <summary>
        /// Property string: "site.SupportSearch
        /// </summary>
        public const string NoSupportsSearch = Prefix + "SupportSearch";
        /// <summary>
        /// Property string: "site.PutHttpMethodDisabled
        /// </summary>
        public const string PutHttpMethodDisabled = Prefix + "PutHttpMethodDisabled";
        /// <summary>
        /// Property string: "site.HandleContentTypeDefaults
        /// </summary>
        public const string HandleContentTypeDefaults = Prefix + "HandleContentTypeDefaults";
        /// <summary>
        /// Property string: "site.RequestWebUUID
        /// </summary>
        public const string RequestWebUUID = Prefix + "RequestWebUUID";
        /// <summary>
        /// Property string: "site.SupportsSkyDrive
        /// standalone services, like sky drive, dropbox
        /// </summary>
        public const string SupportsSkyDrive = Prefix + "SupportsSkyDrive";
        /// <summary>
        /// Property string: "site.AllowShareExternalUsers
        /// </summary>
        public const string AllowShareExternalUsers = Prefix + "AllowShareExternalUsers";
        /// <summary>
        /// Property string: "site.UseLastUpdatesForUpload
        /// </summary>
        public const string UseLastUpdatesForUpload = Prefix + "UseLastUpdatesForUpload";
        /// <summary>
        /// Property string: "site.FolderNameMaxLength
        /// </summary>
        public const string MaxFolderNameLength = Prefix + "FolderNameMaxLength";
        /// <summary>
        /// Property string: "site.RootSiteCollectionUrl
        /// </summary>
        public const string RootSiteCollectionUrl = Prefix + "RootSiteCollectionUrl";
        /// <summary>
        /// Property string: "Path based site collection Url
        /// </summary>
        public const string IsPathBasedSiteCollection = Prefix + "IsPathBasedSiteCollection";
        /// <summary>
        /// Property string: "site.SupportsFollowedSites
        /// </summary>
        public const string SupportsFollowedSites = Prefix + "SupportsFollowedSites";
        /// <summary>
        /// Property string: "site.SupportsComplianceLabels
        /// </summary>
        public const string SupportsComplianceLabels = Prefix + "SupportsComplianceLabels";
        /// <summary>
        /// Property string: "site.SupportsMoveFoldersWithinSite
        /// </summary>
        public const string SupportsMoveFoldersWithinSite = Prefix + "SupportsMoveFoldersWithinSite";
        /// <summary>
        /// Property string: "site.SupportsOffice365Groups
        /// </summary>
        public const string SupportsOffice365Groups = Prefix + "SupportsOffice365Groups";
        /// <summary>
        /// Property string: "site.SupportsOfflineSync
        /// </summary>
        public const string SupportsOfflineSync = Prefix + "SupportsOfflineSync";
        /// <summary>
        /// Property string: "site.ServerRelativeUrl
        /// </summary>
        public const string ServerRelativeUrl = Prefix + "ServerRelativeUrl";
        /// <summary>
        /// Property string: "site.SupportsGettingSiteCollections
        /// </summary>
        public const string SupportsGettingSiteCollections = Prefix + "SupportsGettingSiteCollections";
        /// <summary>
        /// Property string: "site.FullVersion
        /// </summary>
        public const string FullVersion = Prefix + "FullVersion";
        /// <summary>
        /// Property string: "site.PropIsOffice365
        /// </summary>
        public const string PropIsOffice365 = Prefix + "PropIsOffice365";
        /// <summary>
        /// Property string: site.IsAllTeamsQuerySite
        /// </summary>
        public const string IsAllTeamsQuerySite = Prefix + "IsAllTeamsQuerySite";
        /// <summary>
        /// Property string: site.IsAllLocationsQuerySite
        /// </summary>
        public const string IsAllLocationsQuerySite = Prefix + "IsAllLocationsQuerySite";
        /// <summary>
        /// Property string: site.Language
        /// </summary>
        public const string SiteLanguage = Prefix + "Language"; 


    }


    /// <summary>
    /// Delimiters used to join and split combined values. Changing them breaks reading any value
    /// already joined with the old text.
    /// </summary>
    public class SiteConstants
    {
        public const string Delimiter = "vmw$%12^^";
        public const string CookiePartsDelimiter = "cookieDelm$$23$$";

    }

	public class SiteManagerName
	{
		public const string IFileShareManager = "IFileShareManager";
		public const string IVerifyAccessManager = "IVerifyAccessManager";
		public const string IPrincipalManager = "IPrincipalManager";
		public const string QueryManager = "QueryManager";
		public const string IMetricsManager = "IMetricsManager";
		public const string IOfflineSyncManager = "IOfflineSyncManager";
		public const string IOffice365GroupsManager = "IOffice365GroupsManager";
		public const string IRecentLocationsManager = "IRecentLocationsManager";
		public const string IContentTypeManager = "IContentTypeManager";
        /// <summary>
        /// The value differs from the member name; lookups keyed by this constant must keep this
        /// exact text.
        /// </summary>
        public const string EWSManager = "EWSManafger";
	}
}
