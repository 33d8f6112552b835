/*
 * Parse error thrown by QueryBuilderParseEvents when the search text cannot be parsed.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.search{
	[Serializable]
	public class SearchSyntaxException:SearchTextParser.SearchParseException {
		public SearchSyntaxException(String message, Exception cause):base(message, cause){}
	}
}
