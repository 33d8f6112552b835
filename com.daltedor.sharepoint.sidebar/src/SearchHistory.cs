/*
 * Keeps a most-recent-first list of query strings, each tagged with a search context, and returns
 * the newest ones. Both add overloads wrap their input in a SearchItem and pass it to
 * addSearchItem, which drops an equal entry, inserts at the front and trims the list to 100
 * entries. Reads look only at the first _size entries (default 10), so setSize changes how many
 * entries are shown, not how many are stored.
 */
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;

using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// This class saves the history of the user's query expressions and the context that each was entered.
	/// Example: context=DOCUMENTS, query='xxx AND yyy'
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Super)]
	[SourceFile("SearchHistory.java")]
	public class SearchHistory : java.lang.Object
	{
		/// <summary>
		/// Number of newest entries the getters look at; storage is not limited by it.
		/// </summary>
		private int _size;

		[Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/sidebar/SearchHistory$SearchItem;>;")]
		internal java.util.ArrayList _queryContext;

		private const int DEFAULT_SIZE = 10;

		public const int CAPACITY = 100;

		[LineNumberTable(new byte[] {
			159, 135, 98, 125, 101, 58, 138
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string[] getHistory()
		{
			// Length is the smaller of stored count and _size, e.g. 3 stored with _size 10 gives 3
			// strings, index 0 being the newest.
			string[] array = new string[java.lang.Math.min(this._queryContext.size(), this._size)];
			for (int num = 0; num < array.Length; num++)
			{
				array[num] = ((SearchHistory.SearchItem)this._queryContext.get(num))._queryString;
			}
			return array;
		}

		[LineNumberTable(new byte[] {
			14,
			2
		})]
		public virtual int getSize()
		{
			return this._size;
		}

		[LineNumberTable(new byte[] {
			159,
			135,
			98,
			233,
			74,
			119
		})]
		public SearchHistory()
		{
			this._size = DEFAULT_SIZE;
			this._queryContext = new java.util.ArrayList();
		}

		private SearchHistory(SearchHistory other) : this()
		{
			// Takes the other history's entries, while _size keeps the default set by this().
			this._queryContext = (java.util.ArrayList)other._queryContext.clone();
		}

		[LineNumberTable(new byte[] {
			159, 138, 66, 40, 137, 104, 104
		})]
		private void addSearchItem(SearchHistory.SearchItem item)
		{
			// Null or empty queries are dropped; removing an equal item before inserting at index
			// 0 moves a repeated query to the front instead of duplicating it.
			if (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(item._queryString))
			{
				this._queryContext.remove(item);
				this._queryContext.add(0, item);
				// The oldest entry, at the end, is dropped once a 101st arrives.
				if (this._queryContext.size() > 100)
				{
					this._queryContext.remove(this._queryContext.size() - 1);
				}
			}
		}

		[LineNumberTable(new byte[] {
			159, 133, 162, 137, 98
		})]
		public virtual void @add(ContentNode node)
		{
			// Only query nodes are recorded, always under DOCUMENTS, with the query text trimmed.
			if (node is ContentQueryNode)
			{
				SearchHistory.SearchItem item = new SearchHistory.SearchItem(this, (ContentQueryNode)node);
				this.addSearchItem(item);
			}
		}

		[LineNumberTable(new byte[] {
			159,
			131,
			98,
			137,
			110,
			138
		})]
		public virtual void @add(SearchContext context, string queryString)
		{
			this.addSearchItem(new SearchHistory.SearchItem(this, context, queryString));
		}

		[LineNumberTable(new byte[] {
			159, 131, 99, 137, 99, 121, 102, 107,
			166, 128, 105, 103, 248, 79, 104
		})]
		public virtual string[] getHistory(SearchContext context)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			// Filters only within the first _size entries, so with _size 10 and two PEOPLE queries
			// among them the result has two strings even if older PEOPLE queries are stored.
			for (int num = 0; num < java.lang.Math.min(this._queryContext.size(), this._size); num++)
			{
				if (((SearchHistory.SearchItem)this._queryContext.get(num))._context == context)
				{
					arrayList.add(((SearchHistory.SearchItem)this._queryContext.get(num))._queryString);
				}
			}
			return (string[])arrayList.toArray(new string[0]);
		}

		[LineNumberTable(10)]
		public virtual void setSize(int size)
		{
			// Takes effect on the next read; stored entries are not trimmed.
			this._size = size;
		}

		[InnerClass(null, Modifiers.Private)]
		internal class SearchItem : java.lang.Object
		{
			[Modifiers(Modifiers.Public | Modifiers.Final)]
			public readonly SearchContext _context;

			[Modifiers(Modifiers.Public | Modifiers.Final)]
			public readonly string _queryString;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal readonly SearchHistory _history;

			public SearchItem(SearchHistory sh, SearchContext context, string queryString)
			{
				this._history = sh;
				this._context = context;
				this._queryString = queryString;
			}

			public SearchItem(SearchHistory sh, ContentQueryNode node)
				: this(sh, SearchContext.DOCUMENTS, node.getQueryContext() != null ? java.lang.String.instancehelper_trim(node.getQueryContext()) : null)
			{
			}

			public override bool equals(object other)
			{
				if (!(other is SearchHistory.SearchItem))
				{
					return false;
				}
				SearchHistory.SearchItem item = (SearchHistory.SearchItem)other;
				// Equality and hash use only context and query string, which lets ArrayList.remove
				// in addSearchItem find an earlier copy of the same query.
				return this._context == item._context && java.lang.String.instancehelper_equals(this._queryString, item._queryString);
			}

			public override int hashCode()
			{
				return this._context.hashCode() + java.lang.String.instancehelper_hashCode(this._queryString);
			}
		}
	}
}
