/*
 * One suggested value for a search field, exposed as plain text.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor {

	public interface IPossibleValue {
		string getText();
	}
}
