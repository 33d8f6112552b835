using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.events.bizcard.communities
{



	/// <summary>
	/// Recognize Community event type
	/// </summary>
	[Serializable]
	public sealed class CommunityEventType : java.lang.Enum
	{
		///
		// <summary>
		// * CommunityMembershipRequested event happens when the current user
		// * requests to be a member of a community.
		// </summary>
		public static CommunityEventType CommunityMembershipRequested
		{
			get
			{
				return CommunityMembershipRequested_Renamed;
			}
		}

		public static CommunityEventType CommunityJoined
		{
			get
			{
				return CommunityJoined_Renamed;
			}
		}

		public static CommunityEventType CommunityLeft
		{
			get
			{
				return CommunityLeft_Renamed;
			}
		}

		/// <summary>
		/// Community lost [applies only to local/Server USER communities] </summary>
		public static CommunityEventType CommunityNoLongerExists
		{
			get
			{
				return CommunityNoLongerExists_Renamed;
			}
		}

		/// <summary>
		/// User already member of local/Server USER community [applies only to local/Server USER communities] </summary>
		public static CommunityEventType CommunityAlreadyContainsMember
		{
			get
			{
				return CommunityAlreadyContainsMember_Renamed;
			}
		}

		/// <summary>
		/// User should be a member in local/Server USER community, but actually he isn't [applies only to local/Server USER communities] </summary>
		public static CommunityEventType CommunityNoLongerContainsMember
		{
			get
			{
				return CommunityNoLongerContainsMember_Renamed;
			}
		}

		public static CommunityEventType CommunityInvitationExpired
		{
			get
			{
				return CommunityInvitationExpired_Renamed;
			}
		}

		/// <summary>
		/// some error was returned as a response from the server </summary>
		public static CommunityEventType CommunityErrorFromResponse
		{
			get
			{
				return CommunityErrorFromResponse_Renamed;
			}
		}

		/// <summary>
		/// A copy is returned so that changing the array cannot disturb AllValues.
		/// </summary>
		public static CommunityEventType[] values()
		{
			return (CommunityEventType[])AllValues.Clone();
		}

		/// <summary>
		/// Resolves a constant from its exact name, for example "CommunityJoined"; names that match
		/// no constant fail in the Java enum lookup.
		/// </summary>
		public static CommunityEventType valueOf(string str)
		{
			return (CommunityEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CommunityEventType>.Value, str);
		}

		private CommunityEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Eight constants with ordinals 0 to 7; each ordinal must match its __Enum entry, and
		/// AllValues must keep this order for values().
		/// </summary>
		static CommunityEventType()
		{
			CommunityMembershipRequested_Renamed = new CommunityEventType("CommunityMembershipRequested", 0);
			CommunityJoined_Renamed = new CommunityEventType("CommunityJoined", 1);
			CommunityLeft_Renamed = new CommunityEventType("CommunityLeft", 2);
			CommunityNoLongerExists_Renamed = new CommunityEventType("CommunityNoLongerExists", 3);
			CommunityAlreadyContainsMember_Renamed = new CommunityEventType("CommunityAlreadyContainsMember", 4);
			CommunityNoLongerContainsMember_Renamed = new CommunityEventType("CommunityNoLongerContainsMember", 5);
			CommunityInvitationExpired_Renamed = new CommunityEventType("CommunityInvitationExpired", 6);
			CommunityErrorFromResponse_Renamed = new CommunityEventType("CommunityErrorFromResponse", 7);
			AllValues = new CommunityEventType[] { CommunityMembershipRequested_Renamed, CommunityJoined_Renamed, CommunityLeft_Renamed, CommunityNoLongerExists_Renamed, CommunityAlreadyContainsMember_Renamed, CommunityNoLongerContainsMember_Renamed, CommunityInvitationExpired_Renamed, CommunityErrorFromResponse_Renamed };
		}

		/// <summary>
		/// Keep in step with the static constructor: CommunityErrorFromResponse is 7 in both, and a
		/// new constant needs the next free number in both places.
		/// </summary>
		[Serializable]
		public enum __Enum
		{
			CommunityMembershipRequested = 0,
			CommunityJoined = 1,
			CommunityLeft = 2,
			CommunityNoLongerExists = 3,
			CommunityAlreadyContainsMember = 4,
			CommunityNoLongerContainsMember = 5,
			CommunityInvitationExpired = 6,
			CommunityErrorFromResponse = 7
		}

		internal static CommunityEventType CommunityMembershipRequested_Renamed;

		internal static CommunityEventType CommunityJoined_Renamed;

		internal static CommunityEventType CommunityLeft_Renamed;

		internal static CommunityEventType CommunityNoLongerExists_Renamed;

		internal static CommunityEventType CommunityAlreadyContainsMember_Renamed;

		internal static CommunityEventType CommunityNoLongerContainsMember_Renamed;

		internal static CommunityEventType CommunityInvitationExpired_Renamed;

		internal static CommunityEventType CommunityErrorFromResponse_Renamed;

		private static CommunityEventType[] AllValues;
	}

}
