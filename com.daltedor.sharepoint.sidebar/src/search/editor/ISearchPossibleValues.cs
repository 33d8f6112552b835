/*
 * Holds the list of possible values offered for a search field.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor {

	public interface ISearchPossibleValues {
		IPossibleValue[] getValues();
	}
}
