/*
 * Wraps a tree selection of explorer items so it can also serve as a people-selection event and a
 * documents selection. Every constructor leads to the path-array one, which lets the base tree
 * selection store the paths and then builds a PeopleSelection from the first ViewItem among the
 * selected elements. People-related queries are forwarded to that PeopleSelection. The set of view
 * items is computed on first request and cached.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
    [global::IKVM.Attributes.Implements(new global::System.String[] {"com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent", "com.daltedor.sharepoint.sidebar.controls.IDocumentsSelection"})]
    public class TableExplorerSelection : global::org.eclipse.jface.viewers.TreeSelection, global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent, global::org.eclipse.jface.viewers.ISelection, global::com.daltedor.sharepoint.sidebar.controls.IDocumentsSelection
	{
		// Cache for getViewItems; it stays null until the first call fills it.
		[global::IKVM.Attributes.Signature("Ljava/util/Set<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		private global::java.util.Set _viewItems;

		// Built once in the constructor and never reassigned. The key and resolver getters forward
		// to it.
		private global::com.daltedor.sharepoint.sidebar.controls.PeopleSelection _peopleSelection;


		// Copies the collection into a TreePath array. With a zero-length argument, toArray
		// allocates an array of the collection's size, so an empty collection gives an empty
		// selection.
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<Lorg/eclipse/jface/viewers/TreePath;>;Lcom/daltedor/sharepoint/sidebar/model/NavigationContent;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 98, 123})]
        public TableExplorerSelection(global::java.util.Collection paths, global::com.daltedor.sharepoint.sidebar.model.NavigationContent content)
            : this((global::org.eclipse.jface.viewers.TreePath[])paths.toArray(new global::org.eclipse.jface.viewers.TreePath[0]), content)
		{
		}

		// Reuses the paths of an existing tree selection, keeping the same paths but adding the
		// people and view-item behaviour.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 136, 66, 112})]
        public TableExplorerSelection(global::org.eclipse.jface.viewers.ITreeSelection selection, global::com.daltedor.sharepoint.sidebar.model.NavigationContent content)
            : this(selection.getPaths(), content)
        {
        }

		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 134, 130, 106, 120})]
        public TableExplorerSelection(global::org.eclipse.jface.viewers.TreePath[] paths, global::com.daltedor.sharepoint.sidebar.model.NavigationContent content)
            : base(paths)
        {
			// This must run after base(paths) has stored the paths, because getPeopleViewItem
			// iterates them. When no ViewItem is selected, the PeopleSelection receives null.
			this._peopleSelection = new global::com.daltedor.sharepoint.sidebar.controls.PeopleSelection(this.getPeopleViewItem(), content);
        }

		// Walks the selected elements in iteration order and returns the first ViewItem, skipping
		// all other types. For elements [x, itemA, itemB], where only itemA and itemB are
		// ViewItems, it returns itemA.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 132, 66, 104, 99, 99, 104, 105, 104, 227, 60, 233, 73})]
		private global::com.daltedor.sharepoint.view.ViewItem getPeopleViewItem()
		{
			global::java.util.Iterator iterator = this.iterator();
			global::com.daltedor.sharepoint.view.ViewItem viewItem = null;
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				if (obj is global::com.daltedor.sharepoint.view.ViewItem)
				{
					viewItem = (global::com.daltedor.sharepoint.view.ViewItem)obj;
					break;
				}
			}
			// Null when no element is a ViewItem, which includes an empty selection.
			return viewItem;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/Set<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 128, 66, 105, 115})]
        public virtual global::java.util.Set getViewItems()
        {
            // Filled on the first call; later calls return the cached set without recomputing it.
            if (this._viewItems == null)
            {
                this._viewItems = global::com.daltedor.sharepoint.view.ContainerViewItem.Utils.getViewItems(this.toList(), false);
            }
            return this._viewItems;
        }

		[global::IKVM.Attributes.LineNumberTable(62)]
		public virtual global::com.daltedor.sharepoint.sidebar.controls.PeopleSelection getPeopleSelection()
		{
			return this._peopleSelection;
		}
		

		[global::IKVM.Attributes.LineNumberTable(67)]
		public virtual global::System.String getSelectionKey()
		{
			return this._peopleSelection.getSelectionKey();
		}


		[global::IKVM.Attributes.LineNumberTable(72)]
		public virtual global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfoResolver[] getUserResolvers()
		{
			return this._peopleSelection.getUserResolvers();
		}
		

		[global::IKVM.Attributes.LineNumberTable(77)]
		public virtual global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource getSource()
		{
			// Fixed value: every instance reports the explorer as its origin, whatever is
			// selected.
			return global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource.Explorer;
		}

		// Explicit ISelection implementation that forwards to the isEmpty inherited from the tree
		// selection.
		bool global::org.eclipse.jface.viewers.ISelection.isEmpty()
		{
			return this.isEmpty();
		}
	}
}
