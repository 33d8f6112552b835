/*
 * Java-style enum of the kinds of activity fetch results and feed changes. It is backed by seven
 * internal static instances created in the static constructor. The public properties expose them
 * under several names: the mixed-case names match the constant names, and the upper-case and other
 * names are aliases. All the aliases return the same instances as the constants, so comparing by
 * reference works across names. values() hands out a fresh copy of the ordered array.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.events
{
	/// <summary>
	/// Java-style enum. Each constant's ordinal is its position in the static initializer: Failed
	/// 0, IncrementalSync 1, FullSync 2, SourceRemoved 3, SourceAdded 4, ActionsChanged 5,
	/// TodoList 6. The upper-case names at the end are the names the views and managers use.
	/// </summary>
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/events/ActivityEventType;>;")]
	public sealed class ActivityEventType : java.lang.Enum
	{
		/// <summary>
		/// Stored in internal fields and read through the public properties below.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType failed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType incrementalSync;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType fullSync;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType sourceRemoved;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType sourceAdded;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType actionsChanged;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ActivityEventType todoList;

		/// <summary>
		/// Lists every constant in ordinal order; values() copies from it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ActivityEventType[] allValues;

		[LineNumberTable(new byte[]
		{
			159,
			141,
			98,
			31,
			50
		})]
		static ActivityEventType()
		{
			// The creation order here sets each ordinal, and the names are what valueOf matches
			// against.
			ActivityEventType.failed = new ActivityEventType("Failed", 0);
			ActivityEventType.incrementalSync = new ActivityEventType("IncrementalSync", 1);
			ActivityEventType.fullSync = new ActivityEventType("FullSync", 2);
			ActivityEventType.sourceRemoved = new ActivityEventType("SourceRemoved", 3);
			ActivityEventType.sourceAdded = new ActivityEventType("SourceAdded", 4);
			ActivityEventType.actionsChanged = new ActivityEventType("ActionsChanged", 5);
			ActivityEventType.todoList = new ActivityEventType("TodoList", 6);
			ActivityEventType.allValues = new ActivityEventType[]
			{
				ActivityEventType.failed,
				ActivityEventType.incrementalSync,
				ActivityEventType.fullSync,
				ActivityEventType.sourceRemoved,
				ActivityEventType.sourceAdded,
				ActivityEventType.actionsChanged,
				ActivityEventType.todoList
			};
		}

		[LineNumberTable(1)]
		public static ActivityEventType[] values()
		{
			// Copies into a new array each call, so a caller that changes the result cannot alter
			// allValues.
			ActivityEventType[] array = ActivityEventType.allValues;
			ActivityEventType[] array2 = array;
			int srcPos = 0;
			int length;
			object map;
			ActivityEventType[] obj = (ActivityEventType[])(map = new ActivityEventType[length = array2.Length]);
			ByteCodeHelper.arraycopy_fast(array, srcPos, obj, 0, length);
			return (ActivityEventType[])map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private ActivityEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static ActivityEventType valueOf(string str)
		{
			// Matches only the constant names given in the static constructor, such as "FullSync";
			// Java's Enum.valueOf throws IllegalArgumentException for an alias like "RELOAD".
			return (ActivityEventType)java.lang.Enum.valueOf(ClassLiteral<ActivityEventType>.Value, str);
		}

		/// <summary>
		/// Returns the same instance as ERROR, FAILED and onEndQueryWithErrors.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ActivityEventType Failed
		{
			[HideFromJava]
			get
			{
				return com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType.failed;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ActivityEventType IncrementalSync
		{
			[HideFromJava]
			get
			{
				return com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType.incrementalSync;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ActivityEventType FullSync
		{
			[HideFromJava]
			get
			{
				return com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType.fullSync;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ActivityEventType SourceRemoved
		{
			[HideFromJava]
			get
			{
				return com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType.sourceRemoved;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ActivityEventType SourceAdded
		{
			[HideFromJava]
			get
			{
				return com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType.sourceAdded;
			}
		}

		/// <summary>The activity types a source offers changed; the filter actions are rebuilt.</summary>
		public static ActivityEventType ACTIONS_CHANGED
		{
			[HideFromJava]
			get { return actionsChanged; }
		}

		/// <summary>A to-do list result; it updates the shown items without new activities.</summary>
		public static ActivityEventType TODO_LIST
		{
			[HideFromJava]
			get { return todoList; }
		}

		/// <summary>A fetch where every source failed, or errors came back with no items.</summary>
		public static ActivityEventType ERROR => failed;

		/// <summary>
		/// Alias of the failed constant; its name() is still "Failed".
		/// </summary>
		public static ActivityEventType FAILED => failed;

		/// <summary>
		/// Another alias for the failed constant.
		/// </summary>
		public static ActivityEventType onEndQueryWithErrors => failed;

		internal static ActivityEventType ahi => failed;

		/// <summary>An incremental fetch: its items are merged into those already shown.</summary>
		public static ActivityEventType UPDATE => incrementalSync;

		/// <summary>
		/// Alias of incrementalSync, identical by reference to UPDATE.
		/// </summary>
		public static ActivityEventType UPDATE_QUERY_ENDED => incrementalSync;

		internal static ActivityEventType ahj => incrementalSync;

		/// <summary>A full fetch: its items replace those shown.</summary>
		public static ActivityEventType RELOAD => fullSync;

		/// <summary>
		/// Alias of fullSync, identical by reference to RELOAD.
		/// </summary>
		public static ActivityEventType FULL_QUERY_ENDED => fullSync;
	}
}

