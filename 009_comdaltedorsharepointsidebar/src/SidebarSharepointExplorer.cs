using com.daltedor.sharepoint.sidebar.model;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// The documents table of a sidebar window; it knows the sidebar it belongs to.
	/// </summary>
	public class SidebarSharepointExplorer : com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer
	{
		private readonly SideBarViewPart _owner;

		public SidebarSharepointExplorer(Composite parent, SidebarModel model, SideBarViewPart owner)
			: base(parent, model)
		{
			_owner = owner;
		}

		public virtual SideBarViewPart getOwner()
		{
			return _owner;
		}

		/// <summary>
		/// Whether the listing shows enterprise search results.
		/// </summary>
		public virtual bool containsEnterpiseSearchResults()
		{
			for (java.util.Iterator it = getNavigationContent().getViewItems().iterator(); it.hasNext();)
			{
				if (((com.daltedor.sharepoint.view.ViewItem)it.next()).isEnterpriseSearchResult())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Selects the current location's items with the given names.
		/// </summary>
		public virtual void select(string[] names)
		{
			select(names, null, null);
		}

		/// <summary>
		/// Selects the current location's items found by url, else access url, else name.
		/// </summary>
		public virtual void select(string[] names, string[] accessUrls, string[] urls)
		{
			java.util.List items = getViewItemsByNameOrAccessUrlOrUrl(names, accessUrls, urls);
			select((com.daltedor.sharepoint.view.BaseViewItem[])items.toArray(new com.daltedor.sharepoint.view.BaseViewItem[items.size()]), true);
		}

		/// <summary>
		/// Whether the row is one of the rows being dragged: a drag from the table takes the
		/// selected rows.
		/// </summary>
		public virtual bool isDraggedItem(TreeItem item)
		{
			if (item == null || getTree() == null)
			{
				return false;
			}
			foreach (TreeItem selected in getTree().getSelection())
			{
				if (selected == item)
				{
					return true;
				}
			}
			return false;
		}
	}
}
