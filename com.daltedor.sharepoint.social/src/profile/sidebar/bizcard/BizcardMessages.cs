/*
 * Holds the business card sidebar's display strings as public static fields. The Eclipse NLS base
 * class fills them from the bundle named by BUNDLE_NAME when this class is first initialized.
 * getBizcardMessagesString lets callers fetch a string by its field name instead of referencing
 * the field directly.
 */
using ikvm.@internal;
using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	
	/// <summary>
	/// NLS assigns each public static field from the bundle key with the same name, so renaming a
	/// field also means renaming its key.
	/// </summary>
	public class BizcardMessages : org.eclipse.osgi.util.NLS
	{
		public static string BizcardUtils_ShowMore;
		public static string FullProfileCard_ReadFullProfile;
		public static string SendEmailTooltip;
		public static string HasNoActivities;
		public static string ReceivingActivities;
		public static string ReceivingFailed;
		public static string RecentUpdates;
		public static string WorkEmail;
		public static string WorkPhone;
		public static string MobilePhone;
		public static string PhoneTooltip;
		public static string AboutMe;
		public static string Skills;
		public static string Responsibility;
		public static string Responsibility2007;
		public static string Interests;
		public static string GroupMembership;
		public static string Tags;
		public static string AlternateEmail;
		public static string Background;
		public static string OneComment;
		public static string ManyComments;
		public static string FieldLabelWidthHint;
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerId;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void triggerInitialization()
		{
		}
		
		/// <summary>
		/// The bundle's fully qualified base name is the same as this class's namespace plus class
		/// name.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.sidebar.bizcard.BizcardMessages"; //$NON-NLS-1$
		
		/// <summary>
		/// Created once in the static constructor, named after this class.
		/// </summary>
		private static java.util.logging.Logger Log;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(67)]
		public static System.String getBizcardMessagesString(System.String fieldName)
		{
			// fieldName is passed with this class to a JTextUtil helper, so it should name one of
			// the public static string fields above.
			return com.daltedor.common.JTextUtil.getPublicStaticFieldStringValue(ClassLiteral<BizcardMessages>.Value, fieldName);
		}
		
		[LineNumberTable(new byte[]{159, 140, 167, 250, 115, 242, 11})]
		static BizcardMessages()
		{
			// Initializes the NLS base class first, so that initializeMessages below runs against
			// a ready base class.
			org.eclipse.osgi.util.NLS.__n3f1040d18b54b1c2cd1e4b5e();
			Log = java.util.logging.Logger.getLogger(ClassLiteral<BizcardMessages>.Value.getName(), getCallerId()); //$NON-NLS-1$
			// Runs last, after Log is set, and fills every field above from the bundle.
			initializeMessages(BUNDLE_NAME, ClassLiteral<BizcardMessages>.Value);
		}
		
		[LineNumberTable(new byte[]{159, 132, 162, 106, 105, 105, 105, 105, 105, 105, 105, 105, 106, 106, 106, 136})]
		private static void  fakeUse()
		{
			System.Object obj = new System.String[] { WorkEmail, WorkPhone, MobilePhone, AboutMe, Skills, Tags, Responsibility, Responsibility2007, Interests, GroupMembership, AlternateEmail, Background };
		}
		
		/// <summary>
		/// Private, because this class exposes only static members.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 130, 137 })]
		private BizcardMessages()
		{
		}
		
		internal static CallerID getCallerId()
		{
			// Created on the first call and reused on every call after it.
			if ((System.Object) callerId == null)
				callerId = new BizcardMessages.CallerIdImpl();
			return callerId;
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			
			internal CallerIdImpl()
			{
			}
		}
	}
}
