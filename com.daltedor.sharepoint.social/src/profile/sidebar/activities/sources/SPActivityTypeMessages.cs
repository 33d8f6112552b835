/*
 * Provides localized activity-type labels for a social profile sidebar through Eclipse's NLS
 * mechanism. The static constructor binds each public static string field to the bundle key with
 * the same name. Callers then look up a field by its name through getActivityField. That method
 * fetches the value via JTextUtil and passes it through toActivityStringFormat, which turns the
 * braces into marker tokens.
 */
using com.daltedor.common;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util.regex;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class SPActivityTypeMessages : NLS
	{
		/// <summary>
		/// Same bundle name as the literal passed to initializeMessages in the static constructor,
		/// so the two must be changed together.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.sidebar.activities.sources.spactivitytype";

		/// <summary>
		/// Each field below is filled by NLS from the bundle key with its exact name, so renaming a
		/// field needs a matching key rename in the bundle.
		/// </summary>
		public static string StatusMessage;

		public static string SharingInterests;

		public static string SocialTaggingByColleague;

		public static string NoteboardPosts;

		public static string SocialTaggingByAnyone;

		public static string SocialRatings;

		public static string SocialRatings1;

		public static string TitleChange;

		public static string ManagerChange;

		public static string BlogUpdate;

		public static string NewMembership;

		public static string Birthday_Reminder;

		public static string Birthday_Today;

		public static string WorkplaceAnniversary_Reminder;

		public static string WorkplaceAnniversary_Today;

		public static string ColleagueAddition;

		public static string FollowingPerson;

		public static string ColleaguesAddition;

		public static string FollowingPeople;

		public static string ProfilePropertyChange;

		public static string DisplayName_ProfileUpdates;

		public static string DisplayName_Tagging;

		public static string DisplayName_StatusMessage;

		public static string DisplayName_SocialRatings;

		public static string DisplayName_BlogUpdate;

		public static string DisplayName_ColleagueAddition;

		public static string DisplayName_FollowingPeople;

		public static string DisplayName_DocumentUpdates;

		public static string DisplayName_ListUpdates;

		public static string ItemUpdated;

		public static string ItemCreated;

		[LineNumberTable(30)]
		public static string toActivityStringFormat(string value)
		{
			// Pattern.quote is needed because braces are regex metacharacters; the replacements
			// hold no $ or backslash, so they are inserted literally. Example: "{0} posted"
			// becomes "vmw__openparam__0vmw__closeparam__ posted".
			return String.instancehelper_replaceAll(String.instancehelper_replaceAll(value, Pattern.quote("{"), "vmw__openparam__"), Pattern.quote("}"), "vmw__closeparam__");
		}

		[LineNumberTable(25)]
		public static string getActivityField(string fieldName)
		{
			// The field name must match one declared above, since the lookup is done by name
			// against this class.
			return SPActivityTypeMessages.toActivityStringFormat(JTextUtil.getPublicStaticFieldStringValue(ClassLiteral<SPActivityTypeMessages>.Value, fieldName, ""));
		}

		/// <summary>
		/// Private, so the class is never instantiated and is used only through its static members.
		/// </summary>
		[LineNumberTable(21)]
		private SPActivityTypeMessages()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 162, 106, 105, 105, 105, 105, 105, 105,
			105, 105, 106, 106, 106, 106, 106, 106, 106, 106,
			106, 106, 106, 106, 106, 106, 136
		})]
		private static void fakeUse()
		{
			// Only reads fields into a local array that is then dropped.
			object[] obj = new string[]
			{
				SPActivityTypeMessages.StatusMessage,
				SPActivityTypeMessages.SharingInterests,
				SPActivityTypeMessages.SocialTaggingByColleague,
				SPActivityTypeMessages.NoteboardPosts,
				SPActivityTypeMessages.SocialTaggingByAnyone,
				SPActivityTypeMessages.TitleChange,
				SPActivityTypeMessages.ManagerChange,
				SPActivityTypeMessages.BlogUpdate,
				SPActivityTypeMessages.NewMembership,
				SPActivityTypeMessages.Birthday_Reminder,
				SPActivityTypeMessages.Birthday_Today,
				SPActivityTypeMessages.WorkplaceAnniversary_Reminder,
				SPActivityTypeMessages.WorkplaceAnniversary_Today,
				SPActivityTypeMessages.ProfilePropertyChange,
				SPActivityTypeMessages.DisplayName_ProfileUpdates,
				SPActivityTypeMessages.DisplayName_Tagging,
				SPActivityTypeMessages.DisplayName_StatusMessage,
				SPActivityTypeMessages.DisplayName_SocialRatings,
				SPActivityTypeMessages.DisplayName_BlogUpdate,
				SPActivityTypeMessages.DisplayName_ColleagueAddition,
				SPActivityTypeMessages.DisplayName_DocumentUpdates,
				SPActivityTypeMessages.DisplayName_ListUpdates,
				SPActivityTypeMessages.DisplayName_FollowingPeople
			};
		}

		[LineNumberTable(new byte[] { 159, 138, 135, 242, 58 })]
		static SPActivityTypeMessages()
		{
			NLS.__n3f1040d18b54b1c2cd1e4b5e();
			// Runs once, before the first access to any static member, so the fields are bound
			// before getActivityField reads them.
			NLS.initializeMessages("com.daltedor.sharepoint.social.profile.sidebar.activities.sources.spactivitytype", ClassLiteral<SPActivityTypeMessages>.Value);
		}
	}
}
