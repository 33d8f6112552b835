using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.events.bizcard.colleagues
{



	/// <summary>
	/// Recognize Colleague event type
	/// </summary>
	[Serializable]
	public sealed class ColleagueEventType : java.lang.Enum
	{
		///
		// <summary>
		// * ColleagueAdded event happens when the user adds a colleague from global Tray/
		// * People list (Groups/My Colleagues look).
		// </summary>
		public static ColleagueEventType ColleagueAdded
		{
			get
			{
				return ColleagueAdded_Renamed;
			}
		}

		///
		// <summary>
		// * ColleagueRemoved event happens when a colleague is removed and his card should be hidden.
		// </summary>
		public static ColleagueEventType ColleagueRemoved
		{
			get
			{
				return ColleagueRemoved_Renamed;
			}
		}

		///
		// <summary>
		// * ColleaguesRefreshed event happens when Refresh People List command is called.
		// * Both Global Tray/People List (Groups/My Colleagues view) and Quick Card People
		// * Tab contains Refresh button that calls this command.
		// </summary>
		public static ColleagueEventType ColleaguesRefreshed
		{
			get
			{
				return ColleaguesRefreshed_Renamed;
			}
		}

		public static ColleagueEventType IsStatusActive
		{
			get
			{
				return IsStatusActive_Renamed;
			}
		}

		/// <summary>
		/// Hands out a copy so that callers cannot reorder or overwrite the shared list of
		/// constants.
		/// </summary>
		public static ColleagueEventType[] values()
		{
			return (ColleagueEventType[])AllValues.Clone();
		}

		/// <summary>
		/// Looks the constant up by its exact name, such as "ColleagueAdded"; an unknown name fails
		/// in the Java enum lookup.
		/// </summary>
		public static ColleagueEventType valueOf(string str)
		{
			return (ColleagueEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ColleagueEventType>.Value, str);
		}

		private ColleagueEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Ordinals 0 to 3 here must match the __Enum values below, and AllValues keeps the same
		/// order so values() lists them by ordinal.
		/// </summary>
		static ColleagueEventType()
		{
			ColleagueAdded_Renamed = new ColleagueEventType("ColleagueAdded", 0);
			ColleagueRemoved_Renamed = new ColleagueEventType("ColleagueRemoved", 1);
			ColleaguesRefreshed_Renamed = new ColleagueEventType("ColleaguesRefreshed", 2);
			IsStatusActive_Renamed = new ColleagueEventType("IsStatusActive", 3);
			AllValues = new ColleagueEventType[] { ColleagueAdded_Renamed, ColleagueRemoved_Renamed, ColleaguesRefreshed_Renamed, IsStatusActive_Renamed };
		}

		/// <summary>
		/// Plain .NET mirror of the constants; every entry must share its name and number with the
		/// constant created in the static constructor.
		/// </summary>
		[Serializable]
		public enum __Enum
		{
			ColleagueAdded = 0,
			ColleagueRemoved = 1,
			ColleaguesRefreshed = 2,
			IsStatusActive = 3
		}

		internal static ColleagueEventType ColleagueAdded_Renamed;

		internal static ColleagueEventType ColleagueRemoved_Renamed;

		internal static ColleagueEventType ColleaguesRefreshed_Renamed;

		internal static ColleagueEventType IsStatusActive_Renamed;

		private static ColleagueEventType[] AllValues;
	}

}
