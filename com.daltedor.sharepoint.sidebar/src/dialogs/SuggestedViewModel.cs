/*
 * Supplies people or community suggestions for a query and directory, plus a minimum suggestion
 * length, directory option text, no-result message and term extraction.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface SuggestedViewModel
	{
		global::com.daltedor.social.ISharingAssignment[] searchPeopleOrCommunity(string query, string directory, bool searchDirectory);

		string getSearchDirectoryOptionText();

		int getMinSuggestionLength();

		string getNoResultFoundMessage();

		string getTerm(string text);
	}
}
