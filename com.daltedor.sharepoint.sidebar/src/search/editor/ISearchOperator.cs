/*
 * A search operator with friendly and internal names that accepts only supported fields.
 */
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor {

	public interface ISearchOperator {
		
		string getFriendlyName();
		
		string getName();
		
		bool isFieldSupported(SearchMetadata sm);

	}
}
