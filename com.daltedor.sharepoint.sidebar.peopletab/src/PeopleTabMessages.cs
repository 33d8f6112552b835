/*
 * Holds the people tab's localized strings as public static fields that the Eclipse NLS base class
 * fills from a resource bundle when the class is first used; callers read the fields directly and
 * never create an instance.
 */
using System.Runtime.CompilerServices;

using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.peopletab
{
	using IKVM.Attributes;

	public class PeopleTabMessages : NLS {
		/// <summary>
		/// Repeats the bundle name that the static constructor passes to initializeMessages as its
		/// own literal, so renaming the bundle means changing both.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.peopletab.peopletab";

		/// <summary>
		/// Runs before any field is read; NLS matches each public static field name against a key
		/// in the bundle and assigns that key's text, so renaming a field also requires renaming
		/// its key.
		/// </summary>
		static PeopleTabMessages() {
			initializeMessages("com.daltedor.sharepoint.sidebar.peopletab.peopletab", ikvm.@internal.ClassLiteral<PeopleTabMessages>.Value);
		}

		public static string People;

		public static string PeopleSearch;

		public static string PeopleSearchWithTerm;

		public static string SocialServerPeopleFilter;

		public static string ShowStatusUpdates;

		public static string ShowHideStatusUpdates;

		public static string NetworkIsEmpty;

		public static string NetworkIsEmptyPeople;

		public static string TryAgain;

		public static string NoMatchesFound;

		public static string NoMatchForPeopleSearch;

		public static string NoSuggestedColleagues;

		public static string NoSuggestedPeople;

		public static string DidYouFindIt;

		public static string ColleaguesGroupFilter;

		public static string Recent;

		public static string Recent_ImageText;

		public static string Colleagues;

		public static string Colleagues_AllColleagues;

		public static string Colleagues_GroupAccepted;

		public static string Colleagues_GroupPending;

		public static string Colleagues_GroupUnconfirmed;

		public static string Colleagues_ImageText;

		public static string Colleagues_InvitationsIsEmpty;

		public static string Colleagues_UnconfirmedRequestsIsEmpty;

		public static string Following;

		public static string ComputingSuggestions;

		public static string Updates;

		public static string UpdatesTabName;

		public static string SearchViewName;

		public static string Search_ImageText;

		public static string SearchForInSharePoint;

		public static string SuggestedColleagues;

		public static string SuggestedPeople;

		public static string IamFollowing;

		public static string XXsProfile;

		public static string WriteMessage;

		public static string WriteMessageOnBoard;

		public static string WritingMessageOnBoard;

		/// <summary>
		/// Private so that the class serves only as a holder for the static message fields.
		/// </summary>
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private PeopleTabMessages()
		{
		}
	}
}
