/*
 * Holds the localized strings for the mail sidebar's dialogs, loaded through the Eclipse NLS
 * mechanism. The static constructor runs once, before the class is first used, and fills every
 * public static string field from the bundle, so callers only read the fields.
 */
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
	public class MailDialogsMessages : NLS
	{
		static MailDialogsMessages()
		{
			// NLS matches each public static field to the bundle key of the same name by
			// reflection, and a field with no key gets a missing-message placeholder rather than
			// null.
			NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<MailDialogsMessages>.Value);
		}
		public new static void ClassInit()
		{
		}
		/// <summary>
		/// Private so the class serves only as a static holder of messages.
		/// </summary>
		[LineNumberTable((ushort)8)]
		private MailDialogsMessages()
		{
		}
		/// <summary>
		/// The base name of a properties file on the class path; locale-specific variants such as
		/// dialogs_de.properties are tried before dialogs.properties.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.mail.dialogs.dialogs";
		/// <summary>
		/// Each field name must equal a bundle key exactly, so renaming a field without renaming
		/// its key leaves that field unresolved.
		/// </summary>
		public static string MailHeadersMappingDialogTitle;
		public static string MailHeadersMappingDialogAdd;
		public static string MailHeadersMappingDialogEdit;
		public static string MailHeadersMappingDialogRemove;
		public static string MailHeadersMappingDialogHeaderHeader;
		public static string MailHeadersMappingDialogHeaderFields;
		public static string EditMailHeaderMappingDialogHeader;
		public static string EditMailHeaderMappingDialogFields;
		public static string EditMailHeaderMappingDialogEditTitle;
		public static string EditMailHeaderMappingDialogAddNewTitle;
		public static string OutlookPasteBugFailPaste;
		public static string OutlookPasteBugFailDnD;
		public static string OutlookPasteBugUseAttachFile;
		public static string DontShowAgain;
		public static string SaveAttachmentsOptionsDialog_Always;
		public static string SaveAttachmentsOptionsDialog_Annotation;
		public static string SaveAttachmentsOptionsDialog_ByDomain;
		public static string SaveAttachmentsOptionsDialog_Never;
		public static string SaveAttachmentsOptionsDialog_Title;
		public static string SaveAttachmentsOptionsDialogViewModel_DomainsListIsNotValid;
		public static string SaveAttachmentsOptionsDialogViewModel_AskMeToSaveAttachmentsWhenSendingEmail;
		public static string SMimeHandlerDialogTitle;
		public static string SMimeHandlerMessage;
		public static string SMimeHandlerMessageOnlyDecrypted;
		public static string SMimeHandlerMessageOnlyEncrypted;
		public static string Encrypted;
		public static string Unencrypted;
	}
}
