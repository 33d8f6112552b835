/*
 * Supplies localized message text for taxonomy property prompts, such as continuing with missing
 * or invalid required properties and check-in or deletion warnings for attachments and e-mails.
 * The public static string fields are filled when the class is first used, so callers read them
 * directly and never create an instance.
 */
using ikvm.@internal;
using global::org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.taxonomy
{
	public class TaxonomyMessages : NLS
	{
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.taxonomy.taxonomy";

		public static string ContinueWithMissingRequiredProperties;

		public static string ContinueWithPropertiesFailingValidation;

		public static string ContinueWithAttachmentsMissingRequiredProperties;

		public static string ContinueWithAttachmentsPropertiesFailingValidation;

		public static string ContinueWithEMailMissingRequiredProperties;

		public static string ContinueWithEMailPropertiesFailingValidation;

		public static string ContinueWithEMailsMissingRequiredProperties;

		public static string ContinueWithEMailsPropertiesFailingValidation;

		public static string AttachmentNeedCheckIn;

		public static string AttachmentsEmptyRequiredWillBeDeleted;

		public static string AttachmentsNeedCheckIn;

		public static string AttachmentsValidationFailedWillBeDeleted;

		public static string EmailEmptyRequiredWillBeDeleted;

		public static string EmailValidationFailedWillBeDeleted;

		public static string EMailNeedCheckIn;

		public static string EMailsNeedCheckIn;

		static TaxonomyMessages()
		{
			// Eclipse NLS reads the named properties bundle and assigns each value to the public
			// static field whose name matches its key. Because this runs in the static
			// constructor, every field is filled before code first reads one.
			NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<TaxonomyMessages>.Value);
		}

		private TaxonomyMessages()
		{
		}
	}
}
