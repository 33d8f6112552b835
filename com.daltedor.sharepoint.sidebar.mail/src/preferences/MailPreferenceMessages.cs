/*
 * Holds the localized strings for the mail and general preference pages as public static fields.
 * The static constructor has Eclipse NLS fill each field from the named message bundle, matching
 * bundle keys to field names.
 */
namespace com.daltedor.sharepoint.sidebar.mail.preferences
{

	using NLS = org.eclipse.osgi.util.NLS;

	public class MailPreferenceMessages : NLS
	{
		/// <summary>
		/// Base name of the properties bundle, which NLS resolves as a resource path, so moving or
		/// renaming it breaks lookup.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.mail.preferences.preferences"; //$NON-NLS-1$
		/// <summary>
		/// NLS binds by name, so each field name, including the Prefrences spelling, must match its
		/// bundle key exactly.
		/// </summary>
		public static string MailManagementMessagesPathTitle;
		public static string MailManagementMessagesPathEdit;
		public static string MailManagementMessagesPathClear;

		public static string MailManagementAttachmentsPathTitle;
		public static string MailManagementAttachmentsPathText;
		public static string MailManagementAttachmentsPathEdit;
		public static string MailManagementAttachmentsDefaultAction;
		public static string MailManagementAttachmentsDoNothing;
		public static string MailManagementAttachmentsAskMe;
		public static string MailManagementAttachmentsReplaceAuto;
		public static string MailManagementAttachmentsClear;

		public static string MailPrefrencesButtonTitle;
		public static string MailPrefrencesGroupButtonTitle;
		public static string MailPrefrencesButtonText;

		public static string GeneralPrefrencesGroupButtonTitle;
		public static string GeneralPrefrencesCheckBoxUniqeEmailName;


		/// <summary>
		/// Runs once before any field is first read, so callers see loaded values.
		/// </summary>
		static MailPreferenceMessages()
		{
			// load message values from bundle file
			NLS.initializeMessages(BUNDLE_NAME, typeof(MailPreferenceMessages));
		}

		/// <summary>
		/// Private because the class only carries static fields.
		/// </summary>
		private MailPreferenceMessages()
		{
		}
	}

}
