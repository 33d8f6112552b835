using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.events.personal
{



	/// <summary>
	/// type of activity update event
	/// </summary>

	[Serializable]
	public sealed class ActivityUpdateEventType : java.lang.Enum
	{
		///
		// <summary>
		// * StatusUpdating event happens when user starts to update his activity status (is typing now)
		// </summary>
		public static ActivityUpdateEventType StatusUpdating
		{
			get
			{
				return StatusUpdating_Renamed;
			}
		}

		///
		// <summary>
		// * StatusUpdated event happens when activity was updated
		// </summary>
		public static ActivityUpdateEventType StatusUpdated
		{
			get
			{
				return StatusUpdated_Renamed;
			}
		}

		///
		// <summary>
		// * StatusUpdatePosted event happens when activity was updated and successfully posted to feed of the user
		// </summary>
		public static ActivityUpdateEventType StatusUpdatePosted
		{
			get
			{
				return StatusUpdatePosted_Renamed;
			}
		}

		/// <summary>
		/// Returns a copy so that callers cannot change the shared list of constants.
		/// </summary>
		public static ActivityUpdateEventType[] values()
		{
			return (ActivityUpdateEventType[])AllValues.Clone();
		}

		private ActivityUpdateEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Three constants with ordinals 0 to 2; these must match the __Enum numbers, and AllValues
		/// must keep ordinal order.
		/// </summary>
		static ActivityUpdateEventType()
		{
			StatusUpdating_Renamed = new ActivityUpdateEventType("StatusUpdating", 0);
			StatusUpdated_Renamed = new ActivityUpdateEventType("StatusUpdated", 1);
			StatusUpdatePosted_Renamed = new ActivityUpdateEventType("StatusUpdatePosted", 2);
			AllValues = new ActivityUpdateEventType[] { StatusUpdating_Renamed, StatusUpdated_Renamed, StatusUpdatePosted_Renamed };
		}

		/// <summary>
		/// Looks a constant up by its exact name, such as "StatusUpdated"; an unknown name fails in
		/// the Java enum lookup.
		/// </summary>
		public static ActivityUpdateEventType valueOf(string str)
		{
			return (ActivityUpdateEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ActivityUpdateEventType>.Value, str);
		}

		[Serializable]
		public enum __Enum
		{
			StatusUpdating = 0,
			StatusUpdated = 1,
			StatusUpdatePosted = 2
		}

		internal static ActivityUpdateEventType StatusUpdating_Renamed;

		internal static ActivityUpdateEventType StatusUpdated_Renamed;

		internal static ActivityUpdateEventType StatusUpdatePosted_Renamed;

		private static ActivityUpdateEventType[] AllValues;
	}

}
