using com.daltedor.common.collections;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.dnd;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Drags the selected sidebar items out: a drag starts only when the items may be copied, and
	/// the data for each transfer type comes from the sidebar (file contents, links, internal data),
	/// built once per drag.
	/// </summary>
	public class SideBarDragSource : DragSourceAdapter
	{
		protected internal readonly SideBarViewPart _viewPart;

		protected internal readonly com.daltedor.common.dnd.DragSource _dragSource;

		private IAccessibleItem[] _draggedItems;

		private readonly java.util.Map _cachedContents = new java.util.HashMap();

		public SideBarDragSource(SideBarViewPart viewPart, com.daltedor.common.dnd.DragSource dragSource)
		{
			_viewPart = viewPart;
			_dragSource = dragSource;
		}

		/// <summary>
		/// The items a drag takes: the documents table's selection.
		/// </summary>
		protected internal virtual IAccessibleItem[] getSelectetion()
		{
			return _viewPart.getSharepointExplorer().getSelectedBaseItems();
		}

		protected internal virtual bool isCopyDocumentsEnabled()
		{
			IAccessibleItem[] items = getSelectetion();
			return items is BaseViewItem[] && _viewPart.canCopy((BaseViewItem[])items);
		}

		public virtual bool isDragging()
		{
			return _draggedItems != null;
		}

		public override void dragStart(DragSourceEvent @event)
		{
			_cachedContents.clear();
			_draggedItems = isCopyDocumentsEnabled() ? getSelectetion() : null;
			@event.doit = JColl.hasElements((object[])_draggedItems);
		}

		public override void dragSetData(DragSourceEvent @event)
		{
			@event.data = _draggedItems == null ? null : _viewPart.getDndContents(_draggedItems, @event.dataType, _cachedContents);
		}

		public override void dragFinished(DragSourceEvent @event)
		{
			_draggedItems = null;
			_cachedContents.clear();
		}
	}
}
