/*
 * Sidebar adapter over the tab host. It returns the people tab, the documents tab, the selected
 * tab, or a tab by id, which getTab optionally creates. It also selects or repaints a tab, enables
 * the toolbar and reports isExplorer.
 */
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.tabs;

namespace com.daltedor.sharepoint.sidebar.adapters
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.adapters.ISidebarAdapter" })]
	public interface ITabHostAdapter : ISidebarAdapter
	{
		IPeopleTab getPeopleTab();

		ISidebarTab getDocumentsTab();

		ISidebarTab getSelectedTab();

		ISidebarTab getTab(string id, bool create);

		void selectTab(ISidebarTab tab, bool force);

		void repaintTab(ISidebarTab tab);

		void setToolbarEnabled(bool enabled);

		bool isExplorer();
	}
}
