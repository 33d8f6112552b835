/*
 * Defines seven fixed filter kinds as singleton subclasses of java.lang.Enum, each with a name and
 * an ordinal. The static constructor creates them in order, None at 0 through Groups at 6, and
 * collects them in valuesArray. The public properties return those singletons, and the isX methods
 * compare this to them by reference. values hands out a copy of valuesArray. valueOf resolves a
 * name through java.lang.Enum.valueOf.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.actions
{
	
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/FilterType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class FilterType : java.lang.Enum
	{
		/// <summary>
		/// The members are listed in the same order as the static constructor's ordinals, so each
		/// numeric value equals the matching instance's ordinal; for example, Mail is 4 in both.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			None,

			SharePointPeople,

			SharePoint,

			Documents,

			Mail,

			UnifiedCommunication,

			Groups
		}

		/// <summary>
		/// The constructor is private, so the static constructor is the only place instances are
		/// made; the name and ordinal go to the java.lang.Enum base.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private FilterType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Each property returns the singleton stored in the matching internal field, so repeated
		/// reads give the same reference.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType None
		{
			[HideFromJava]
			get
			{
				return FilterType.none;
			}
		}

		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType SharePointPeople
		{
			[HideFromJava]
			get
			{
				return FilterType.sharePointPeople;
			}
		}

		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType SharePoint
		{
			[HideFromJava]
			get
			{
				return FilterType.sharePoint;
			}
		}

		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType Documents
		{
			[HideFromJava]
			get
			{
				return FilterType.documents;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType Mail
		{
			[HideFromJava]
			get
			{
				return FilterType.mail;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType UnifiedCommunication
		{
			[HideFromJava]
			get
			{
				return FilterType.unifiedCommunication;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType Groups
		{
			[HideFromJava]
			get
			{
				return FilterType.groups;
			}
		}

		/// <summary>
		/// The singletons must be assigned before valuesArray is built, because the array
		/// initializer reads those fields and would otherwise hold nulls.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 141, 98, 31, 82
		})]
		static FilterType()
		{
			FilterType.none = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("None", 0);
			FilterType.sharePointPeople = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("SharePointPeople", 1);
			FilterType.sharePoint = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("SharePoint", 2);
			FilterType.documents = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("Documents", 3);
			FilterType.mail = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("Mail", 4);
			FilterType.unifiedCommunication = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("UnifiedCommunication", 5);
			FilterType.groups = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType("Groups", 6);
			// This order fixes the order that values() returns: None first, Groups last.
			FilterType.valuesArray = new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType[]
			{
				FilterType.none,
				FilterType.sharePointPeople,
				FilterType.sharePoint,
				FilterType.documents,
				FilterType.mail,
				FilterType.unifiedCommunication,
				FilterType.groups
			};
		}

		/// <summary>
		/// Reference equality is enough because each constant has exactly one instance;
		/// SharePointPeople.isSharePointPeople() is true and every other constant gives false.
		/// </summary>
		[LineNumberTable(9)]
		public bool isSharePointPeople()
		{
			return this == FilterType.sharePointPeople;
		}

		[LineNumberTable(14)]
		public bool isSharePoint()
		{
			return this == FilterType.sharePoint;
		}

		[LineNumberTable(19)]
		public bool isDocuments()
		{
			return this == FilterType.documents;
		}

		[LineNumberTable(24)]
		public bool isMail()
		{
			return this == FilterType.mail;
		}

		[LineNumberTable(29)]
		public bool isUnifiedCommunication()
		{
			return this == FilterType.unifiedCommunication;
		}

		[LineNumberTable(34)]
		public bool isGroups()
		{
			return this == FilterType.groups;
		}

		/// <summary>
		/// The array is copied, so a caller who changes the returned array does not affect
		/// valuesArray. For example, setting result[0] = null still leaves None first on the next
		/// call.
		/// </summary>
		[LineNumberTable(1)]
		public static FilterType[] values()
		{
			FilterType[] array = FilterType.valuesArray;
			FilterType[] array2 = array;
			int num = 0;
			FilterType[] array3 = new FilterType[array2.Length];
			FilterType[] array4 = array3;
			int num2 = array2.Length;
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(array, num, array3, 0, num2);
			return array4;
		}

		[LineNumberTable(1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static FilterType valueOf(string str)
		{
			// The name must match exactly and is case-sensitive: "Mail" gives Mail, while "mail"
			// or an unknown name throws IllegalArgumentException, and null throws
			// NullPointerException.
			return (FilterType)java.lang.Enum.valueOf(ClassLiteral<FilterType>.Value, str);
		}

		/// <summary>
		/// Each backing field is set once in the static constructor and read through its property
		/// or by the isX checks.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType none;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType sharePointPeople;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType sharePoint;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType documents;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType mail;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType unifiedCommunication;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType groups;

		/// <summary>
		/// Kept private and only copied out through values(), so the set of constants cannot be
		/// changed from outside.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FilterType[] valuesArray;
	}
}
