/*
 * Models graded refresh requests as a Java-style enum hosted on .NET. The static constructor
 * builds one instance per level with ascending ordinals, and the properties and lower-case fields
 * hand out those shared instances, while values() and valueOf() give listing and lookup by name.
 * resetTempView and getChangeRefreshType turn a level into two decisions by combining identity
 * checks with ordinal comparisons, so both depend on each level being a single shared object and
 * on the order of the ordinals.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using global::System;
	using global::java.io;
	using global::java.lang;
	using global::com.daltedor.contentlibrary;
	using global::ikvm.@internal;
	using global::org.eclipse.jface.preference;
	
	/// <summary>
	/// Graded refresh levels; the ordinal order is the grading, because resetTempView and
	/// getChangeRefreshType compare by position.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/RefreshLevel;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class RefreshLevel : java.lang.Enum
	{
		/// <summary>
		/// Lowest level, ordinal 0. Compared with ordinal 5 it comes out negative in resetTempView,
		/// so it returns false, and it matches neither identity test nor the range test in
		/// getChangeRefreshType, so it maps to None.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel configurationChange;
		
		/// <summary>
		/// Ordinal 1. getChangeRefreshType picks it out by identity rather than by range, since it
		/// lies below the range test's lower bound.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel itemsFetchNextPage;
		
		/// <summary>
		/// Ordinal 2. It is neither an exact match nor at or above either threshold, so it resets
		/// no temporary view and maps to None.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel itemsRefresh;
		
		/// <summary>
		/// Ordinal 3. resetTempView names it explicitly, since its position below
		/// ItemsFetchAllRefresh would otherwise give false.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel itemsAndTempViewRefresh;
		
		/// <summary>
		/// Ordinal 4, the lower bound of the range test in getChangeRefreshType.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel itemsFullRefresh;
		
		/// <summary>
		/// Ordinal 5, the lower bound of the range test in resetTempView, and also matched by
		/// identity in getChangeRefreshType.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel itemsFetchAllRefresh;
		
		/// <summary>
		/// Ordinal 6, the highest in values(). It passes both range tests, so it resets the
		/// temporary view and maps to Refresh.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.RefreshLevel schemaRefresh;
		
		/// <summary>
		/// Private so that only the static constructor fills it; values() hands out copies of it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::com.daltedor.sharepoint.sidebar.RefreshLevel[] allValues;
		
		/// <summary>
		/// Name and ordinal go to java.lang.Enum, which keeps them for name(), ordinal() and
		/// compareTo. Being private, the constructor lets new levels be made only inside this
		/// class.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(5)]
		private RefreshLevel(string str, int i) : base(str, i)
		{
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs once before the type is first used, so every level exists before any method
		/// compares against it.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 141, 162, 108, 102, 113, 113, 113,
			113, 113, 241, 55
		})]
		static RefreshLevel()
		{
			// Ordinals here must match the declaration order of __Enum and stay ascending, since
			// compareTo uses them; inserting or reordering a level shifts every threshold test
			// below.
			configurationChange = new RefreshLevel("ConfigurationChange", 0);
			itemsFetchNextPage = new RefreshLevel("ItemsFetchNextPage", 1);
			itemsRefresh = new RefreshLevel("ItemsRefresh", 2);
			itemsAndTempViewRefresh = new RefreshLevel("ItemsAndTempViewRefresh", 3);
			itemsFullRefresh = new RefreshLevel("ItemsFullRefresh", 4);
			itemsFetchAllRefresh = new RefreshLevel("ItemsFetchAllRefresh", 5);
			schemaRefresh = new RefreshLevel("SchemaRefresh", 6);
			// Backs values(); its order must stay equal to the ordinals.
			allValues = new RefreshLevel[] { configurationChange, itemsFetchNextPage, itemsRefresh, itemsAndTempViewRefresh, itemsFullRefresh, itemsFetchAllRefresh, schemaRefresh };
		}
		
		/// <summary>
		/// Worked example: ItemsFullRefresh has ordinal 4, and compareTo against ordinal 5 gives a
		/// negative result, so it returns false. SchemaRefresh at 6 gives a positive result, so it
		/// returns true.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(18)]
		public bool resetTempView()
		{
			// True for ItemsAndTempViewRefresh and for every level from ItemsFetchAllRefresh
			// upward (ItemsFetchAllRefresh, SchemaRefresh); ItemsFullRefresh and the levels below
			// it, other than ItemsAndTempViewRefresh, leave the temporary view alone.
			if ((object)this != (object)itemsAndTempViewRefresh && base.compareTo(itemsFetchAllRefresh) < 0)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Maps a level to a ChangeRefreshType by testing in a fixed order: identity with
		/// ItemsFetchAllRefresh, then identity with ItemsFetchNextPage, then an ordinal range, with
		/// None as the fallback.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 137, 162, 105, 103, 105, 103
		})]
		public ChangeRefreshType getChangeRefreshType()
		{

			// The two exact matches are tested before the range test, because ItemsFetchAllRefresh
			// also lies at or above ItemsFullRefresh and would otherwise map to Refresh.
			if ((object)this == (object)itemsFetchAllRefresh)
			{
				return ChangeRefreshType.MaxItemsFetch;
			}
			if ((object)this == (object)itemsFetchNextPage)
			{
				return ChangeRefreshType.NextPage;
			}
			// Reaches only ItemsFullRefresh and SchemaRefresh here; ConfigurationChange,
			// ItemsRefresh and ItemsAndTempViewRefresh fall through to None.
			if (base.compareTo(itemsFullRefresh) >= 0)
			{
				// Worked example: SchemaRefresh at ordinal 6 against 4 gives a positive result and
				// lands here, while ItemsAndTempViewRefresh at 3 gives a negative result and drops
				// to None.
				return ChangeRefreshType.Refresh;
			}
			return ChangeRefreshType.None;
		}

		/// <summary>
		/// Returns the instances held in allValues, so the array's order follows their ordinals
		/// from 0 to 6.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static RefreshLevel[] values()
		{
			// Returns a fresh copy each call so callers cannot reorder or overwrite the shared
			// array.
			RefreshLevel[] copy = new RefreshLevel[allValues.Length];
			// Copies references, not instances, so the returned elements are still the shared
			// objects that the identity checks in this class rely on.
			global::System.Array.Copy(allValues, copy, allValues.Length);
			return copy;
		}
	
		/// <summary>
		/// Lookup goes through the Java class object, so the result is the same instance the static
		/// fields hold and can be compared with ==.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static RefreshLevel valueOf(string str)
		{
			// Matches the exact constant name, such as "ItemsRefresh", not the lower-case field
			// name; an unknown name throws.
			return (RefreshLevel)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RefreshLevel>.Value, str);
		}

		/// <summary>
		/// Each getter returns the stored field, so repeated reads give the same object, and
		/// reference comparisons against these properties hold.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ConfigurationChange
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return configurationChange;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ItemsFetchNextPage
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return itemsFetchNextPage;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ItemsRefresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return itemsRefresh;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ItemsAndTempViewRefresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return itemsAndTempViewRefresh;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ItemsFullRefresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return itemsFullRefresh;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel ItemsFetchAllRefresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return itemsFetchAllRefresh;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.RefreshLevel SchemaRefresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return schemaRefresh;
			}
		}

		/// <summary>
		/// Mirrors the Java constants for .NET callers; its member order must match the ordinals
		/// above.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Value 0, matching the ordinal given to configurationChange.
			/// </summary>
			ConfigurationChange,
			ItemsFetchNextPage,
			ItemsRefresh,
			/// <summary>
			/// Value 3, matching itemsAndTempViewRefresh, the one level that resetTempView tests by
			/// identity.
			/// </summary>
			ItemsAndTempViewRefresh,
			ItemsFullRefresh,
			ItemsFetchAllRefresh,
			/// <summary>
			/// Value 6, matching the ordinal given to schemaRefresh.
			/// </summary>
			SchemaRefresh
		}
	
		/// <summary>
		/// Level that asks a refresh to keep the selection while returning to the default query.
		/// </summary>
		public static readonly global::com.daltedor.sharepoint.sidebar.RefreshLevel KEEP_SELECTION_WITH_DEFAULT_QUERY = new RefreshLevel("KeepSelectionWithDefaultQuery", 7);
	}
}
