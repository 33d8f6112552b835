/*
 * Holds the localized strings for profile, colleague and community operations as public static
 * fields. The static constructor calls the Eclipse NLS initializeMessages with the bundle name.
 * That call fills each field from the bundle entry whose key equals the field's name. Renaming a
 * field breaks its lookup unless the key is renamed too, and a field without a matching key does
 * not get its text. The private constructor prevents instances, so all access is through the
 * static fields.
 */
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.social.profile
{

	/// <summary>
	/// Extends NLS so the base class's initializeMessages can bind the fields by reflection.
	/// </summary>
	public class Messages : NLS
	{
		/// <summary>
		/// Base name of the properties bundle; changing it points every field at a different file.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.messages"; //$NON-NLS-1$

		// profile action provider
		//-----------------
		//-----------------
		public static string Documents;
		public static string DocumentsSkyDrive;
		public static string HasNoEmail;
		public static string HasNoMySite;
		public static string HasNoSkyDrive;
		/// <summary>
		/// Tooltip texts are separate keys from their labels, so each needs its own bundle entry.
		/// </summary>
		public static string OpenOrgChart;
		public static string OpenOrgChartTooltip;
		public static string OpenProfile;
		public static string OpenSiteAndBlog;
		public static string OperationFailed;
		public static string ShowDocuments;
		public static string ShowFullProfile;
		public static string ShowSitesAndBlogs;


		//-----------------
		// ColleaguesActionsProvider
		//-----------------
		public static string AddColleague;
		public static string Adding;
		public static string Added;
		public static string AddMySite;
		public static string AddSkyDrive;
		public static string AddSite;
		public static string CommunityNoLongerExists;
		public static string CommunityAlreadyContainsMember;
		public static string CommunityNoLongerContainsMember;
		public static string AddSiteSkyDrive;

		//-----------------
		// EditColleagueOperation
		//-----------------
		public static string EditColleague;
		public static string Editing;
		public static string Edited;
		public static string Failed;
		public static string FailedToAddColleague;
		public static string FailedToConnectToSocialServer;
		public static string FailedToEditColleague;


		//-----------------
		// Follow / StopFollowing
		//-----------------
		public static string FailedToFollow;
		public static string FailedToStopFollowing;

		//-----------------
		// Join / Leave
		//-----------------
		public static string FailedToJoin;
		public static string FailedToLeave;
		public static string FailedToSendRequest;


		//-----------------
		// Invitation
		//-----------------
		public static string FailedToAcceptInvitation;
		public static string FailedToDeclineInvitation;

		//-----------------
		// FollowCommunityOperation
		//-----------------
		public static string Follow;
		public static string Following;
		public static string CommunityFollowed;
		public static string CommunityFollowedTitle;
		public static string StopFollowCommunityTitle;
		public static string StopFollowCommunity;
		public static string Followed;

		//-----------------
		// IgnoreColleagueOperation
		//-----------------
		public static string IgnoreColleague;

		//-----------------
		// JoinCommunityOperation
		//-----------------
		public static string Joining;
		public static string Joined;
		public static string JoinedDetail;
		public static string JoinedTitle;
		public static string SuggestToFollowCommunity;

		//----------------
		// LeaveCommunityOperation
		//----------------
		public static string LeftDetail;
		public static string LeftTitle;

		//-----------------
		// AcceptInvitationOperaion
		//-----------------
		public static string Accepting;
		public static string Accepted;

		//-----------------
		// DeclineInvitationOperation
		//-----------------
		public static string Declining;
		public static string Declined;

		//-----------------
		// AcceptRequestOperation
		//-----------------
		public static string AcceptInvitation;
		public static string YouMightAlreadyAccepted;

		//-----------------
		// DeclineRequestOperation
		//-----------------
		public static string DeclineInvitation;
		public static string YouMightAlreadyDeclined;
		public static string LastOwnerMayNotLeave;
		public static string BeforeLeavingWarningTitle;
		public static string BeforeLeavingWarning;
		public static string Leaving;
		public static string Left;
		public static string ParentOwnersMustRemainSoInSub;

		//-----------------
		// RemoveColleagueOperation
		//-----------------
		public static string RemoveColleague;
		/// <summary>
		/// RemoveColleague is the menu label and dialog title for removal on sites that do not
		/// support following.
		/// </summary>
		public static string Removing;
		public static string Removed;
		public static string RemoveColleagueFailed;
		/// <summary>
		/// Message format for the removal confirmation on sites without following;
		/// StopFollowingPerson plays the same role on following sites.
		/// </summary>
		public static string RemoveColleagueFromNetwork;
		public static string ResourceNoLongerExists;
		public static string IamFollowing;
		/// <summary>
		/// Used as both the menu label and the confirmation title when the site supports following.
		/// </summary>
		public static string StopFollowing;
		public static string StopFollowingPerson;

		//-----------------
		// AddColleagueOperation
		//-----------------
		public static string SendingRequest;
		public static string Sent;


		//-----------------
		// SearchPeopleProfileJob
		//-----------------
		public static string SuggestedProfileTooltip;
		public static string YouMustJoinParentCommunity;

		/// <summary>
		/// Runs once before any field is first read, so every string is loaded before callers use
		/// it.
		/// </summary>
		static Messages()
		{
			// initialize resource bundle
			initializeMessages(BUNDLE_NAME, typeof(Messages));
		}

		/// <summary>
		/// Private so no instance is ever created.
		/// </summary>
		private Messages()
		{
		}
		/// <summary>
		/// These fields come after the constructors but are still bound, because NLS matches by
		/// field name, not by position.
		/// </summary>
		public static string PersonWasNotLocated;
		public static string StopFollowingAttempt;
		public static string StoppedFollowing;

		/// <summary>
		/// Names with underscores are plain keys too, so the bundle must contain them exactly as
		/// written.
		/// </summary>
		public static string YammerActionsProvider_UsersFeed;
		public static string YammerActionsProvider_ViewFeed;
	}
}
