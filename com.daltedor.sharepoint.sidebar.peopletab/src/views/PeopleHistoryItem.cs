using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;

namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	/// <summary>
	/// History entry of a people view. Entries made while the people tab showed its updates keep
	/// that mode, so going back to them shows the tab in the same mode.
	/// </summary>
	public class PeopleHistoryItem : ViewHistoryItem
	{
		private readonly bool _isUpdatesTab;

		public PeopleHistoryItem(IView view, string name) : base(view, (IFullScreenSource)null, name, name)
		{
		}

		public PeopleHistoryItem(IView view, FeedChoice choice) : base(view, view.getName(), (IFullScreenSource)null, choice)
		{
		}

		public PeopleHistoryItem(IView view, string title, string crumbTitle, bool isUpdatesTab, IFullScreenSource fsSource) : base(view, fsSource, title, crumbTitle)
		{
			_isUpdatesTab = isUpdatesTab;
		}

		protected internal override ViewsTab getViewsTab(SideBarViewPart sbvp)
		{
			IPeopleTab peopleTab = sbvp.getPeopleTab();
			if (peopleTab != null && peopleTab.isUpdateMode() != _isUpdatesTab)
			{
				peopleTab.setUpdatesMode(_isUpdatesTab, false);
			}
			return (ViewsTab)peopleTab;
		}

		public override bool isSocialServerRelated()
		{
			return true;
		}
	}
}
