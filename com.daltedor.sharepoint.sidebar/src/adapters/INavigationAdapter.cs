/*
 * Sidebar adapter for navigation. It exposes a NavigationHistory and the SidebarModel, moves
 * forward, backward or to a given IHistoryItem, and reports through isNavgiatingHistory whether
 * history navigation is under way.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.adapters
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.adapters.ISidebarAdapter" })]
	public interface INavigationAdapter : ISidebarAdapter
	{
		NavigationHistory getNavigationHistory();

		global::com.daltedor.sharepoint.sidebar.model.SidebarModel getModel();

		bool isNavgiatingHistory();

		void navigateForward();

		void navigateTo(IHistoryItem historyItem);

		void navigateBackward();
	}
}
