/*
 * Supplies the localized strings of the sharing dialogs through Eclipse NLS. When the class is
 * first used, its static constructor asks NLS to load the properties bundle named by BUNDLE_NAME.
 * NLS then copies each value into the public static string field whose name matches the key. The
 * class is never instantiated, and callers read the fields directly. Renaming a field therefore
 * means renaming the matching key in every locale file of the bundle.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java = global::java;
	using com = global::com;
	using org = global::org;
	using obvaro = global::com.daltedor.obvaro.bridge;
	using swt = global::org.eclipse.swt;
	using sharepoint = global::com.daltedor.sharepoint;
	

	/// <summary>
	/// Extends NLS only to use its static loading, and the private constructor blocks instances.
	/// </summary>
	public class ShareDialogMessages : global::org.eclipse.osgi.util.NLS
	{
		[LineNumberTable(new byte[] { 
			159, 139, 103, 242, 56
		})]
		static ShareDialogMessages()
		{
			// This runs before any field is read, so the fields are filled on first access. The
			// class literal tells NLS which fields to fill.
			global::org.eclipse.osgi.util.NLS.initializeMessages(BUNDLE_NAME, global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages>.Value);
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ShareDialogMessages()
		{
		}

        /// <summary>
        /// This base name is resolved through the class loader. NLS looks for
        /// sharedialogs.properties in this package and for locale variants such as
        /// sharedialogs_fr.properties, and it picks the best match for the current locale.
        /// </summary>
        private const global::System.String BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.dialogs.sharedialogs";
        /// <summary>
        /// Each field must stay public, static and writable so that NLS can assign it. If a key is
        /// missing from the bundle, the field gets the NLS missing-message text instead of null.
        /// </summary>
        public static global::System.String ShareFilesDialog_Title;
        public static global::System.String ShareFilesDialog_Question;
        public static global::System.String ShareFilesDialog_ShareWith;
        public static global::System.String ShareFilesDialog_ShareWithRecipients;
        public static global::System.String ShareFilesDialog_Recipients;
        public static global::System.String ShareFilesDialog_AsReader;
        public static global::System.String ShareFilesDialog_AsEditor;
        public static global::System.String ShareFilesDialog_PublicVisibleToEveryone;
        public static global::System.String ShareFilesDialog_UnresolvedPeople;
        public static global::System.String ShareFilesDialog_UnresolvedPeople_Note;
        public static global::System.String ShareFilesDialog_SelectAFromListOfPeople;
        public static global::System.String ShareFilesDialog_RecentPeople;
        public static global::System.String ShareFilesDialog_NoEntries;
        public static global::System.String ScopeCombo_Community;
        public static global::System.String ScopeCombo_Person;
        public static global::System.String ScopeCombo_Group;
        public static global::System.String SearchDirectory;
        public static global::System.String NoResultFound;
        public static global::System.String RemoveSharingOperation;
        public static global::System.String RemoveExternalSharingOperation;
        public static global::System.String ApplySharingOperation;
        public static global::System.String ShareDialog_Remove;
        public static global::System.String ShareDialog_Label_Share_With;
        public static global::System.String ShareDialog_Label_NoOne;
        public static global::System.String ShareDialog_CannotShareWithPublicCommunity;
        public static global::System.String ShareDialog_Label_Message;
        public static global::System.String ShareDialog_Note_PrivateSharing;
        public static global::System.String ShareDialog_ShareButtonText;
        public static global::System.String ShareDialogTitle;
        public static global::System.String ShareOperation_DoYouWantContinueAndShareFiles;
        public static global::System.String ShareOperation_DoYouWantContinueAndShareFolders;
        public static global::System.String ShareOperation_FailedToShare;
        public static global::System.String ShareOperation_SharingDocument;
        public static global::System.String Share_FolderRunTitle;
        public static global::System.String ShareToTeamsMessage;
        public static global::System.String ShareToTeamsOperationName;
        public static global::System.String ShareToTeamsPasswordPhrase;
        public static global::System.String SharingDetailsDialog_AdvancedLinkText;
        public static global::System.String SharingDetailsDialog_AdvancedLinkTooltip;
        public static global::System.String SharingDetailsDialog_AllowsOthersToShare;
        public static global::System.String SharingDetailsDialog_Button_Add;
        public static global::System.String SharingDetailsDialog_CannotRemoveOwner;
        public static global::System.String SharingDetailsDialog_Column_Role;
        public static global::System.String SharingDetailsDialog_Column_SharedWith;
        public static global::System.String SharingDetailsDialog_ConfirmAllowOthersToShare;
        public static global::System.String SharingDetailsDialog_ConfirmPreventOthersToShare;
        public static global::System.String SharingDetailsDialog_ConfirmRemoveShare;
        public static global::System.String SharingDetailsDialog_ConfirmRemoveShareMultiselect;
        public static global::System.String SharingDetailsDialog_ConfirmStopAllSharing;
        public static global::System.String SharingDetailsDialog_ErrorWhileRetrievingSharingDetails;
        public static global::System.String SharingDetailsDialog_Label_CurrentVersion;
        public static global::System.String SharingDetailsDialog_Label_Owner;
        public static global::System.String SharingDetailsDialog_Permission_CanEdit;
        public static global::System.String SharingDetailsDialog_Permission_CanView;
        public static global::System.String SharingDetailsDialog_Permission_Owner;
        public static global::System.String SharingDetailsDialog_RemoveShare;
        public static global::System.String SharingDetailsDialog_RemoveShareConfirmTitle;
        public static global::System.String SharingDetailsDialog_Title;
        public static global::System.String SharingDetailsDialog_YouHaveUnsavedChanges;
        public static global::System.String SharingDocumentsOperation;
        public static global::System.String SPShareDialog_AllowUsersTo;
        public static global::System.String SPShareDialog_EterNameOrEmail;
        public static global::System.String SPShareDialog_SendInvite;
        public static global::System.String SPShareDialog_External_Share_Warning;
        public static global::System.String SPShareDialog_MoreOptions;
        public static global::System.String SPShareDialog_CustomMessage;
        /// <summary>
        /// Field names serve as the lookup keys, so their spelling, misspellings included, must
        /// match the properties file exactly.
        /// </summary>
        public static global::System.String SharingDetailsDialog_ShareWithMorePepleWeCanShow;
    }
}
