/*
 * Defines the fixed set of view event kinds as a Java-style enum class with seven shared
 * instances. Five of them are created in the static constructor. The other two,
 * ShouldShowStatusView and NotificationSelected, come from static readonly field initializers. All
 * seven are gathered into _values in ordinal order, 0 to 6. Callers reach them through static
 * properties, list them through values, or find one by name through valueOf, and the nested __Enum
 * lists the same seven names in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// View event type
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/externaltabs/views/ViewEventType;>;")]
	public sealed class ViewEventType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _displayBizcard;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _queryStarted;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _queryEnded;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _searchCleared;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _hasUpdatesChanged;
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[] _values;
		
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ViewEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 141, 98, 113, 113, 113, 113, 
			241, 58
		})]
		static ViewEventType()
		{
			// Ordinals 0 to 4 are passed explicitly and must stay in step with the positions in
			// _values and __Enum; ordinals 5 and 6 belong to the two instances declared after this
			// constructor.
			_displayBizcard = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("DisplayBizcard", 0);
			_queryStarted = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("QueryStarted", 1);
			_queryEnded = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("QueryEnded", 2);
			_searchCleared = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("SearchCleared", 3);
			_hasUpdatesChanged = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("HasUpdatesChanged", 4);
			// C# runs static field initializers before the static constructor body, so
			// _shouldShowStatusView and _notificationSelected already exist here even though they
			// are declared further down, and the array holds seven non-null entries.
			_values = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[]
			{
				_displayBizcard, 
				_queryStarted, 
				_queryEnded, 
				_searchCleared, 
				_hasUpdatesChanged,
				_shouldShowStatusView,
				_notificationSelected
			};
		}

		// Two more events of the views: a view asks for its status panel, and a notification was
		// chosen in a feed.
		private static readonly com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _shouldShowStatusView = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("ShouldShowStatusView", 5);

		/// <summary>
		/// Ordinal 6 is the last position in _values; another kind would take ordinal 7 and must be
		/// appended at the end of both _values and __Enum to keep ordinal and index aligned.
		/// </summary>
		private static readonly com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType _notificationSelected = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType("NotificationSelected", 6);

		/// <summary>
		/// Like the other five properties, these return the one shared instance on every call, so
		/// callers can compare event types by reference.
		/// </summary>
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType ShouldShowStatusView => _shouldShowStatusView;

		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType NotificationSelected => _notificationSelected;

		[LineNumberTable(1)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[] values()
		{
			// Returns a fresh copy on every call, so writing into the result cannot alter the
			// shared _values array.
			com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[] source = _values;
			int length = source.Length;
			com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[] copy = new com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType[length];
			ByteCodeHelper.arraycopy_fast(source, 0, copy, 0, length);
			return copy;
		}
		
		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType valueOf(string str)
		{
			// Matches the exact, case-sensitive constant name, such as "QueryEnded";
			// java.lang.Enum.valueOf throws when no constant has that name.
			return (com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType)java.lang.Enum.valueOf(ClassLiteral<com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType>.Value, str);
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType DisplayBizcard
		{
			[HideFromJava]
			get
			{
				return _displayBizcard;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType QueryStarted
		{
			[HideFromJava]
			get
			{
				return _queryStarted;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType QueryEnded
		{
			[HideFromJava]
			get
			{
				return _queryEnded;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType SearchCleared
		{
			[HideFromJava]
			get
			{
				return _searchCleared;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType HasUpdatesChanged
		{
			[HideFromJava]
			get
			{
				return _hasUpdatesChanged;
			}
		}
		
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			DisplayBizcard,
			QueryStarted,
			QueryEnded,
			SearchCleared,
			HasUpdatesChanged,
			/// <summary>
			/// These two take the integer values 5 and 6, matching the ordinals given to their
			/// instances.
			/// </summary>
			ShouldShowStatusView,
			NotificationSelected
		}
	}
}
