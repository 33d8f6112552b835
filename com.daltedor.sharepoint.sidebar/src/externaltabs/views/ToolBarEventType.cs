/*
 * Defines the fixed set of toolbar event kinds as a Java-style enum class with three shared
 * instances. Each instance has a name and an ordinal, and all are created once, when the type is
 * first used. Callers reach them through the static properties, list them through values, or look
 * one up by name through valueOf. The nested __Enum repeats the same names in the same order for
 * plain .NET use. The only constructor is private, so no other instances can exist.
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
	/// Toolbar event types
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/externaltabs/views/ToolBarEventType;>;")]
	public sealed class ToolBarEventType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType _hasUpdatesChanged;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType _viewActivated;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType _viewDeactivated;
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[] _values;
		
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ToolBarEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 141, 98, 113, 113, 241, 60
		})]
		static ToolBarEventType()
		{
			// Ordinals follow declaration order, 0 to 2, and must match the positions in _values
			// and __Enum; for example, ViewActivated is ordinal 1 and also values()[1].
			_hasUpdatesChanged = new com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType("HasUpdatesChanged", 0);
			_viewActivated = new com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType("ViewActivated", 1);
			_viewDeactivated = new com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType("ViewDeactivated", 2);
			_values = new com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[]
			{
				_hasUpdatesChanged, 
				_viewActivated, 
				_viewDeactivated
			};
		}
		
		[LineNumberTable(1)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[] values()
		{
			// Returns a fresh copy on every call, so a caller that writes into the returned array
			// cannot change the shared _values or what later callers see.
			com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[] source = _values;
			int length = source.Length;
			com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[] copy = new com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType[length];
			ByteCodeHelper.arraycopy_fast(source, 0, copy, 0, length);
			return copy;
		}
		
		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType valueOf(string str)
		{
			// Lookup is by the exact, case-sensitive name given to the constructor, such as
			// "ViewActivated"; java.lang.Enum.valueOf throws for a name that matches no constant.
			return (com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType)java.lang.Enum.valueOf(ClassLiteral<com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType>.Value, str);
		}
		
		/// <summary>
		/// Each call returns the same shared instance, so event types can be compared by reference.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType HasUpdatesChanged
		{
			[HideFromJava]
			get
			{
				return _hasUpdatesChanged;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType ViewActivated
		{
			[HideFromJava]
			get
			{
				return _viewActivated;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType ViewDeactivated
		{
			[HideFromJava]
			get
			{
				return _viewDeactivated;
			}
		}
		
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// The names and their order mirror the three instances, so (int)__Enum.ViewDeactivated
			/// is 2, the same as that constant's ordinal.
			/// </summary>
			HasUpdatesChanged,
			ViewActivated,
			ViewDeactivated
		}
	}
}
