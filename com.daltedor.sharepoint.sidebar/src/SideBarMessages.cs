/*
 * Exposes the sidebar's localized strings as public static string fields, which the Eclipse NLS
 * base class fills from a single properties bundle when the static constructor runs on first use
 * of the class. Code can read any field directly. Two helpers build a field name from an enum
 * value and read that field by reflection through JTextUtil, with null as the fallback.
 * getMenuEntry appends "MenuEntry" to a SearchScope.Type value's string form, and
 * getFavoriteTypeDisplayName wraps a favorite type's name as "Favorite_<name>_DisplayName". The
 * private fakeUse method references the fields reached that way, so they appear as used in code.
 * All shared state is these static fields, assigned during class initialization.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.toolkit;
using ikvm.@internal;
using java.io;
using java.lang;
using org.eclipse.osgi.util;
namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Static holder for localized UI strings. The fields are filled in from a resource bundle by
	/// the Eclipse NLS mechanism, matching each public static string field to a key of the same
	/// name, so renaming a field here needs a matching key rename in every locale file. Some fields
	/// are also read by name through reflection in the lookup methods below, so their names form
	/// part of a naming contract beyond the bundle keys.
	/// </summary>
	public class SideBarMessages : NLS
	{
		/// <summary>
		/// Base name of the properties bundle. NLS looks it up by this dotted path together with
		/// locale suffixes, so changing it moves every string at once.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.sidebar";
		/// <summary>
		/// NLS matches each field to the bundle key with the identical name, and Java properties
		/// keys are case-sensitive. So the order of these declarations does not matter, but every
		/// letter does: a key written authentication_SavePassword in a locale file would not fill
		/// this field.
		/// </summary>
		public static string Authentication_SavePassword;
		public static string Authentication_UseBrowserAuthentication;
		/// <summary>
		/// Unlike the two fields above, this name has no underscore after Authentication. Each
		/// locale file has to copy each field's own form rather than a shared prefix style.
		/// </summary>
		public static string AuthenticationBrowserFailed;
		/// <summary>
		/// This name starts with a lowercase letter, so the matching key must too. A key starting
		/// with AdHoc would not fill it, and the field would keep the missing-key placeholder.
		/// </summary>
		public static string adHocShareFailureBalloonTipHeader;
		public static string ApplyRetentionLabelMenu;
		public static string ApplyRetentionLabelError;
		/// <summary>
		/// The header and text for this balloon tip are separate keys. A locale that supplies only
		/// one of them leaves the other at the placeholder.
		/// </summary>
		public static string adHocShareFailureBalloonTipText;
		public static string adHocShareWaitingMessageHeader;
		public static string adHocShareWaitingMessageText;
		public static string ApprovalStatusToolTip;
		/// <summary>
		/// The singular and plural labels are two independent keys. Nothing in this class derives
		/// one from the other, so each locale file needs both.
		/// </summary>
		public static string CheckOutDocument;
		public static string CheckOutDocuments;
		public static string MySite;
		public static string UsersSite;
		public static string UserSkyDrive;
		/// <summary>
		/// The RatingControl_ stem is simply part of the key name. The bundle must hold the whole
		/// name, RatingControl_ClickToRate, for this field to be filled.
		/// </summary>
		public static string RatingControl_ClickToRate;
		public static string RatingControl_NotRatedYet;
		public static string RatingControl_RatingSubmitted;
		public static string ReadonlyRatingControl_PersonalRating;
		public static string RebootToCompleteUpdate;
		public static string CanceledByUser;
		public static string CannotSaveItem;
		public static string CannotLoginWithoutPassword;
		public static string CannotUpdateContentType;
		public static string Clear;
		public static string Close;
		public static string CreatingPreviewForDocument;
		/// <summary>
		/// Every error and notice string here comes only from the bundle. Changing the wording
		/// means editing the properties files, not this declaration.
		/// </summary>
		public static string DnDOnChannelOnlyExchangeMailItemsAreSupported;
		public static string DnDRTFOnChannelIsNotSupported;
		public static string DoYouWantToContinue;
		public static string DocumentItemCheckOutTo;
		public static string DocumentItemItemTooltipPatternShared;
		public static string DocumentItemTooltipName;
		public static string DocumentItemToolTipPatternSearch;
		public static string DocumentItemToolTipPattern;
		public static string DocumentItemToolTipPatternCreatedModified;
		public static string DocumentItemToolTipPatternSlim;
		public static string CustomItemToolTipPatternSlim;
		public static string DocumentItemOfflineToolTipPattern;
		public static string FileUploadIncomplete;
		public static string FileUploadFailureRecovery;
		public static string FolderUploadIncomplete;
		public static string FolderItemTooltipPattern;
		public static string FolderItemOfflineTooltipPattern;
		public static string IOExceptionOccurred;
		public static string DeepLinkChannelNotFound;
		public static string DeepLinkTeamNotFound;
		public static string DeleteSiteTitle;
		/// <summary>
		/// The confirmation prompts below are split by what is being deleted: a site, several
		/// sites, one document, one folder, one document set, many items, or a favorite. Each
		/// variant is its own key and is filled or left at the placeholder independently.
		/// </summary>
		public static string AreYouSureDiscardCheckout;
		public static string AreYouSureDeleteSite;
		public static string AreYouSureDeleteSites;
		public static string AreYouSureDelete;
		public static string AreYouSureDeleteOneDoc;
		public static string AreYouSureDeleteOneFolder;
		public static string AreYouSureDeleteOneDocumentSet;
		public static string AreYouSureDeleteManyItems;
		public static string AreYouSureDeleteFavorite;
		public static string AreYouSureDeleteFavoriteEmptyFolder;
		public static string AreYouSureDeleteFavoriteFolder;
		public static string FailedOpeningItem;
		public static string FailedToDelete;
		public static string FailedToCheckOut;
		public static string FailedToDiscardCheckOutAll;
		public static string FailedToCheckIn;
		public static string FailedToRetrieveData;
		public static string FailedToCreateFolderDataForUpload;
		public static string FailedToRename;
		public static string FailedSelectingLocationTitle;
		public static string FailedSelectingLocationMessage;
		public static string FailedToUploadMessage;
		public static string ContinueInTeams;
		public static string DocNotFound;
		public static string SidebarOpenItemOperation_FileNotFound_Message;
		/// <summary>
		/// getMenuEntry reaches this field when a SearchScope.Type value's string form is
		/// AllLocationsSearch. That text plus "MenuEntry" spells this name exactly. Renaming the
		/// field changes nothing at compile time, but that lookup then returns the null default.
		/// </summary>
		public static string AllLocationsSearchMenuEntry;
		public static string SaveEmailToGroupMailboxCategory;
		public static string SidebarCreatePreviewOperation_CannotEditProperties_Message;
		public static string ConnectionFailedSites;
		public static string OneItem;
		public static string OpeningDocument;
		public static string RefreshingView;
		public static string VisibleColumns;
		public static string ApplyColumnFilter;
		public static string ClearColumnFilter;
		public static string ClearAllColumnFilters;
		public static string ColumnCannotBeSortedOrFiltered;
		public static string ApplyFilter;
		public static string CloseFilter;
		public static string FilterByTagsTooltip;
		public static string InvalidTagsExist;
		public static string FilterByTags;
		public static string FilterCurrentView;
		public static string FilterUpdates;
		public static string TagsFilter;
		public static string EditFavorite;
		public static string FollowLibraryUpdates;
		public static string UnfollowLibraryUpdates;
		public static string FollowListUpdates;
		public static string UnfollowListUpdates;
		public static string SidebarTagsFilterOperationName;
		/// <summary>
		/// These two short answers are distinct keys. A locale file must define both, or one of
		/// them keeps the missing-key placeholder.
		/// </summary>
		public static string SimpleNo;
		public static string SimpleYes;
		public static string SiteSuccessfullyAdded;
		public static string SiteNotSuccessfullyAdded;
		public static string SiteConfigTypeDisplayName;
		public static string OfflineSiteTypeDisplayName;
		public static string SiteConfigurationNewSite;
		public static string SiteNotRegistered;
		public static string SiteItemToolTip;
		public static string SiteItemDescriptionToolTip;
		public static string AccessibilityCheckedOut;
		public static string AccessibilityType;
		public static string FailedToEditAccessDeny;
		public static string DocumentCheckedOutToLocal;
		public static string FailedToApproveReject;
		public static string FailedToDownload;
		public static string FailedToDownloadGeneric;
		public static string FailedToCreateNewFolder;
		public static string FailedToCreateNewDocument;
		public static string FailedToAddDocument;
		public static string FailedToAddDocumentTheDocument;
		public static string FailedToAddAttachment;
		public static string FailedToAddAttachmentGeneric;
		public static string FailedToUploadLargeFile;
		public static string URLPointsToUnregisteredSite;
		public static string EnterALink;
		public static string EnterName;
		public static string ExistingFolder;
		public static string YouMustSpecifyValidFileName;
		public static string FileNameTooLong;
		public static string ExistingDocumentLocal;
		public static string InternalError;
		public static string ItemsIndicatorSizeFormat;
		public static string RetrieveDocumentVersions;
		public static string DeleteDocumentVersion;
		public static string RestoreDocumentVersion;
		public static string PendingApprovalTitle;
		public static string PendingApprovalMessage;
		public static string FailedToRetrieveDocumentVersions;
		public static string FailedToDeleteDocumentVersion;
		/// <summary>
		/// The key in every locale file must carry this exact spelling. Changing the spelling on
		/// only one side, here or in the bundle, leaves the field at the placeholder.
		/// </summary>
		public static string FailedToResporeDocumentVersion;
		public static string FailedToRenameTitle;
		public static string DeleteDocument;
		public static string CheckInDocument;
		public static string DiscardCheckOutDocument;
		public static string PublishToMajorDocument;
		public static string ApprovalStatus;
		public static string MoveWithoutMetadata;
		public static string OpenDocError;
		public static string CreatePreviewError;
		public static string CreatedPreviewCheckinComment;
		public static string LibraryItemTooltipPattern;
		public static string VirtualLibraryItemTooltipPattern;
		public static string CustomItemTypeDisplayName;
		public static string CustomListTooltipPattern;
		public static string LinksTooltipPattern;
		public static string AnnouncementsTooltipPattern;
		public static string ContactsTooltipPattern;
		public static string TasksTooltipPattern;
		public static string TypeHereToFilter;
		public static string IssueTrackingTooltipPattern;
		public static string LicenseVerificationExpired;
		public static string LicenseError;
		public static string LicenseVerificationNotFound;
		public static string LicenseVerificationError;
		public static string AcquireLicense;
		public static string LocalPath;
		public static string LocationNotAccessible;
		public static string LastSyncTime;
		public static string LastSyncTimeTooltip;
		public static string SiteIsNotConfigured;
		public static string ConfirmOverwrite;
		public static string NavigateToLocation;
		public static string NavigateToLocationTaskName;
		public static string NavigateToOffline;
		public static string NavigateToOfflineLabel;
		public static string UpdateCredentials;
		public static string ConnectToTheSiteWithDifferentCredentials;
		public static string UpdateSites;
		public static string UpdateAllSitesQuestion;
		public static string NoSearchResults;
		public static string NoSocialServer;
		public static string Notifications;
		/// <summary>
		/// getMenuEntry composes only the MenuEntry suffix. So this field shares the AllTeamsSearch
		/// stem with AllTeamsSearchMenuEntry but is never reached through that lookup.
		/// </summary>
		public static string AllTeamsSearchTooltip;
		/// <summary>
		/// Like the two fields that follow, this name is the stem ChannelSearch, TeamSearch or
		/// SiteSearch plus "MenuEntry". Each is the field getMenuEntry reads for a SearchScope.Type
		/// value with that stem as its string form.
		/// </summary>
		public static string ChannelSearchMenuEntry;
		public static string TeamSearchMenuEntry;
		public static string SiteSearchMenuEntry;
		public static string SearchUpOneLevelAction;
		public static string SearchAgainFor;
		/// <summary>
		/// getMenuEntry resolves a SearchScope.Type value whose string form is GlobalSiteSearch to
		/// this field. Any other casing of that stem yields null.
		/// </summary>
		public static string GlobalSiteSearchMenuEntry;
		public static string SearchWatermark;
		/// <summary>
		/// getMenuEntry reads these two fields for values printing as LibrarySearch and ListSearch.
		/// A value printing as Library would compose LibraryMenuEntry, which matches neither.
		/// </summary>
		public static string LibrarySearchMenuEntry;
		public static string ListSearchMenuEntry;
		/// <summary>
		/// The trailing digit is part of the key. NLS matches the name literally, so the bundle key
		/// must also end in 0.
		/// </summary>
		public static string ListTypeDisplayName0;
		public static string SearchInScopeTooltip;
		public static string SearchSiteProgressBar;
		public static string SearchDocProgressBar;
		/// <summary>
		/// This name fits the pattern getMenuEntry composes. A SearchScope.Type value printing as
		/// SearchAllItems would resolve to it, so renaming it alters that lookup with no compile
		/// error.
		/// </summary>
		public static string SearchAllItemsMenuEntry;
		public static string Query;
		public static string DocumentsNeedCheckIn;
		public static string DocumentNeedCheckIn;
		public static string LicensePageConfirmDlgLicenseBad;
		public static string SearchServicesNotAvailable;
		public static string CannotUploadRestrictedMail;
		public static string UploadLimitExceeded;
		public static string AskUserAboutUploadLimit;
		public static string UploadToLocationTooltipCapture;
		public static string UploadToLocationTooltipMessage;
		public static string UploadToLocationTooltipMessageMulti;
		public static string ConnectToOutlook;
		public static string CopyLink;
		public static string CopyAsLink;
		public static string CopyLinkWithDocumentID;
		public static string CopyLink_OpenInOWA;
		public static string CopyDocument;
		public static string CopyAddress;
		public static string CopyAddressAsLink;
		public static string CopyLocalPath;
		public static string Copy;
		public static string Cut;
		public static string Delete;
		public static string MenuRefresh;
		public static string Favorites;
		public static string FavoritesTitle;
		public static string AllSitesTitle;
		public static string RecentTitle;
		public static string FavoriteTooltip;
		/// <summary>
		/// This name ends in Displayname with a lowercase n and has no underscores, so it fits
		/// neither reflective pattern and is only read directly. The bundle key must use the same
		/// lowercase n, as must the key for the folder field on the next line.
		/// </summary>
		public static string FavoriteTypeDisplayname;
		public static string FavoritesFolderTypeDisplayname;
		public static string Office365GroupTypeDisplayName;
		public static string Office365TeamTypeDisplayName;
		public static string Office365ChannelTypeDisplayName;
		public static string SyncToOffline;
		public static string SyncToOfflineFailedOpeningGrooveProcess;
		public static string SyncToOfflineFailedOpeningOneDriveProcess;
		public static string SyncToOfflineTitle;
		public static string Back;
		/// <summary>
		/// The key must match this spelling exactly, including the underscore. Otherwise NLS has no
		/// key for the field and leaves it at the placeholder.
		/// </summary>
		public static string BaseFilesUploadOperation_FilesPendingForApporval;
		public static string RenameFailed;
		public static string PleaseWaitForUploadToComplete;
		public static string MenuForward;
		public static string NewFavoritesFolderAction;
		public static string OrganizeFavoritesAction;
		public static string EditFavoritesFolderAction;
		public static string MoveFavoriteAction;
		public static string AddTeamsAction;
		public static string AddToFavorites;
		public static string DeleteFavorite;
		public static string DeleteFavoriteTitle;
		public static string DeleteFromFavorites;
		public static string CreateNew;
		public static string CreateNewTitle;
		public static string NewVersionFailed;
		public static string Upload;
		public static string UploadMerge;
		public static string FailedToCreateFolders;
		public static string FailedToUploadFoldersAlreadyExist;
		public static string FailedToUploadFoldersAlreadyExistDoContinue;
		public static string Office365Groups;
		public static string Office365Teams;
		public static string MSGraphDialogTitle;
		public static string UploadDocuments;
		public static string UploadDocumentsTitle;
		public static string SaveDocumentTitle;
		public static string MoveDocument;
		public static string MoveDocumentOperationTitle;
		public static string CopyDocumentOperationTitle;
		public static string NoCopyFoldersAmongSite;
		public static string NoFavoritesText;
		public static string NoFavoriteTooltip;
		public static string NoChatAndMeetingsText;
		public static string NoChatAndMeetingsTooltip;
		public static string CheckInTitle;
		public static string CheckInFailedFor;
		public static string CheckInMultipleDocuments;
		public static string CheckOutTitle;
		public static string CheckOutFailedFor;
		public static string DiscardCheckOutFailedFor;
		public static string PublishMajorVersion;
		public static string MenuCheckIn;
		public static string MenuCheckOut;
		public static string MenuPublishMajorVersion;
		public static string MenuApproveReject;
		public static string MenuDiscardCheckOut;
		public static string TitleDiscardCheckOut;
		public static string MenuOpenOfflineLocation;
		public static string Open;
		public static string ShowPreview;
		public static string Edit;
		public static string EditProperties;
		public static string OpenInBrowser;
		public static string OpenPropertiesInBrowser;
		public static string OpenInSharePoint;
		public static string OpenChannel;
		public static string OpenInTeamsTab;
		public static string OpenItemInBrowser;
		public static string OpenItemOperationErrorMessage;
		public static string OpenItemOperationName;
		public static string MenuOpenInBrowser;
		public static string MenuSaveAsListView;
		public static string SaveAsListViewToolTipCaption;
		public static string SaveAsListViewToolTipTextSucceeded;
		public static string SaveAsListViewToolTipTextFailed;
		public static string OpenLocalFs;
		public static string SaveAs;
		public static string SelectTargetLocation;
		public static string SelectSitesToAdd;
		public static string SelectTeamsToAdd;
		public static string SelectSitesButton;
		public static string DiscoverTeamsTitle;
		public static string DiscoverSitesTitle;
		public static string AddSitesButton;
		public static string ClearAllButton;
		public static string LoadingMessage;
		public static string FailureMessage;
		public static string SaveEmailToChannelCategory;
		public static string EmptyMessage;
		public static string Resolving;
		public static string SelectionIndicator;
		public static string ViewSearchOptions;
		public static string MenuSaveAs;
		public static string MenuOpenApplicationPage;
		public static string SaveAsTitle;
		public static string Paste;
		public static string OpenContainingLocation;
		public static string OpenContainingFolder;
		public static string OpenContainingLibrary;
		public static string OpenContainingSite;
		public static string OpenContainingItem;
		public static string FileDoesNotExist;
		public static string FileDownload;
		public static string DownloadContinue;
		public static string FileUpload;
		public static string FileSingleUpload;
		public static string EVaultShortcutUpload;
		public static string BigFileUploadHelpMessage;
		public static string BrowseUpTooltip;
		public static string UploadIOError;
		public static string UploadFile;
		public static string UploadFiles;
		public static string MovingEmailToTeamMailboxProgressMessage;
		public static string CopyingEmailToTeamMailboxProgressMessage;
		public static string SharingEmailWithYouTeam;
		public static string UploadFolder;
		public static string UploadNewVersion;
		public static string UploadNewVersionFileExtensionChanged;
		public static string UploadNewVersionTitle;
		public static string UploadFileOffline;
		public static string UploadFilesOffline;
		public static string UploadFolderOffline;
		public static string ViewProperties;
		public static string Views;
		public static string ViewsNoView;
		public static string ViewsNoViewToolTip;
		public static string ViewsCurrentView;
		public static string OpenSiteInBrowser;
		public static string OpenSiteInBrowserTitle;
		public static string Navigate2LocationTitle;
		public static string Rename;
		/// <summary>
		/// The ascending and descending labels are separate keys, each filled on its own.
		/// </summary>
		public static string SortAscending;
		public static string SortDescending;
		/// <summary>
		/// The four CreateView_ fields share a stem only by name. Each one is looked up by its full
		/// name as a separate key.
		/// </summary>
		public static string CreateView_Name;
		public static string CreateView_FieldNotSupported;
		public static string CreateView_Title;
		public static string CreateView_Private;
		public static string SharepointCheckInDocuments;
		public static string SharepointCheckInDocument;
		public static string SiteListHomeButtonToolTip;
		public static string FolderName;
		/// <summary>
		/// getMenuEntry reads this field for a SearchScope.Type value whose string form is
		/// FolderSearch. FolderName just above is never reached that way, because it lacks the
		/// suffix.
		/// </summary>
		public static string FolderSearchMenuEntry;
		public static string DocumentSetName;
		public static string DocumentSetTypeDisplayName;
		public static string DocumentName;
		public static string SearchButtonTitle;
		/// <summary>
		/// The trailing 2 makes this a different key from SearchButtonTitle. Each needs its own
		/// entry in every locale file.
		/// </summary>
		public static string SearchButtonTitle2;
		public static string SearchOnly;
		public static string SearchOperator;
		public static string SearchCrumb;
		public static string SearchFieldsAuthor;
		public static string SearchFieldsFileName;
		public static string SearchFieldsFileExtension;
		public static string SearchFieldsSize;
		public static string SearchFieldsTitle;
		/// <summary>
		/// getMenuEntry reads this field when a scope value prints as PeopleSearch.
		/// SearchPeopleOnSocialServer below shares no suffix with it and is reached only directly.
		/// </summary>
		public static string PeopleSearchMenuEntry;
		public static string SearchPeopleOnSocialServer;
		public static string SearchResultsFor;
		public static string SearchResultsScope;
		public static string FailedToRemoveResource;
		public static string FailedToUploadSelectedFile;
		public static string FailedToUploadSelectedFileToFavorite;
		public static string FailedToMoveItemToGroupMailbox;
		public static string SendPostToChannelInstructions;
		public static string SendPostToChannelSuggestionDialogHeader;
		public static string FailedToUploadSelectedFiles;
		public static string NoneApplicable;
		public static string VersionHistory;
		public static string MenuVersionHistory;
		public static string SortBy;
		public static string MainMenuNew;
		public static string MainMenuFavorites;
		public static string MainMenuSortBy;
		public static string MainMenuSites;
		public static string MainMenuViews;
		public static string ObvaroSidebar;
		public static string DocumentTypeDisplayName;
		public static string FolderTypeDisplayName;
		public static string SiteTypeDisplayName;
		public static string VirtualLibraryTypeDisplayName;
		public static string DocumentLibraryTypeDisplayName;
		public static string DocumentLibraryOfflineSkyDriveTypeDisplayName;
		public static string DocumentLibraryOfflineTypeDisplayName;
		/// <summary>
		/// fakeUse lists this field alongside the search entries. By the composed-name rule, a
		/// SearchScope.Type value printing as GotoLocation resolves here, and
		/// GotoLocationInvalidURL on the next line does not.
		/// </summary>
		public static string GotoLocationMenuEntry;
		public static string GotoLocationInvalidURL;
		public static string GroupTypeDisplayName;
		public static string AuthenticationUsername;
		public static string AuthenticationSiteUserExample;
		public static string AuthenticationPassword;
		public static string AuthenticationCredentialsWindows;
		public static string AuthenticationUseClientCertificate;
		public static string AuthenticationCredentialsCustom;
		public static string AuthenticationBrowserTip;
		public static string AuthenticationCannotEditUsernameTip;
		public static string SitesAddSite;
		public static string SitesNewFolder;
		public static string SitesClickToAdd;
		public static string SitesComboAddSite;
		public static string SitesComboAddCloudSite;
		public static string ConnectingToSpecifiedSite;
		public static string ConnectingToSite;
		public static string RetrievingFromLocation;
		public static string ASite;
		public static string SitesInitializing;
		public static string AddSiteCollectionsAction;
		public static string SitesDefaultName_SharePointOffline;
		/// <summary>
		/// Also populated from the bundle like the text fields, so its value comes from the
		/// properties file, not from code.
		/// </summary>
		public static string HELP_CONTEXT_ID;
		public static string ContentLinkTypeDisplayName;
		public static string ContextProvider_SearchExpression;
		/// <summary>
		/// The XItems fields are five separate keys. Any numbers or wording inside them come from
		/// the bundle text, not from this class.
		/// </summary>
		public static string XItems;
		public static string XItemsOutOf;
		public static string XItemsFilteredOutOf;
		public static string XItemsShow;
		public static string XItemsShowAll;
		/// <summary>
		/// The tip text, link text and link target for this feature are three distinct keys. Each
		/// can be filled or missing on its own.
		/// </summary>
		public static string EnterpriseHeaderMappingTipText;
		public static string EnterpriseHeaderMappingLinkText;
		/// <summary>
		/// Like every field here, this value comes from the localized bundle, so each locale file
		/// can supply its own.
		/// </summary>
		public static string EnterpriseHeaderMappingLinkUri;
		/// <summary>
		/// Each field title here is its own key. A locale file that lacks one leaves only that
		/// title at the placeholder.
		/// </summary>
		public static string FieldTitleTo;
		public static string FieldTitleFrom;
		public static string FieldTitleCC;
		public static string FieldTitleSubject;
		public static string FieldTitleDate;
		public static string FieldTitleReceived;
		public static string FieldTitleConversationTopic;
		public static string FieldTitleConversationIndex;
		public static string FieldTitleConversationID;
		public static string FieldTitleHasAttachments;
		public static string FieldTitleMailPreviewData;
		/// <summary>
		/// The AutoEMH stem is part of every one of these bundle keys. Renaming a field means
		/// renaming its key in every locale file.
		/// </summary>
		public static string AutoEMHContentTypeName;
		public static string AutoEMHViewName;
		public static string AutoEMHContentTypeDescription;
		public static string AutoEMHGroup;
		public static string AutoEMHQuestionText;
		public static string AutoEMHDetailsText;
		public static string AutoEMHCheckboxText;
		public static string AutoEMHDialogTitle;
		public static string AutoEMHYesText;
		public static string AutoEMHNoText;
		public static string AutoEMHTeamText;
		public static string AutoEMHSiteText;
		public static string AutoEMHEmailExistsText;
		public static string AutoEMHProgressText;
		public static string AutoEMHCalloutText;
		public static string TeamsBannerText;
		public static string TeamsBannerAction;
		public static string TeamsWarningTitle;
		public static string TeamsWarningMessage;
		public static string TeamsConnectTitle;
		public static string AddNewVersion;
		public static string Overwrite;
		public static string AddNewVersionQuestion;
		public static string AddNewVersionToSelected;
		public static string OverwriteQuestion;
		public static string OverwriteSelected;
		public static string ApplyToAll;
		public static string DocumentsTabTitle;
		public static string DocumentsUploadTitle;
		public static string DownloadingDocument;
		public static string DownloadManagerCachedFileLocked;
		public static string DownloadManagerWriteProperties;
		public static string RenameOnUpload_TooltipHeader_AddNewVersion;
		public static string RenameOnUpload_TooltipHeader_Overwrite;
		public static string UploadAsAttachment;
		public static string UploadingAttachmentToItemOperationName;
		public static string SingleAttachmentUploadedSuccessfully;
		public static string MultiAttachmentsUploadedSuccessfully;
		public static string MultiAttachmentsUploadedPartially;
		public static string AttachmentUploadedCapture;
		public static string AttachmentsFeatureIsDisabled;
		public static string Attach;
		public static string AddAsAttachmentContextMenu;
		public static string SaveWithMetaData;
		/// <summary>
		/// These four names end in DisplayName but lack the Favorite_ prefix.
		/// getFavoriteTypeDisplayName therefore cannot reach them; they are read only by direct
		/// reference.
		/// </summary>
		public static string MySiteDocumentsLibFavDisplayName;
		public static string MySiteSharedDocumentsFavDisplayName;
		public static string SkyDriveDocumentsLibFavDisplayName;
		public static string SkyDriveSharedDocumentsFavDisplayName;
		/// <summary>
		/// getFavoriteTypeDisplayName lands here when toName returns None. That text goes between
		/// "Favorite_" and "_DisplayName" to spell this field name.
		/// </summary>
		public static string Favorite_None_DisplayName;
		/// <summary>
		/// These stems are lowercase, so toName must return document, documentset and folder in
		/// that exact case. A return of Document would compose Favorite_Document_DisplayName, match
		/// no field and yield the null default.
		/// </summary>
		public static string Favorite_document_DisplayName;
		public static string Favorite_documentset_DisplayName;
		public static string Favorite_folder_DisplayName;
		/// <summary>
		/// For example, if toName returns librarylink, the composed name is
		/// Favorite_librarylink_DisplayName, which is the field two lines below. Returning library
		/// or list reads the plain fields instead.
		/// </summary>
		public static string Favorite_library_DisplayName;
		public static string Favorite_list_DisplayName;
		public static string Favorite_librarylink_DisplayName;
		public static string Favorite_listlink_DisplayName;
		/// <summary>
		/// These two are separate fields. The lookup needs an exact match and does not fall back
		/// from libraryOfflineSkyDrivePro to libraryOffline.
		/// </summary>
		public static string Favorite_libraryOffline_DisplayName;
		public static string Favorite_libraryOfflineSkyDrivePro_DisplayName;
		/// <summary>
		/// The stems here mix cases, as in site, FollowedSite and siteSkyDrive. toName's output has
		/// to reproduce each spelling exactly for the composed name to hit its field.
		/// </summary>
		public static string Favorite_site_DisplayName;
		public static string Favorite_FollowedSite_DisplayName;
		public static string Favorite_siteSkyDrive_DisplayName;
		/// <summary>
		/// The five Office365 stems differ only after the common prefix, as in Office365TeamChannel
		/// versus Office365PrivateTeamChannel. Each still needs its own exact match.
		/// </summary>
		public static string Favorite_Office365Group_DisplayName;
		public static string Favorite_Office365Team_DisplayName;
		public static string Favorite_Office365TeamChannel_DisplayName;
		public static string Favorite_Office365PrivateTeamChannel_DisplayName;
		public static string Favorite_Office365SharedTeamChannel_DisplayName;
		/// <summary>
		/// These fields are reached when toName returns AllFavorites or AllOffice365Groups.
		/// </summary>
		public static string Favorite_AllFavorites_DisplayName;
		public static string Favorite_AllOffice365Groups_DisplayName;
		/// <summary>
		/// This name does not fit the Favorite_&lt;name&gt;_DisplayName pattern, so
		/// getFavoriteTypeDisplayName never reads it.
		/// </summary>
		public static string FavoriteRunNowActionName;
		public static string None;
		public static string NoRecentTooltip;
		public static string OnlyEmailDnDTeamChannelSupported;
		public static string GroupByItemNameFmt;
		public static string GroupByItemFmtNoFieldName;
		public static string SocialNetworkTitle;
		/// <summary>
		/// This field and LoadingMessage and LoadingK2 are separate keys. Filling one in the bundle
		/// does not fill the others.
		/// </summary>
		public static string Loading;
		public static string SocialServerUnavailable;
		public static string StatusUpdate;
		public static string UpdateForOthers;
		public static string UpdateMetadataFailed;
		public static string UpdateYourStatus;
		public static string UpdatingYourStatus;
		public static string SelectTabView;
		public static string AccessDenyMessage;
		public static string AllSitesHome;
		public static string ErrorDuringRequestMessage;
		public static string ShareMenu;
		public static string SharingDetailsMenu;
		public static string AllFavoritesTaskName;
		public static string AllFavoritesEntry;
		public static string AllFiles;
		public static string DeletingAttachmentFromItemOperationName;
		public static string FailedToDeleteAttachmentGeneric;
		public static string MenuRemove;
		public static string MetadataMappingComment;
		public static string Migration365Migrating;
		public static string Migration365Error;
		public static string Migration365Success;
		public static string Migration365OperationName;
		public static string Migration365NoChanges;
		public static string ShowAllProperties;
		public static string ShowOlder;
		public static string ShowOlderToolTip;
		public static string RecentItems;
		public static string RecentLocationsConfigure;
		public static string AllItems;
		public static string AllOffice365GroupsTaskName;
		/// <summary>
		/// getMenuEntry reads this field for a scope value printing as AllTeamsSearch. It sits
		/// apart from the other MenuEntry fields, but declaration order has no effect on NLS.
		/// </summary>
		public static string AllTeamsSearchMenuEntry;
		public static string ClickForRecentItems;
		public static string ClickForAllItems;
		public static string ProcessHeader;
		public static string StartDateHeader;
		public static string StatusHeader;
		public static string ActionsHeader;
		public static string LoadingK2;
		public static string ViewFlow;
		public static string ViewItemTooltipAddress;
		public static string ViewItemTooltipPath;
		public static string FavoritesFolderItemTooltipCount;
		public static string K2FailedToConnectError;
		public static string K2NothingFoundError;
		public static string K2ActionFailedError;
		public static string K2RunningAction;
		public static string K2FinishAction;
		public static string K2StartWorkFlowContextMenu;
		public static string K2StartWorkflowDialogMessage;
		public static string K2StartWorkflowDialogTitle;
		public static string K2StartWorkflowDialogFolioLabel;
		public static string K2OpenFormAction;
		public static string K2FailedStartWorkflow;
		public static string K2StartWorkflowFailedTitle;
		public static string K2StartWorkflowOperation;
		public static string K2ItemCategory;
		public static string SiteAlreadyExists;
		public static string EnterpriseFeature;
		/// <summary>
		/// The onBoarding fields, like the adminAction fields and welcomeTitle further down, start
		/// with a lowercase letter. Their keys must keep that lowercase start to be matched.
		/// </summary>
		public static string onBoardingTitle;
		public static string onBoardingHi;
		public static string onBoardingDescriptionText;
		public static string onBoardingButtonText;
		public static string onBoardingLinkText;
		public static string onBoardingCloseDialogTitle;
		public static string onBoardingCloseDialogMessage;
		public static string classicOnBoardingButtonText;
		public static string adminActionTitle;
		public static string adminActionText;
		public static string adminActionDescription;
		public static string adminActionLinkSpan;
		public static string adminActionLinkText;
		public static string adminActionButtonText;
		public static string Expand;
		public static string Collapse;
		public static string ExpandAll;
		public static string CollapseAll;
		public static string welcomeTitle;
		/// <summary>
		/// Singular and plural duration units are distinct keys. Each locale supplies both forms
		/// explicitly rather than having one derived from the other.
		/// </summary>
		public static string Forever;
		public static string Years;
		public static string Months;
		public static string Days;
		public static string Year;
		public static string Month;
		public static string Day;
		public static string DrillDownName;
		public static string DrillDownNoLibrary;
		public static string DrillDownNoTeam;
		public static string ClearLabel;
		public static string ApplyRetentionLabelFailedFor;
		public static string ApplyingRetentionLabel;
		public static string HomeTreeViewClickForMoreActions;
		public static string HomeTreeViewNoItemsYet;
		public static string ShowInFavorites;
		public static string SuggestSendTeamsPostText;
		public static string SuggestSendTeamsPostButton;
		/// <summary>
		/// The bundle keys for this and the next two fields, and for their Share counterparts, must
		/// keep the spelling Attachement. They differ only in the attachment count named in their
		/// suffixes.
		/// </summary>
		public static string TeamsAdaptiveCardTextMultipleAttachements;
		public static string TeamsAdaptiveCardTextSingleAttachement;
		public static string TeamsAdaptiveCardTextNoAttachement;
		public static string SuggestPostChannelOperationError;
		public static string SuggestPostChannelOperationName;
		public static string TeamsAdaptiveCardShareTextMultipleAttachements;
		public static string TeamsAdaptiveCardShareTextSingleAttachement;
		public static string TeamsAdaptiveCardShareTextNoAttachement;
		public static string TeamsAdaptiveCardShareTextFile;
		public static string TeamAdaptiveCardEmptySnippet;
		public static string GenericCalloutTitle;
		public static string TreeViewCalloutText;
		public static string AndSharePoint;
		public static string TreeViewUploadItemsSuccess;
		public static string GenericCalloutButton;
		public static string GenericCalloutHyperlinkText;
		public static string TeamsCalloutChannelFilesStorage;
		public static string TreeViewFavoritesCalloutText;
		public static string SortCalloutText;
		public static string SortCalloutHyperlinkText;
		public static string TeamsEMHText;
		public static string CreatedEMHTitle;
		public static string CreatedEMHText;
		public static string ShareToTeamsCallout_Title;
		public static string ShareToTeamsCallout_Message;
		public static string ShareToTeamsCallout_ButtonText;
		public static string TeamsNewCalloutTitle;
		public static string TeamsNewCalloutText;
		public static string TeamsNewCalloutButtonText;
		public static string NoTeamsItemTooltip;
		public static string PostingToChannel;
		public static string SuccessfullyShared;
		public static string PostToChannelInstructions;
		public static string ShowRelatedItemsOperationName;
		public static string ShowRelatedItemsViewName;
		public static string ShowRelatedItemsBadCondException;
		/// <summary>
		/// Like the other fields, these values come from the bundle, so a locale file may give them
		/// its own text.
		/// </summary>
		public static string MSProductName;
		public static string MSProductNameEnt;
		public static string MSTeams;
		/// <summary>
		/// Runs once, before the first access to any field. Until it has run, the fields are null.
		/// Any field without a key in the bundle gets whatever placeholder NLS assigns for missing
		/// keys, not a usable translation.
		/// </summary>
		static SideBarMessages()
		{
			// Passes the class itself so NLS can find the public static fields to populate by
			// reflection. The fields must stay public, static and non-readonly for this to work.
			NLS.initializeMessages(SideBarMessages.BUNDLE_NAME, ikvm.@internal.ClassLiteral<SideBarMessages>.Value);
		}
		/// <summary>
		/// Builds the field name by appending "MenuEntry" to the enum value's string form, then
		/// reads that public static field by reflection. For example, a scope whose string form is
		/// "Library" resolves to LibrarySearchMenuEntry only if the value itself prints as
		/// "LibrarySearch"; a value printing as "Library" would look for a field
		/// "LibraryMenuEntry", which does not exist. So every SearchScope.Type value needs a field
		/// named exactly "&lt;value&gt;MenuEntry", matching case.
		/// </summary>
		public static string getMenuEntry(SearchScope.Type menuEntry)
		{
			// The last argument, null, is passed as the default, so an unmatched name is expected
			// to yield null rather than throw; callers should be ready for a null label when a new
			// enum value has no field here.
			return JTextUtil.getPublicStaticFieldStringValue(ikvm.@internal.ClassLiteral<SideBarMessages>.Value, menuEntry + "MenuEntry", null);
		}
		/// <summary>
		/// Resolves a favorite type to its label by reading the field
		/// "Favorite_&lt;name&gt;_DisplayName", where the name comes from type.toName. For example,
		/// if toName gives "library", the field read is Favorite_library_DisplayName. The flag is
		/// passed through to toName, so the same type can map to different fields depending on
		/// preferDocLib.
		/// </summary>
		public static string getFavoriteTypeDisplayName(IFavorite.FavoriteType type, bool preferDocLib)
		{
			// The bool is turned into 0 or 1 and then straight back into a bool for toName; the
			// result is the same as passing preferDocLib directly.
			// The field names mix case, as in "document" versus "FollowedSite", so toName's output
			// must match the field spelling exactly. As with getMenuEntry, a missing field yields
			// the null default.
			return JTextUtil.getPublicStaticFieldStringValue(ikvm.@internal.ClassLiteral<SideBarMessages>.Value, JTextUtil.format("Favorite_{0}_DisplayName", new object[]
			{
				type.toName(preferDocLib)
			}), null);
		}
		/// <summary>
		/// Never called. It exists so that the search-scope and favorite-type fields, which are
		/// otherwise read only by name through reflection in getMenuEntry and
		/// getFavoriteTypeDisplayName, still appear as referenced in code. Renaming or deleting any
		/// of them breaks those lookups without a compile error, so this list and the reflective
		/// name patterns must change together.
		/// </summary>
		private static void fakeUse()
		{
			// The array is built and discarded; only the field references matter. Add a new entry
			// here whenever a field is added that is reached only through a composed name.
			string[] obj = new string[]
			{
				PeopleSearchMenuEntry,
				FolderSearchMenuEntry,
				ChannelSearchMenuEntry,
				LibrarySearchMenuEntry,
				ListSearchMenuEntry,
				TeamSearchMenuEntry,
				SiteSearchMenuEntry,
				AllTeamsSearchMenuEntry,
				AllLocationsSearchMenuEntry,
				GlobalSiteSearchMenuEntry,
				GotoLocationMenuEntry,
				Favorite_None_DisplayName,
				Favorite_document_DisplayName,
				Favorite_documentset_DisplayName,
				Favorite_folder_DisplayName,
				Favorite_library_DisplayName,
				Favorite_list_DisplayName,
				Favorite_librarylink_DisplayName,
				Favorite_listlink_DisplayName,
				Favorite_libraryOffline_DisplayName,
				Favorite_libraryOfflineSkyDrivePro_DisplayName,
				Favorite_site_DisplayName,
				Favorite_FollowedSite_DisplayName,
				Favorite_siteSkyDrive_DisplayName,
				Favorite_Office365Group_DisplayName,
				Favorite_Office365Team_DisplayName,
				Favorite_Office365TeamChannel_DisplayName,
				Favorite_Office365PrivateTeamChannel_DisplayName,
				Favorite_Office365SharedTeamChannel_DisplayName,
				Favorite_AllFavorites_DisplayName,
				Favorite_AllOffice365Groups_DisplayName
			};
		}
		/// <summary>
		/// Private so that the class is only used through its static members and never
		/// instantiated.
		/// </summary>
		private SideBarMessages()
		{
		}
	}
}
