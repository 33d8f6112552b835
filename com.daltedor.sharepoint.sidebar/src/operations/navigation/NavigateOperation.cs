using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	/// <summary>
	/// Moves the sidebar to an item; a search results item is opened as a search.
	/// </summary>
	public class NavigateOperation : BaseNavigateOperation
	{
		private ViewItem _item;

		public NavigateOperation(SideBarViewPart sidebar, ViewItem item)
			: base(getDefaultName(item == null ? null : item.getConfiguration()), sidebar)
		{
			_item = item;
		}

		/// <summary>
		/// For subclasses that set the item later, before run.
		/// </summary>
		protected internal NavigateOperation(SideBarViewPart sidebar, string name)
			: base(name, sidebar)
		{
		}

		public virtual ViewItem getItem()
		{
			return _item;
		}

		public virtual void setItem(ViewItem item)
		{
			_item = item;
		}

		protected internal override void run()
		{
			base.run();
			if (_item.getContentNode() is ContentQueryNode)
			{
				getNavigationContent().gotoSearch(_item, getMonitor());
			}
			else
			{
				getNavigationContent().gotoItem(_item, getMonitor());
			}
		}
	}
}
