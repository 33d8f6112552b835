/*
 * Defines the three kinds of filter event, FiltersChanged, BizcardClosed and FilterChecked, as
 * singleton subclasses of java.lang.Enum with ordinals 0 to 2. The static constructor creates them
 * and gathers them into valuesArray. The public properties return the stored singletons, values
 * returns a copy of the array, and valueOf looks a constant up by name. ActionsManager fires
 * FiltersChanged through FiltersEvent.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.actions
{
	
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/FiltersEventType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class FiltersEventType : java.lang.Enum
	{
		/// <summary>
		/// The member order matches the ordinals given in the static constructor, so FilterChecked
		/// is 2 in both.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			FiltersChanged,

			BizcardClosed,

			FilterChecked
		}

		/// <summary>
		/// The constructor is private, so no instances exist beyond the three built in the static
		/// constructor; that is what makes comparing by reference reliable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private FiltersEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Always returns the same filtersChanged instance, which is the value
		/// ActionsManager.update puts into each FiltersEvent.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType FiltersChanged
		{
			[HideFromJava]
			get
			{
				return FiltersEventType.filtersChanged;
			}
		}

		/// <summary>
		/// The three singletons are created before the array that lists them, because the array
		/// initializer reads those fields.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 141, 98, 113, 113,
			241, 60
		})]
		
		static FiltersEventType()
		{
			global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.filtersChanged = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType("FiltersChanged", 0);
			global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.bizcardClosed = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType("BizcardClosed", 1);
			global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.filterChecked = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType("FilterChecked", 2);
			// This order decides what values() returns: FiltersChanged, then BizcardClosed, then
			// FilterChecked.
			global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.valuesArray = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType[]
			{
				global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.filtersChanged,
				global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.bizcardClosed,
				global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.filterChecked
			};
		}

		/// <summary>
		/// A fresh three-element copy is returned each time, so writes to the result never change
		/// valuesArray.
		/// </summary>
		[LineNumberTable(1)]
		public static FiltersEventType[] values()
		{
			FiltersEventType[] array = FiltersEventType.valuesArray;
			FiltersEventType[] array2 = array;
			int num = 0;
			FiltersEventType[] array3 = new FiltersEventType[array2.Length];
			FiltersEventType[] array4 = array3;
			int num2 = array2.Length;
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(array, num, array3, 0, num2);
			return array4;
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive: "BizcardClosed" works, while "bizcardclosed"
		/// throws IllegalArgumentException and a null name throws NullPointerException.
		/// </summary>
		[LineNumberTable(1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static FiltersEventType valueOf(string str)
		{
			return (FiltersEventType)java.lang.Enum.valueOf(ClassLiteral<FiltersEventType>.Value, str);
		}
		
		/// <summary>
		/// Like FiltersChanged, this property only exposes the singleton stored in its internal
		/// field.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType BizcardClosed
		{
			[HideFromJava]
			get
			{
				return FiltersEventType.bizcardClosed;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType FilterChecked
		{
			[HideFromJava]
			get
			{
				return FiltersEventType.filterChecked;
			}
		}

		/// <summary>
		/// Each field is assigned once in the static constructor and read through the matching
		/// public property.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType filtersChanged;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType bizcardClosed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType filterChecked;

		/// <summary>
		/// Private and only exposed as a copy through values().
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType[] valuesArray;
	}
}
