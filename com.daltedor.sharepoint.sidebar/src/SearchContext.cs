using System;

using IKVM.Attributes;

using Runtime = global::IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Defines the possible seach contexts
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/SearchContext;>;")]
	[System.Serializable]
	public sealed class SearchContext : java.lang.Enum
	{
		/// <summary>
		/// These backing fields stay null until the static constructor has run; the public
		/// properties below read them.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchContext _documents;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchContext _communities;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchContext _people;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static SearchContext[] _values;

		/// <summary>
		/// SearchContext: DOCUMENTS - the context of document library search
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchContext DOCUMENTS {
			[HideFromJava]
			get { return _documents; }
		}

		/// <summary>
		/// SearchContext: COMMUNITIES - the context of community site search
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchContext COMMUNITIES {
			[HideFromJava]
			get { return _communities; }
		}

		/// <summary>
		/// SearchContext: PEOPLE - the context of people directory search
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchContext PEOPLE {
			[HideFromJava]
			get { return _people; }
		}

		/// <summary>
		/// The people context, under the name the people search history is kept by.
		/// </summary>
		public static SearchContext PEOPLE_SEARCH_HISTORY {
			[HideFromJava]
			get { return _people; }
		}

		[LineNumberTable(new byte[] {
			159, 141, 98, 113, 113, 241, 60
		})]
		static SearchContext()
		{
			// Each constant is built exactly once here, so identity comparison with == is enough
			// to tell contexts apart.
			SearchContext._documents = new SearchContext("DOCUMENTS", 0);
			SearchContext._communities = new SearchContext("COMMUNITIES", 1);
			SearchContext._people = new SearchContext("PEOPLE", 2);
			// The order of this array sets the order values() returns and matches the ordinals 0,
			// 1 and 2 given above, which also match the __Enum numbers.
			SearchContext._values = new SearchContext[]{SearchContext._documents, SearchContext._communities, SearchContext._people};
		}

		[LineNumberTable(1)]
		public static SearchContext[] values()
		{
			// A fresh copy is returned on every call so callers cannot reorder or overwrite the
			// shared array behind the constants.
			SearchContext[] copy = new SearchContext[SearchContext._values.Length];
			Runtime.ByteCodeHelper.arraycopy_fast(SearchContext._values, 0, copy, 0, copy.Length);
			return copy;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			1
		})]
		public static SearchContext valueOf(string str)
		{
			// Throws if str is not exactly one of the constant names; the match is case-sensitive,
			// so "documents" fails.
			return (SearchContext)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SearchContext>.Value, str);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private SearchContext(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Defines the possible seach contexts
		/// </summary>
		[HideFromJava]
		[System.Serializable]
		public enum __Enum
		{
			/// <summary>
			/// SearchContext: DOCUMENTS - the context of document library search
			/// </summary>
			DOCUMENTS = 0,
			/// <summary>
			/// SearchContext: COMMUNITIES - the context of community site search
			/// </summary>
			COMMUNITIES = 1,
			/// <summary>
			/// SearchContext: PEOPLE - the context of people directory search
			/// </summary>
			PEOPLE = 2,
		}
	}
}
