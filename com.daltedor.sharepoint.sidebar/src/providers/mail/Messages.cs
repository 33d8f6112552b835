/*
 * Holds the mail and view-item repository statements as public static strings, filled in from a
 * resource bundle rather than written in code. The static constructor hands the bundle name and
 * this class to NLS, which reads the bundle's keys and assigns each value to the static field with
 * the same name. Callers read the fields directly, so the type initializer has to run before any
 * field is used.
 */
using org.eclipse.osgi.util;


namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	public class Messages : org.eclipse.osgi.util.NLS
	{
		/// <summary>
		/// Empty on purpose: calling any static member, this one included, makes the runtime run
		/// the static constructor first, so a call here forces every field to be loaded ahead of
		/// use.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Each field's name must match a key in the bundle exactly, because NLS matches keys to
		/// fields by name; renaming a field without renaming its key leaves that field without its
		/// text from the bundle.
		/// </summary>
		public static string MailRepository_CreateContactsTable;

		public static string MailRepository_CreateDetailsTable;

		public static string MailRepository_CreateActivitiesTable;

		public static string MailRepository_DeleteContacts;

		public static string MailRepository_HideContact;

		public static string MailRepository_InsertContact;

		public static string MailRepository_InsertDetails;

		public static string MailRepository_InsertActivity;

		public static string MailRepository_SelectContact;

		public static string MailRepository_SelectRecent;

		public static string MailRepository_SelectSuggested;

		public static string ViewItemsRepository_CreateCustomTermsTable;

		public static string ViewItemsRepository_CreateCustomTermsSynonymTable;

		public static string ViewItemsRepository_CreateCustomMergedTermsTable;

		public static string ViewItemsRepository_CreateCustomTermSetsTable;

		public static string ViewItemsRepository_RemoveCustomTermsTable;

		public static string ViewItemsRepository_RemoveCustomTermsSynonymTable;

		public static string ViewItemsRepository_RemoveCustomMergedTermsTable;

		public static string ViewItemsRepository_CleanCustomTerms;

		public static string ViewItemsRepository_CleanCustomTermsSynonyms;

		public static string ViewItemsRepository_CleanCustomMergedTerms;

		public static string ViewItemsRepository_InsertTermSet;

		public static string ViewItemsRepository_InsertTerm_1_3;

		public static string ViewItemsRepository_InsertTerm_1_4;

		public static string ViewItemsRepository_InsertSynonym;

		public static string ViewItemsRepository_InsertMergedTerm;

		public static string ViewItemsRepository_ReadTermSet;

		public static string ViewItemsRepository_ReadTerm_1_3;

		public static string ViewItemsRepository_ReadTerm_1_4;

		public static string ViewItemsRepository_ReadSynonyms;

		public static string ViewItemsRepository_ReadMergedTerms;

		/// <summary>
		/// NLS treats this as a bundle base name inside this package, so the resource must live
		/// under that package path.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.providers.mail.messages";

		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			71,
			242,
			21
		})]
		static Messages()
		{
			// Runs once, on first touch of the class, and sets every matching static field in a
			// single pass.
			NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.providers.mail.Messages>.Value);
		}

		/// <summary>
		/// Private so that callers use only the static fields and never create an instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			137
		})]
		private Messages()
		{
		}
	}
}
