/*
 * Gathers the string names of messages into two static classes of compile-time constants,
 * OutlookMessages and OutlookMessages4TestSuite, with no logic of their own. Each value is the
 * exact text that identifies a message, so code that sends or matches a message compares against
 * the value, not the constant's name. Most values equal their constant's name, but a few differ,
 * as noted below.
 */
namespace com.daltedor.obvaro.bridge.outlook {

	/// <summary>
	/// These are const fields, so C# copies each value into every assembly that references it at
	/// compile time, and a changed value only takes effect in callers that are rebuilt. The first
	/// entry, AddFileAttachment, is one whose value differs from its name: it is "AddAttachment".
	/// </summary>
	public static class OutlookMessages {
		// out messages
		public const string AddFileAttachment = "AddAttachment";
		public const string AddLinkAttachment = "AddLinkAttachment";
		public const string AddCategoryById = "AddCategoryById";
		public const string CloseDummyInspector = "CloseDummyInspector";
		public const string ConnectOutlookRulesFolders = "ConnectOutlookRulesFolders";
		public const string CreateOutlookRuleFolder = "CreateOutlookRuleFolder";
		public const string AttachOutlookRuleFolder = "AttachOutlookRuleFolder";
		public const string CreateOutlookMail = "CreateOutlookMail";


		public const string CurrentUserAddressesContains = "CurrentUserAddressesContains";
		/// <summary>
		/// The value is "TracingOff", not the constant's name, so a receiver matching on text must
		/// look for "TracingOff".
		/// </summary>
		public const string DisableVerboseTracing = "TracingOff";
		public const string DragSourceContainsEvaultItems = "DragSourceContainsEvaultItems";
		public const string DraggedFolderContainsEvaultItems = "DraggedFolderContainsEvaultItems";
		public const string EnableNavigationButton = "EnableNavigationButton";
		/// <summary>
		/// Pairs with DisableVerboseTracing; the value is "TracingVerbose", which again differs
		/// from the constant's name.
		/// </summary>
		public const string EnabledVerboseTracing = "TracingVerbose";
		public const string FailureNotification = "FailureNotification";
		public const string FinishDnDToObvaro = "FinishDnDToObvaro";
		public const string GenerateErrorReport = "GenerateErrorReport";
		public const string GetCurrentUserEmailAddress = "GetCurrentUserEmailAddress";
		/// <summary>
		/// Its value is a different string from GetCurrentUserEmailAddress, so the two are separate
		/// messages even though their names are close.
		/// </summary>
		public const string GetCurrentUserMailAddressExchangeFirst = "GetCurrentUserMailAddressExchangeFirst";
		
		public const string GetFoldersTree = "GetFoldersTree";
		public const string GetLogFilesArchive = "GetLogFilesArchive";
		public const string GetOutlookFolderContent = "GetOutlookFolderContent";
		public const string GetOutlookRuleFolderNameForUrl = "GetOutlookRuleFolderNameForUrl";
		public const string GetOutlookRuleFolderEntryIdForUrl = "GetOutlookRuleFolderEntryIdForUrl";
		public const string GetOutlookUsername = "GetOutlookUsername";

		public const string GetResponseOutlookWindow = "GetResponseOutlookWindow";
		public const string GetSelectedMailAddress = "GetSelectedMailAddress";
		public const string GetSelectedEntryId = "GetSelectedEntryId";
		public const string GetOutlookUserFullName = "GetOutlookUserFullName";
		public const string IsEmailSynchronizedWithExchange = "IsEmailSynchronizedWithExchange";
		public const string IsOutlookRuleFolderExist = "IsOutlookRuleFolderExist";
		public const string IsOutlookRuleUrlExist = "IsOutlookRuleUrlExist";
		public const string IsOutlookFolderNameTaken = "IsOutlookFolderNameTaken";

		/// <summary>
		/// The value drops the word Explorer and reads "IsInComposeMode".
		/// </summary>
		public const string IsExplorerInComposeMode = "IsInComposeMode";
		public const string OutlookWindowHasAttachment = "OutlookWindowHasAttachment";
		public const string ActiveOutlookWindowHasAttachment = "ActiveOutlookWindowHasAttachment";
		public const string MessageWithResult = "MessageWithResult";
		public const string NotifyOutlookRulesNoFavorites = "NotifyOutlookRulesNoFavorites";
		public const string NotifyAdHocShareFailed = "NotifyAdHocShareFailed";
		public const string OpenFromSharePoint = "OpenFromSharePoint";
		public const string OpenExistingEmail = "OpenExistingEmail";
		public const string OpenMessage = "OpenMessage";
		public const string PopulateMessageFields = "PopulateMessageFields";
		public const string ProcessItemsAfterDnDToObvaro = "ProcessItemsAfterDnDToObvaro";
		public const string RemoveOutlookFolder = "RemoveOutlookFolder";
		public const string SaveMessageToFile = "SaveMessageToFile";
		public const string SaveFileToFile = "SaveFileToFile";
		public const string SendMessage = "SendMessage";
		public const string ShowNavigationButton = "ShowNavigationButton";
		public const string SetFocusToNavigationButton = "SetFocusToNavigationButton";
		public const string ShouldUploadFolder = "ShouldUploadFolder";
		public const string StartDnDToObvaro = "StartDnDToObvaro";
		public const string StopFollowingOutlookRuleFolder = "StopFollowingOutlookRuleFolder";
		public const string UpdateGraphData = "UpdateGraphData";
		/// <summary>
		/// The value matches the constant name letter for letter, so renaming the constant without
		/// changing the string keeps the message text the same.
		/// </summary>
		public const string UploadutlookRulesFolderNow = "UploadutlookRulesFolderNow";
	}

	/// <summary>
	/// None of these values repeats a value from OutlookMessages, so a string from either class
	/// names only one message. This needs to stay true if both sets are ever matched in one place.
	/// </summary>
	public static class OutlookMessages4TestSuite
	{
		public const string CheckConflictNotificationExists = "CheckConflictNotificationExists";
		public const string CheckRootNotificationExists = "CheckRootNotificationExists";
		public const string DeleteOutlookRulesNotifications = "DeleteOutlookRulesNotifications";
		public const string EmptyOutlookRulesRootFolder = "EmptyOutlookRulesRootFolder";
		public const string IsSelectedEmailMarked = "IsSelectedEmailMarked";
		public const string SelectAndCopyAnyEmail = "SelectAndCopyAnyEmail";
		public const string UnmarkSelectedMessages = "UnmarkSelectedMessages";
		public const string UploadMailFromObvaroFolders = "UploadMailFromObvaroFolders";
		public const string GetLinksFromEmailBody = "GetLinksFromEmailBody";
		public const string TestRestrictedMail = "TestRestrictedMail";
		public const string TestMailWithAttachment = "TestMailWithAttachment";
        public const string TestContextMenu = "TestContextMenu";

	}

}
