/*
 * Declares the selection that is passed around when people are picked, so it can go anywhere a
 * JFace ISelection is expected. An implementer supplies a key, an array of
 * UserSelectionInfoResolver, and a SelectionSource telling where the selection came from.
 * SelectionSource is a Java-style enum built on java.lang.Enum. Its static constructor creates the
 * constants with their names and ordinals and caches them in a private array. values() and valueOf
 * read from that array and from the enum names, while static properties and the nested __Enum
 * expose the constants to C# callers.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.jface.viewers;

#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar.extensions
{
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.eclipse.jface.viewers.ISelection"
	})]
	public interface IPeopleSelectionEvent : ISelection
	{
		// Metodos
		string getSelectionKey();

		UserSelectionInfoResolver[] getUserResolvers();

		// Returns one of the shared SelectionSource instances, so callers can compare the result
		// by reference or by ordinal.
		global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource getSource();

		// Each constant is a single shared instance. The name passed to the base constructor is
		// what Enum.name(), the default toString() and valueOf use, and the ordinal decides the
		// compareTo order.
		[global::System.Serializable]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/IPeopleSelectionEvent$SelectionSource;>;")]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		public sealed class SelectionSource : java.lang.Enum
		{
			// Campos
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource outlookSource;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource notesSource;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource sidebarSource;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource documentsTabSource;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource newWindowSource;

			/// <summary>
			/// Holds the constants in ordinal order. It is private so that callers only ever get
			/// copies through values() and cannot change the shared table.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[] DOLLAR_VALUES;

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 140, 98, 113, 113, 113,
				113, 241, 58
			})]
			static SelectionSource()
			{
				// Runs once, before any static member is first used. The array is filled last,
				// after every field is assigned; building it earlier would capture null entries.
				outlookSource = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource("Outlook", 0);
				notesSource = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource("Notes", 1);
				sidebarSource = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource("Sidebar", 2);
				documentsTabSource = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource("DocumentsTab", 3);
				newWindowSource = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource("NewWindow", 4);
				DOLLAR_VALUES = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[]
				{
					outlookSource,
					notesSource,
					sidebarSource,
					documentsTabSource,
					newWindowSource
				};
			}

			// Metodos
			[global::IKVM.Attributes.LineNumberTable(7)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private SelectionSource(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(1)]
			public static SelectionSource[] values()
			{
				// values() builds a new array on each call, so a caller may sort or overwrite its
				// result without touching the cached table. For example, values()[0] is Outlook
				// and values()[4] is NewWindow.
				global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[] array = global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource.DOLLAR_VALUES;
				int num = 0;
				global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[] array2 = new global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[array.Length];
				global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource[] result;
				// Copies every element from index 0 into the same positions of the new array.
				ByteCodeHelper.arraycopy_fast(array, num, array2, 0, array.Length);
				result = array2;
				return result;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1)]
			public static SelectionSource valueOf(string str)
			{
				// Looks up a constant by its exact, case-sensitive name through
				// java.lang.Enum.valueOf. For example, "Notes" yields notesSource, while a name
				// with no matching constant raises IllegalArgumentException.
				return (SelectionSource)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource>.Value, str);
			}

			/// <summary>
			/// The body is empty because initialization lives in the static constructor. A call
			/// still forces that constructor to run first, since the type declares an explicit
			/// static constructor.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void clinit()
			{
			}

			/// <summary>
			/// The getter returns the very instance stored in the field, so Outlook is the same
			/// object that valueOf("Outlook") returns.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource Outlook
			{
				[HideFromJava]
				get
				{
					return outlookSource;
				}
			}

			/// <summary>
			/// Returns the Notes instance, the constant with ordinal 1.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource Notes
			{
				[HideFromJava]
				get
				{
					return notesSource;
				}
			}

			/// <summary>
			/// Returns the Sidebar instance, the constant with ordinal 2.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource Sidebar
			{
				[HideFromJava]
				get
				{
					return sidebarSource;
				}
			}

			/// <summary>
			/// Returns the DocumentsTab instance, the constant with ordinal 3.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource DocumentsTab
			{
				[HideFromJava]
				get
				{
					return documentsTabSource;
				}
			}

			/// <summary>
			/// Returns the NewWindow instance, the constant with ordinal 4.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource NewWindow
			{
				[HideFromJava]
				get
				{
					return newWindowSource;
				}
			}

			// Further places a selection comes from: the sidebar's table explorer, the people
			// views, a discussion's content, and an unknown place.
			private static readonly SelectionSource explorerSource = new SelectionSource("Explorer", 5);
			/// <summary>
			/// These field initializers run before the static constructor body. They carry ordinals
			/// 5 to 8, which continue after the five constants made there.
			/// </summary>
			private static readonly SelectionSource peopleSource = new SelectionSource("People", 6);
			private static readonly SelectionSource discussionContentSource = new SelectionSource("DiscussionContent", 7);
			private static readonly SelectionSource unknownSource = new SelectionSource("Unknown", 8);

			/// <summary>
			/// Expression-bodied accessors that return the cached instances, so repeated reads give
			/// the same object.
			/// </summary>
			public static SelectionSource Explorer => explorerSource;
			public static SelectionSource People => peopleSource;
			public static SelectionSource DISCUSSION_CONTENT => discussionContentSource;
			public static SelectionSource UNKNOWN => unknownSource;

			/// <summary>
			/// Mirrors the first five constants as a plain .NET enum. Default numbering makes each
			/// value equal its constant's ordinal, so Sidebar is 2 here and sidebarSource has
			/// ordinal 2.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				Outlook,
				Notes,
				Sidebar,
				DocumentsTab,
				NewWindow
			}
		}
	}
}
