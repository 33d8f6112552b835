/*
 * Stores and returns search history entries for each search context.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor {

	public interface ISearchHistory {

		string[] getHistory(SearchContext sc, string startText);
		
		void addHistory(SearchContext sc, string startText);

	}
}
