/*
 * Java-style enumeration of follow signals: two singleton instances are built once in the static
 * constructor, exposed through read-only properties, listed in fixed ordinal order by values, and
 * found by name through valueOf.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.events.bizcard.follow
{



	/// <summary>
	/// Recognize FollowEvent event types
	/// </summary>
	[Serializable]
	public sealed class FollowEventType : java.lang.Enum
	{
		///
		// <summary>
		// * ResourceFollowed event happens when resource is followed
		// </summary>
		public static FollowEventType ResourceFollowed
		{
			get
			{
				return ResourceFollowed_Renamed;
			}
		}

		///
		// <summary>
		// * ResourceUnfollowed event happens when resource is unfollowed
		// </summary>
		public static FollowEventType ResourceUnfollowed
		{
			get
			{
				return ResourceUnfollowed_Renamed;
			}
		}

		public static FollowEventType[] values()
		{
			// Returns a clone so callers cannot reorder or overwrite the shared array.
			return (FollowEventType[])AllValues.Clone();
		}

		public static FollowEventType valueOf(string str)
		{
			// Name lookup goes through java.lang.Enum.valueOf, which matches the exact constant
			// name, e.g. "ResourceFollowed", and throws for any other string.
			return (FollowEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FollowEventType>.Value, str);
		}

		private FollowEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		static FollowEventType()
		{
			ResourceFollowed_Renamed = new FollowEventType("ResourceFollowed", 0);
			ResourceUnfollowed_Renamed = new FollowEventType("ResourceUnfollowed", 1);
			// Array order must match the ordinals 0 and 1 given above and the __Enum values.
			AllValues = new FollowEventType[] { ResourceFollowed_Renamed, ResourceUnfollowed_Renamed };
		}

		[Serializable]
		public enum __Enum
		{
			ResourceFollowed = 0,
			ResourceUnfollowed = 1
		}

		internal static FollowEventType ResourceFollowed_Renamed;

		internal static FollowEventType ResourceUnfollowed_Renamed;

		private static FollowEventType[] AllValues;
	}

}
