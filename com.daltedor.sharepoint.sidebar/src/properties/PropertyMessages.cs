/*
 * Holds the localized user-interface texts as public static string fields that the Eclipse NLS
 * class fills in when the type is first used. The static constructor hands the bundle's dotted
 * base name and this class to NLS.initializeMessages, which looks up each field's name as a key in
 * that properties bundle, using locale-specific variants of the bundle where present, and stores
 * the found text in the field. Callers then read the fields directly, as
 * PropertyDialog.configureShell does with EditProperty. No instances are ever created; the private
 * constructor keeps it that way.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.properties
{
	[Modifiers(Modifiers.Public | Modifiers.Super)]
	public class PropertyMessages : NLS
	{
		/// <summary>
		/// The static constructor passes the same name as a literal, so changing only this constant
		/// does not change which bundle is loaded.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.properties.properties";
		/// <summary>
		/// Each field's name is its key in the bundle, matched exactly, so renaming a field, odd
		/// spellings included, means renaming the key in every locale's file too; a field with no
		/// matching key gets a placeholder text naming the missing message instead of staying null.
		/// </summary>
		public static string CancelNew;
		public static string CheckOutRequired;
		public static string ChoiceDialogSpecifyValues;
		public static string ChoiceDialogRefine;
		public static string NumberNotDouble;
		/// <summary>
		/// Read by PropertyDialog.configureShell as the shell title of property dialogs.
		/// </summary>
		public static string EditProperty;
		public static string SaveTaskName;
		public static string SingleTermAllowed;
		public static string SizeFieldKeyName;
		public static string NoValidTermsExist;
		public static string DateTimeWrongFormat;
		public static string PersonOrGroupSelectPersonMsg;
		public static string PersonOrGroupSelectPersonOrGroupMsg;
		public static string PersonOrGroupAdd;
		public static string PersonOrGroupGo;
		public static string PersonOrGroupFind;
		public static string PersonOrGroupEMail;
		public static string PersonOrGroupName;
		public static string PersonOrGroupTitle;
		public static string PersonOrGroupDepartment;
		public static string PersonOrGroupAccount;
		public static string PersonOrGroupReplaceUser;
		public static string URLInputDialogClickToTest;
		public static string URLInputDialogTypeDescription;
		public static string URLInputDialogTypeWebAddress;
		public static string URLInputDialogUpdateLinkErrorMessage255;
		public static string URLDescInputDialogUpdateLinkErrorMessage255;
		public static string BeldadexETMSelectATemplate;
		public static string URLInputDialogCreateLinkToDocumentTitle;
		public static string URLInputDialogCreateLinkToDocumentLinkUrl;
		public static string URLInputDialogCreateLinkToDocumentLinkDesc;
		public static string ModerationStatusComments;
		public static string ModerationStatusStatusDesc;
		public static string ModerationStatusCommentsDesc;
		public static string ModerationStatusApproveRejectTitle;
		public static string ModerationStatusApproved;
		public static string ModerationStatusApprovedDesc;
		public static string ModerationStatusRejected;
		public static string ModerationStatusRejectedDesc;
		public static string ModerationStatusPending;
		public static string ModerationStatusPendingDesc;
		public static string Rating;
		public static string FailedUpDateProperties;
		public static string FolderNameTooLong;
		public static string FullPropertiesCloseTitle;
		public static string FullPropertiesEditTitle;
		public static string FullPropertiesSave;
		public static string FullPropertiesVerifyBeforeCancel;
		public static string PropertyEditingTitle;
		public static string UpdatePropertyError;
		public static string UpdateFolderPropertyError;
		public static string Required;
		public static string RequiredInfo;
		/// <summary>
		/// The PropertiesSession, PropertiesForm and ModerationStatus prefixes group related keys;
		/// keys are found by field name alone, so the order of fields here does not matter.
		/// </summary>
		public static string PropertiesSessionDoYouWantCheckIn;
		public static string PropertiesSessionDoYouWantCheckInChanges;
		public static string UploadDocumentsMissingRequired;
		public static string UploadedDocumentsLeftCheckedOut;
		public static string PropertiesSessionDocumentsWithMissingRequiredProperties;
		public static string PropertiesSessionDocumentsWithPropertiesFailingValidation;
		public static string PropertiesSessionDocumentsWithRequiredPropertiesFailingValidation;
		public static string PropertiesSessionMissingRequiredProperties;
		public static string PropertiesSessionDoNotAskMeAgain;
		public static string PropertiesSessionContinueWithDocumentsMissingRequiredProperties;
		public static string PropertiesSessionContinueWithMissingRequiredProperties;
		public static string UploadLeftCheckedOut;
		public static string UploadMissingRequired;
		public static string PropertiesSessionCheckInDocuments;
		public static string PropertiesSessionCheckOutDocuments;
		public static string PropertiesSessionCheckOutDocument;
		public static string PropertiesSessionContinueWithDocumentsPropertiesFailingValidation;
		public static string PropertiesSessionContinueWithDocumentsRequiredPropertiesFailingValidation;
		public static string PropertiesSessionContinueWithPropertiesFailingValidation;
		public static string PropertiesSessionContinueWithRequiredPropertiesFailingValidation;
		public static string PropertiesSessionPropertiesFailingValidation;
		public static string PropertiesSessionRequiredPropertiesFailingValidation;
		public static string FullPropertiesSaveTooltip;
		public static string PropertiesFormArrowsDownTooltip;
		public static string PropertiesFormArrowsUpTooltip;
		public static string PropertiesFormCancelTooltip;
		public static string PropertiesFormCloseTooltip;
		public static string PropertiesFormCreateNewTooltip;
		public static string PropertiesFormDeleteDocumentsTooltip;
		public static string PropertiesFormDiscard;
		public static string PropertiesFormDocumentDialogTitle;
		public static string PropertiesFormEditDialogTitle;
		public static string PropertiesFormEditOnEndWarning;
		public static string PropertiesFormEditProperties;
		public static string PropertiesFormEditTooltip;
		public static string PropertiesFormEditUploaded;
		public static string PropertiesFormNoActionRequireTitle;
		public static string PropertiesFormEmptyRequireField;
		public static string PropertiesFormNoActionRequire;
		public static string PropertiesFormRequireAttention;
		public static string PropertiesFormSaveAndCloseTooltip;
		public static string PropertiesFormsCehckOutEditTootip;
		public static string PropertiesFormsDocLibCloseTooltip;
		public static string PropertiesFormViewDocProperties;
		public static string PropertiesValidationFailedWillBeDeleted;
		public static string EditPropertyOnTheServer;
		public static string MultipleValues;
		public static string NotAvailable;
		public static string SeveralDocuments;
		public static string DocumentsWillBeDeletedMissingRequiredProperties;
		public static string DocumentsWillBeDeletedRequiredPropertiesValidationFailed;
		public static string DocumentsWillBeDeletedUnsubmittedProperties;
		public static string EditDocumentPropertyErrorFormat;
		public static string EditFolderPropertyErrorFormat;
		public static string CreateNew;
		public static string CreateNewFailed;
		public static string CreateTaskname;
		public static string AskToContinue;
		public static string Delete;
		public static string ItemFormEditItem;
		public static string ItemFormNewItem;
		public static string ItemFormDetails;
		public static string ItemsFormsMultipleItems;
		public static string ItemUpdateFailed;
		public static string NoAttachments;
		public static string NoPropertiesWarning0;
		public static string AddAttachments;
		public static string AttachmentPrefix;
		public static string FillProperties;
		public static string FillRequiredProperties;
		public static string MessageEmptyRequiredFileds;
		public static string MessageFillRequiredFields;
		public static string MessageSentEmptyRequiredFileds;
		public static string MessageSentFillRequiredFields;
		public static string PropertiesTrue;
		public static string PropertiesFalse;
		public static string RenameExtansionCheckInComment;
		public static string TeamMailboxCancelWarning;
		public static string TeamMailboxCheckedOutAttachments;
		/// <summary>
		/// Like every field here it must stay a writable public static, because NLS assigns it at
		/// load time; assigning it elsewhere changes the text everywhere it is read.
		/// </summary>
		public static string TeamMailboxDiscardWarning;

		[LineNumberTable(new byte[]{159, 139, 103, 242, 56})]
		static PropertyMessages()
		{
			// Runs before any field is first read, so the texts are loaded by the time a caller
			// such as configureShell uses them; the class literal tells NLS which fields to fill.
			NLS.initializeMessages("com.daltedor.sharepoint.sidebar.properties.properties", ClassLiteral<PropertyMessages>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)9)]
		private PropertyMessages()
		{
		}
	}
}
