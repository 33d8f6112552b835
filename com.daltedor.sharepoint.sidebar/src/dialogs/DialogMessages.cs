/*
 * Exposes the localized texts used by the sidebar's dialogs as static string fields that Eclipse
 * NLS fills from a properties bundle. Loading happens once, when the class is first used: the
 * static constructor hands the bundle name and this class to NLS.initializeMessages. NLS then
 * assigns each field the value of the key with the same name. Callers only read the fields and
 * never create instances.
 */
using ikvm.@internal;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class DialogMessages : NLS
	{
		/// <summary>
		/// The dotted bundle name is resolved by NLS to a properties resource on the class path,
		/// with locale-specific variants of that file preferred over the base one.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.dialogs.dialogs";

		/// <summary>
		/// Each public static string in this class gets its value by reflection from the bundle key
		/// that matches its name exactly. The fields must stay public, static and non-readonly for
		/// that assignment to work, and renaming a field without renaming its key leaves it
		/// unresolved.
		/// </summary>
		public static string AboutDialogTitle;

		public static string AboutDialogText;

		public static string NoProtocol;

		public static string UnknownProtocol;

		public static string InvalidPortNumber;

		public static string FailedToResolveFavorite;

		public static string ForInputString;

		public static string ShowDocumentPreview;

		public static string AuthenticationPromptDialogConnectTo;

		public static string AuthenticationPromptDialogFailedToConnectTo;

		public static string DocumentTypeChooserDialogTitle;

		public static string DocumentTypeChooserTitle;

		public static string DocumentTypeChooserDocumentType;

		public static string DocumentTypeChooserDescription;

		public static string DocumentTypeChooserEmpty;

		public static string FilterColumnDialogAll;

		public static string FilterColumnDialogOldest;

		public static string FilterColumnDialogToday;

		public static string MetadataChooserDialogTitle;

		public static string MetadataChooserName;

		public static string MetadataChooserComment;

		public static string MetadataChooserNameToolTip;

		public static string MetadataChooserCommentToolTip;

		public static string MetadataChooserCommentToolTipDoesNotExist;

		public static string SharePointPathDialogTitle;

		public static string SharePointPathDialogSaveAsDefault;

		/// <summary>
		/// The values are loaded once and shared by every reader, so they reflect the locale in
		/// effect when the class was first touched; a later locale change does not reload them.
		/// </summary>
		public static string Post;

		public static string MessageTooLong;

		public static string MessageTooLongToPost;

		public static string RequestMembership;

		public static string Send;

		public static string SuggestFavoriteDialogCheckBox;

		public static string SuggestOfflineFavoriteDialogCheckBox;

		public static string SuggestFavoriteDialogMessage;

		public static string SuggestOfflineFavoriteDialogMessage;

		public static string SuggestFavoriteDialogTitle;

		public static string AddToFavoritesDialogTitle;

		public static string EditFavoritesDialogTitle;

		public static string AddToFavoritesDialogName;

		public static string AddToFavoritesDialogLocation;

		public static string AddToFavoritesDialogFreeFollowNotAllowedTitle;

		public static string AddToFavoritesDialogFreeFollowNotAllowedText;

		public static string AddToFavoritesDialogOffline;

		public static string AddToFavoritesDialogOutlookRules;

		public static string AddToFavoritesDialogOfflineText;

		public static string AddToFavoritesDialogOutlookRulesText;

		public static string AddToFavoritesDialogOutlookRulesNewText;

		public static string AddToFavoritesDialogOutlookRulesAttachText;

		public static string AddToFavoritesDialogOfflineCommentText;

		public static string AddToFavoritesDialogOutlookRulesCommentText;

		public static string AddToFavoritesDialogOutlookRulesAttachCommentText;

		public static string AddToFavoritesDialogOutlookRulesCheckBoxCommentText;

		public static string AddToFavoritesOutlookFolderAlreadyExistMessage;

		public static string AddToFavoritesOutlookFolderAlreadyExistTitle;

		public static string AddToFavoritesOutlookFolderNameTakenMessage;

		public static string AddToFavoritesOutlookFolderFollowStopTitle;

		public static string AddToFavoritesOutlookFolderFollowStopMessage;

		public static string AddToFavoritesOutlookFoldersBrowse;

		public static string AddToFavoritesOutlookFoldersBrowseToolTip;

		public static string AddToFavoritesDialogFieldHeader;

		public static string AddToFavoritesDialogFieldName;

		public static string AddToFavoritesDialogWarnTitle;

		public static string AddToFavoritesDialogWarnTitleLater;

		public static string AddToFavoritesDialogWarnHang;

		public static string AddToFavoritesDialogWarnLater;

		public static string AddToFavoritesDialogAskContinue;

		public static string SelectOutlookFolderTitle;

		public static string SelectOutlookFolderWaiting;

		public static string SelectOutlookFolderErrorFolderSelectedTitle;

		public static string SelectOutlookFolderErrorFolderSelectedMessage;

		public static string CheckInDialogVersionType;

		public static string CheckInDialogVersionTypeDescription;

		public static string CheckInDialogMinorVersion;

		public static string CheckInDialogMajorVersion;

		public static string CheckInDialogOverwriteCurentMinorVersion;

		public static string CheckInDialogVersionComments;

		public static string CheckInDialogKeepDocumentChecked;

		public static string CheckInDialogKeepDocumentsChecked;

		public static string NewFavoritesFolderDialogCancel;

		public static string NewFavoritesFolderDialogOK;

		public static string NewFavoritesFolderTitle;

		public static string NewFavoritesFolderRenameTitle;

		public static string NewFavoritesFolderText;

		public static string NewFavoritesFolderEditText;

		public static string SelectFavoritesFolderDialogTitle;

		public static string AreYouSureDeleteSelectedFavorites;

		public static string AreYouSureDeleteSelectedFavoritesAndFoldesr;

		public static string OrganizeFavoritesTitle;

		public static string OrganizeFavoritesDialog_Name;

		public static string OrganizeFavoritesDialog_Location;

		public static string OrganizeFavoritesDialogOK;

		public static string OrganizeFavoritesDialogCacnel;

		public static string OrganizeFavoritesFollow;

		public static string OrganizeFavoritesFoldersFirst;

		public static string AddSiteCollectionsDialogButtonOk;

		public static string AddSiteCollectionsDialogButtonCancel;

		public static string AddSiteCollectionsDialogTitle;

		public static string AddSiteCollectionsDialogColumnName;

		public static string AddSiteCollectionsDialogColumnUrl;

		public static string AddSiteCollectionsDialogColumnChoose;

		public static string VersionHistoryDialogConfirmDeleteVersion;

		public static string VersionHistoryDialogConfirmDeleteVersionAndAllEarlierVersions;

		public static string VersionHistoryDialogConfirmRestoreVersion;

		/// <summary>
		/// Declaration order plays no part in loading, because NLS matches by name alone. A new
		/// string can be added anywhere in the list as long as the bundle gains a key spelled the
		/// same way.
		/// </summary>
		public static string MainPageTestConMsgCaption;

		public static string MainPageConnecting;

		public static string MainPageReporting;

		public static string MainPageCouldntConnect;

		public static string MainPageSupportEmail;

		public static string MainPageSiteGroupAdd;

		public static string MainPageSiteGroupEdit;

		public static string MainPageHideSubsites;

		public static string MainPageSiteUrlExample;

		public static string MainPageAuthentication;

		public static string MainPageSiteUrl;

		public static string MainPageCredentialsTest;

		public static string MainPageTest;

		public static string MainPageTestConSendReport;

		public static string MainPageTestConMsgReport;

		public static string MainPageTestConFailedMsgCaption;

		public static string MainPageMalFormedUrl;

		public static string MainPageSiteTitle;

		public static string MainPageEditDialogTitle;

		public static string MainPageAddDialogTitle;

		public static string MainPageAddDialogCloudTitle;

		public static string MainPageAddDialogCloudEnterCredentials;

		public static string DocumentPublishingDialog_OpenInWebApps;

		public static string DocumentPublishingDialogTitle;

		public static string DocumentPublishingDialogYes;

		public static string DocumentPublishingDialogCheckIn;

		public static string DocumentPublishingDialogNotCheckIn;

		public static string DocumentPublishingDialogAskForContentType;

		public static string DocumentPublishingDialogWarnCheckIn;

		public static string DocumentPublishingDialogOpenPropertiesWindowEveryUpload;

		public static string DocumentPublishingDialogAskForCheckIn;

		public static string DocumentPublishingDialogRememberMyChoice;

		public static string ViewsAdvancedSettingsDialogTitle;

		public static string ViewsExcludeFoldersFromEmptyGroup;

		public static string ViewsShowGroupFieldName;

		public static string EditingSessionConfirmationDialogTitle;

		public static string EditingSessionConfirmationDialog;

		public static string FollowDocumentUpdates;

		public static string FollowLocationExceededLimitation;

		public static string FollowLocationFailed;

		public static string FollowSubFolders;

		public static string MainPageSupportText;

		public static string MainPageSupportSubject;

		public static string AddedSiteTitle;

		public static string AddedSiteBlockedMessage;

		public static string OfflineSyncMsgBoxTitle;

		public static string OfflineSyncMsgBoxMessageForced;

		public static string OfflineSyncMsgBoxMessageMakeChoice;

		public static string CollageItemNotFoundTitle;

		public static string CollageItemNotFoundText;

		public static string OverrideBehaviorDialog_UploadNewFile;

		public static string CollageInviteDialogTitle;

		public static string CollageInviteDialogMessage;

		/// <summary>
		/// When the bundle has no key for a field, NLS fills that field with a message naming the
		/// missing key instead of leaving it null. A wrong key shows up as odd text in the dialog
		/// rather than as an exception.
		/// </summary>
		public static string CollageInviteDialogLearnMore;

		/// <summary>
		/// The first read of any field, for example DialogMessages.Post, runs this constructor, so
		/// every field is filled in that one call before the value is returned.
		/// </summary>
		static DialogMessages()
		{
			NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<DialogMessages>.Value);
		}

		/// <summary>
		/// The private constructor keeps the class from being instantiated, since all its state is
		/// static.
		/// </summary>
		private DialogMessages()
		{
		}
	}
}
