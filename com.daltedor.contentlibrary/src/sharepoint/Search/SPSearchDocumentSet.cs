using System;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
	/// <summary>
	/// A wrapper class that makes a DocumentSet instance from some ContentNode appear as one with
	/// additional properties from the search result.
	/// </summary>
	internal class SPSearchDocumentSet : search.SearchDocumentSet
	{
		/// <summary>
		/// Kept for subclasses and the Library property.
		/// </summary>
		protected SPLibrary _library;
		private SearchItem _item;
		private String _query;

		internal virtual SPLibrary Library
		{
			get { return _library; }
		}

		/// <summary>
		/// The search item supplies description, summary and rank; the query is the path that was
		/// searched.
		/// </summary>
		public SPSearchDocumentSet(String query, SearchItem item,
						   SPLibrary library, DocumentSet documentSet)
			: base(documentSet)
		{

			this._item = item;
			this._library = library;
			this._query = query;
		}


		public override String getId()
		{
			// The id comes from the wrapped document set, not from the search item.
			return base.getId();
		}

		/// <summary>
		/// Get description of the search result.
		/// </summary>
		/// <returns>search result description</returns>
		public override String getDescription()
		{
			// These accessors assume the constructor was given a non-null search item.
			return this._item.Description;
		}

		/// <summary>
		/// Get search result summary with highlighted search elements.
		/// </summary>
		/// <returns>search result summary</returns>
		public override String getHitHighlightedSummary()
		{
			return this._item.HitHighlightedSummary;
		}

		/// <summary>
		/// Get search index ranking of this search result.
		/// </summary>
		/// <returns>search result ranking</returns>
		public override double getRank()
		{
			return this._item.Rank;
		}

		/// <summary>
		/// Get path which was searched for. Search result will be on or below this node.
		/// </summary>
		/// <returns>search result source id</returns>
		public override String getQueryUrl()
		{
			return this._query;
		}
	}
}
