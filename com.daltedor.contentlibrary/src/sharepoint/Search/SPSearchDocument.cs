/*
 * Wraps a document found by a search together with the query URL, the search hit and its library.
 * Description, summary and rank are read from the hit, and the id is left to the base class.
 */
namespace com.daltedor.contentlibrary.sharepoint.Search
{
	using com.daltedor.contentlibrary.search;
	internal class SPSearchDocument : SearchDocument
	{
		private SPLibrary _library;
		private string _queryUrl;
		private SearchItem _item;
		internal SPLibrary Library
		{
			get
			{
				return this._library;
			}
		}
		internal SearchItem Item
		{
			get
			{
				return this._item;
			}
		}
		/// <summary>
		/// realDocument goes to the base class, and the other three arguments are stored as given
		/// without null checks.
		/// </summary>
		internal SPSearchDocument(string queryUrl, SearchItem item, SPLibrary library, global::com.daltedor.contentlibrary.Document realDocument)
			: base(realDocument)
		{
			this._queryUrl = queryUrl;
			this._item = item;
			this._library = library;
		}
		public override string getId()
		{
			return base.getId();
		}
		public override string getDescription()
		{
			return this.Item.Description;
		}
		public override string getHitHighlightedSummary()
		{
			return this.Item.HitHighlightedSummary;
		}
		/// <summary>
		/// Casts the hit's rank to double to match the return type.
		/// </summary>
		public override double getRank()
		{
			return (double)this.Item.Rank;
		}
		public override string getQueryUrl()
		{
			return this._queryUrl;
		}
	}
}
