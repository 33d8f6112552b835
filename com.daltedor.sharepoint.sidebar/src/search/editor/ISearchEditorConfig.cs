/*
 * Configures a search editor: popup theme, fields, operators, per-field possible values, history,
 * watermark and auto-ellipsis and auto-completion switches.
 */
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.search;

namespace com.daltedor.sharepoint.sidebar.search.editor {

	public interface ISearchEditorConfig {

		IFancyPopupListTheme getTheme();

		ISearchFieldsProvider getSearchFieldsProvider();

		string getDropdownTip();

		ISearchOperator[] getOperators();

		ISearchPossibleValues getPossibleValues(SearchMetadata sm);

		/// <summary>
		/// Returns history entries that relate to the given typed value.
		/// </summary>
		string[] getHistory(string value);

		string getWatermark();

		bool isAutoEliipsisEnabled();
		
		bool isAutoCompletionEnabled();

	}
}
