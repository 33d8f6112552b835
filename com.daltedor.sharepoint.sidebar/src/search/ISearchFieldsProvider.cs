/*
 * Supplies the searchable metadata fields along with their display names and key names.
 */
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search {

	public interface ISearchFieldsProvider {
		
		SearchMetadata[] getFields();

		string getDisplayName(SearchMetadata sm);

		string getDisplayKeyName(SearchMetadata sm);

	}
}
