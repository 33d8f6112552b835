/*
 * Sidebar adapter that shows a search view and runs a people search for a query string.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.adapters
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.adapters.ISidebarAdapter" })]
	public interface IPeopleSearchServiceAdapter : ISidebarAdapter
	{
		void showSearchView();

		void search(string query);
	}
}
