using com.daltedor.common;
using com.daltedor.common.jface;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
	/// <summary>
	/// State of the documents table and the members its helper classes use. The helpers were
	/// written against a second set of names (tree, viewer, controller, logger); those names
	/// point at the same state here.
	/// </summary>
	public partial class SharepointTableExplorer
	{
		internal static Logger Log;
		internal static readonly bool assertionsDisabled = !ikvm.@internal.ClassLiteral<SharepointTableExplorer>.Value.desiredAssertionStatus();
		internal static string TableExplorerKey;
		internal static string ImageKey;
		internal static Color sortColor;
		private const string RatingEditorKey = "SharepointTableExplorer.ratingEditors";
		private const string OptimizeColumnWidthKey = "SharepointTableExplorer.optimizeColumnWidth";
		private static bool _fullKeyPressHandling;

		internal TableControl _documentsCtrl;
		internal DocumentsViewer _sidebarDocumentsViewer;
		internal SidebarTableContentProvider _itemsProvider;
		internal SidebarModel _model;
		internal SidebarTableEventsHandler _tableEventsHandler;
		internal CursorSuspender _cursor;
		internal TableTooltip.ControlTableTooltipAdapter _ttAdapter;
		internal TableTooltip _tableTooltip;
		internal TableItemsNavigator _tableItemsNavigator;
		internal INavigationData _lastLocation;
		internal string _statusMsg;
		internal bool _hierarchicalView;
		internal bool _awarenessState;
		internal bool _busyUpdate;
		internal bool _afterNav;
		internal bool _optimizeColumns;
		internal bool _resizing;

		internal Tree _tree => _documentsCtrl;

		internal Tree tree => _documentsCtrl;

		internal DocumentsViewer _viewer => _sidebarDocumentsViewer;

		internal DocumentsViewer treeViewer => _sidebarDocumentsViewer;

		internal SidebarModel controller => _model;

		internal SidebarTableContentProvider pathKeyHelper => _itemsProvider;

		internal static Logger logger => Log;

		internal virtual void markBusyState(bool busy)
		{
			_busyUpdate = busy;
		}

		/// <summary>Column resize events are ignored while the explorer itself sizes columns.</summary>
		internal virtual void disableColumnListener(bool disable)
		{
			_resizing = disable;
		}

		internal virtual bool QAEvents()
		{
			return _resizing;
		}

		/// <summary>Widths set while optimizing are not saved into the table model.</summary>
		internal virtual bool dontUpdateTableModel()
		{
			return _optimizeColumns;
		}

		internal virtual void setupTable(INavigationData navigationData, bool setMarkedItems)
		{
			applyChanges(navigationData, setMarkedItems);
		}

		/// <summary>Restores the expanded rows and the selection remembered by the navigation.</summary>
		internal virtual void restoreScrollState()
		{
			NavigationContent content = getNavigationContent();
			if (content == null || _sidebarDocumentsViewer == null)
			{
				return;
			}
			object[] expanded = content.getCurrentCursorExpanded();
			if (expanded is TreePath[])
			{
				setExpandState((TreePath[])expanded);
			}
			else if (expanded != null && expanded.Length > 0)
			{
				setExpandState(findSelection(expanded, null));
			}
			object[] selected = content.getCurrentCursorSelection();
			if (selected != null && selected.Length > 0)
			{
				select(refreshSelection(selected, null), false);
			}
		}

		/// <summary>Rows scrolled into view may need their rating editors.</summary>
		internal virtual void onTopIndexMustBeChanged()
		{
			setRatings();
		}

		internal virtual bool supportsExpansionByButtons()
		{
			return _hierarchicalView;
		}

		/// <summary>A single item opens; a group row of the hierarchical view expands instead.</summary>
		internal virtual bool shouldOpen(ITreeSelection selection)
		{
			if (selection == null || selection.size() != 1 || !(selection.getFirstElement() is BaseViewItem))
			{
				return false;
			}
			return !(_hierarchicalView && selection.getFirstElement() is ContainerViewItem);
		}

		internal virtual void openItem(ITreeSelection selection)
		{
			fireItemOpenRequested((BaseViewItem)selection.getFirstElement());
		}

		internal virtual string getItemTooltipText(Item item, Point pt)
		{
			return provideToolTipText(item, pt);
		}

		internal virtual TableTooltip.RunnableWithText getItemTooltipLink(Item item, Point pt)
		{
			return provideToolTipLink(item, pt);
		}

		internal virtual int compare(BaseViewItem v1, BaseViewItem v2, string columnName, string orderByFieldName, int direction)
		{
			return compare2Items(v1, v2, columnName, orderByFieldName, direction);
		}

		/// <summary>Selects the given items again after they were saved and refreshed.</summary>
		public virtual void reselect(ViewItem[] items)
		{
			select((BaseViewItem[])items, false);
		}

		internal static NavigationContent accessNavigation(SharepointTableExplorer explorer)
		{
			return explorer.getNavigationContent();
		}

		internal static ViewerFilter accessColumnFilter(SharepointTableExplorer explorer, TreeColumn column)
		{
			return explorer.getViewerFilterForColumn(column);
		}

		internal static Tree accessTree(SharepointTableExplorer explorer)
		{
			return explorer._documentsCtrl;
		}

		internal static Logger accessLogger()
		{
			return Log;
		}

		internal static SidebarTableContentProvider accessLabelProvider(SharepointTableExplorer explorer)
		{
			return explorer._itemsProvider;
		}

		/// <summary>Types a letter to jump to the next row starting with it.</summary>
		internal abstract class TableExplorerItemsNavigator : TableItemsNavigator
		{
			private readonly Tree _navTree;
			private readonly DocumentsViewer _navViewer;

			protected internal TableExplorerItemsNavigator(Tree tree, DocumentsViewer viewer)
			{
				_navTree = tree;
				_navViewer = viewer;
			}

			protected internal override DocumentsViewer getViewer()
			{
				return _navViewer;
			}

			protected internal override string getItemData(TreeItem item)
			{
				object data = item == null ? null : item.getData();
				return data is BaseViewItem ? ((BaseViewItem)data).getTextDesc() : null;
			}

			internal override void select(TreeItem item)
			{
				selectItems(new TreeItem[] { item });
			}

			protected internal abstract void selectItems(TreeItem[] items);
		}

		internal partial class ExplorerAccessibleAdapter
		{
			internal SharepointTableExplorer _explorer;
		}

		internal partial class HScrollFixer
		{
			internal SharepointTableExplorer _explorer;
			internal int _sel;

			/// <summary>Puts the horizontal scroll position back after the tree changed it.</summary>
			internal virtual void release()
			{
				fix();
			}

			internal partial class ScrollWidthRunnable
			{
				internal HScrollFixer _fixer;
			}
		}

		internal abstract partial class ColumnAction
		{
			internal SharepointTableExplorer _explorer;
			internal TreeColumn _column;
			internal ColumnMenuGroup _group;
			internal FabricImages _fabricImage;

			internal SharepointTableExplorer ste => _explorer;
		}

		public sealed partial class ColumnMenuGroup
		{
			private static ColumnMenuGroup _sort;
			private static ColumnMenuGroup _filter;
			private static ColumnMenuGroup _visibleColumns;
			private static ColumnMenuGroup _dgj;

			public static ColumnMenuGroup dgj => _dgj;
			private static ColumnMenuGroup[] _values;
		}

		internal partial class ClearAllColumnFiltersAction
		{
			internal ClearAllColumnFiltersAction(SharepointTableExplorer explorer, TreeColumn column)
				: base(explorer, column, ColumnMenuGroup.Filter, SideBarMessages.ClearAllColumnFilters, null)
			{
			}
		}

		internal partial class ClearColumnFilterAction
		{
			internal ClearColumnFilterAction(SharepointTableExplorer explorer, TreeColumn column)
				: base(explorer, column, ColumnMenuGroup.Filter, SideBarMessages.ClearColumnFilter, null)
			{
				setEnabled(explorer.isFilteredColumn(column));
			}
		}

		internal partial class SetColumnFilterAction
		{
			internal readonly TableVisibleColumn _tc;

			internal SetColumnFilterAction(SharepointTableExplorer explorer, TreeColumn column, TableVisibleColumn tc)
				: base(explorer, column, ColumnMenuGroup.Filter, SideBarMessages.ApplyColumnFilter, null)
			{
				_tc = tc;
			}
		}

		internal partial class OpenVisibleColumnsAction
		{
			internal OpenVisibleColumnsAction(SharepointTableExplorer explorer)
				: base(explorer, null, ColumnMenuGroup.VisibleColumns, SideBarMessages.VisibleColumns, null)
			{
			}
		}

		internal partial class SortColumnAction
		{
			internal readonly int _direction;

			internal SortColumnAction(SharepointTableExplorer explorer, TreeColumn column, com.daltedor.contentlibrary.metadata.FieldTypeEnum sortFieldType, bool ascending)
				: base(explorer, column, ColumnMenuGroup.Sort, ascending ? SideBarMessages.SortAscending : SideBarMessages.SortDescending, null)
			{
				_direction = ascending ? org.eclipse.swt.SWT.UP : org.eclipse.swt.SWT.DOWN;
			}
		}

		internal partial class ExplorerTableTooltip
		{
			protected internal override string getTooltipText(Item item, Point pt)
			{
				return _explorer.getItemTooltipText(item, pt);
			}

			protected internal override TableTooltip.RunnableWithText getTooltipLink(Item item, Point pt)
			{
				return _explorer.getItemTooltipLink(item, pt);
			}
		}

		internal partial class TableTooltip_1
		{
			internal readonly SharepointTableExplorer ste;

			internal TableTooltip_1(SharepointTableExplorer explorer, TableTooltip.TableToolTipAdapder adapter) : base(adapter)
			{
				ste = explorer;
			}
		}

		internal partial class TreeTooltipAdapter
		{
			internal partial class RefreshTooltipTextJob
			{
				internal readonly TreeTooltipAdapter _adapter;
				internal readonly CustomTooltipData _data;
				internal readonly object _item;

				internal RefreshTooltipTextJob(TreeTooltipAdapter adapter, bool noThrow, CustomTooltipData data, object item) : base(noThrow)
				{
					_adapter = adapter;
					_data = data;
					_item = item;
				}
			}
		}

		internal partial class TreePaintListener
		{
			/// <summary>Paints the sort column's cells in the sort colour.</summary>
			public virtual void handleEvent(Event e)
			{
				if (e.type != org.eclipse.swt.SWT.EraseItem || explorer._documentsCtrl == null)
				{
					return;
				}
				TreeColumn sortColumn = explorer._documentsCtrl.getSortColumn();
				if (sortColumn != null && explorer._documentsCtrl.indexOf(sortColumn) == e.index && System.Array.IndexOf(explorer._documentsCtrl.getSelection(), e.item) < 0)
				{
					Color previous = e.gc.getBackground();
					e.gc.setBackground(sortColor);
					e.gc.fillRectangle(e.x, e.y, e.width, e.height);
					e.gc.setBackground(previous);
				}
			}
		}
	}
}
