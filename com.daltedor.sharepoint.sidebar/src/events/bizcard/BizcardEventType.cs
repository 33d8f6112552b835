using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.events.bizcard
{



	/// <summary>
	/// Recognize Bizcard event type
	/// </summary>
	[Serializable]
	public sealed class BizcardEventType : java.lang.Enum
	{
		///
		// <summary>
		// * DisplayBizcard event happens when user selected the colleague on People List (Manage My Colleagues).
		// * So an appropriate bizcard will be displayed.
		// </summary>
		public static BizcardEventType DisplayBizcard
		{
			get
			{
				return DisplayBizcard_Renamed;
			}
		}

		///
		// <summary>
		// * ColleagueIgnored event happens when we have a card that has issues with MiniSmartCard
		// * script. (Happen with licensed user). In this case we need to create a Text Card only.
		// </summary>
		public static BizcardEventType ColleagueIgnored
		{
			get
			{
				return ColleagueIgnored_Renamed;
			}
		}

		/// <summary>
		/// OperationStarted -  happens when we have a card that requires
		/// calling a service or should be refreshed (follow/unfollow).
		/// </summary>
		public static BizcardEventType OperationStarted
		{
			get
			{
				return OperationStarted_Renamed;
			}
		}

		public static BizcardEventType Refresh
		{
			get
			{
				return Refresh_Renamed;
			}
		}

		/// <summary>
		/// Returns a fresh copy each call, so a caller that changes the array cannot alter
		/// AllValues or what later callers see.
		/// </summary>
		public static BizcardEventType[] values()
		{
			return (BizcardEventType[])AllValues.Clone();
		}

		/// <summary>
		/// Looks the constant up by its exact name, such as "Refresh"; an unknown name fails in the
		/// Java enum lookup instead of returning null.
		/// </summary>
		public static BizcardEventType valueOf(string str)
		{
			return (BizcardEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<BizcardEventType>.Value, str);
		}

		private BizcardEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The ordinals given here must keep matching the __Enum numbers below, and AllValues must
		/// list the constants in ordinal order for values() to report them correctly.
		/// </summary>
		static BizcardEventType()
		{
			DisplayBizcard_Renamed = new BizcardEventType("DisplayBizcard", 0);
			ColleagueIgnored_Renamed = new BizcardEventType("ColleagueIgnored", 1);
			OperationStarted_Renamed = new BizcardEventType("OperationStarted", 2);
			Refresh_Renamed = new BizcardEventType("Refresh", 3);
			AllValues = new BizcardEventType[] { DisplayBizcard_Renamed, ColleagueIgnored_Renamed, OperationStarted_Renamed, Refresh_Renamed };
		}

		/// <summary>
		/// Mirrors the constants as a plain .NET enum; adding a constant means adding it here with
		/// the same ordinal, as Refresh is 3 in both places.
		/// </summary>
		[Serializable]
		public enum __Enum
		{
			DisplayBizcard = 0,
			ColleagueIgnored = 1,
			OperationStarted = 2,
			Refresh = 3
		}

		internal static BizcardEventType DisplayBizcard_Renamed;

		internal static BizcardEventType ColleagueIgnored_Renamed;

		internal static BizcardEventType OperationStarted_Renamed;

		internal static BizcardEventType Refresh_Renamed;

		private static BizcardEventType[] AllValues;
	}

}
