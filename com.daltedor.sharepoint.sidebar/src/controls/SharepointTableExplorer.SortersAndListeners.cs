/*
 * Nested helpers that the explorer tree uses to order its rows, remember which nodes are expanded,
 * decide which columns are filterable, show tooltips, add children, set its input, navigate items
 * and react to mouse clicks. Each helper keeps a reference to the outer SharepointTableExplorer
 * and does its work by calling that explorer's members, its controller or its NavigationContent.
 * The two sorters are TreePathViewerSorter subclasses, so each comparison gets the parent path and
 * can pick rules based on the parent node. The expansion listener records state asynchronously,
 * and the mouse listener keeps the last press so it can detect double clicks itself.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui.progress;

namespace com.daltedor.sharepoint.sidebar.controls
{
	public partial class SharepointTableExplorer : SharepointExplorer, SidebarModelChangedListener
	{
		/// <summary>
		/// Orders only the children of a SharePointSites or Office365Teams node. For any other
		/// parent, or when the configured order is 0, it returns 0 and treats the pair as equal.
		/// </summary>
		internal class SortListener1 : TreePathViewerSorter
		{
			private readonly SharepointTableExplorer ste;

			internal SortListener1(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			public override int compare(Viewer viewer, TreePath path, object e1, object e2)
			{
				object obj = ((path != null) ? path.getLastSegment() : null);
				if (obj is BaseViewItem && ((BaseViewItem)obj).getType() == ViewItemType.SharePointSites)
				{
					// The configured order multiplies the name comparison, so 1 sorts names
					// ascending and -1 reverses them. For example, with -1, "alpha" versus "Beta"
					// gives a negative result times -1, so Beta comes first.
					int order = ViewConfiguration.SharePointSitesViewOrder.getInt();
					if (order == 0)
					{
						return 0;
					}
					// Elements that are not BaseViewItem sort after those that are.
					if (!(e1 is BaseViewItem))
					{
						return 1;
					}
					if (!(e2 is BaseViewItem))
					{
						return -1;
					}
					BaseViewItem baseViewItem = (BaseViewItem)e1;
					BaseViewItem baseViewItem2 = (BaseViewItem)e2;
					// The unassociated-site entry is pushed after every named site.
					if (baseViewItem.getType() == ViewItemType.VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE)
					{
						return 1;
					}
					if (baseViewItem2.getType() == ViewItemType.VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE)
					{
						return -1;
					}
					string name1 = baseViewItem.getName();
					string name2 = baseViewItem2.getName();
					return java.lang.String.instancehelper_compareToIgnoreCase(name1, name2) * order;
				}
				if (obj is BaseViewItem && ((BaseViewItem)obj).getType() == ViewItemType.Office365Teams)
				{
					int order = ViewConfiguration.TeamsViewOrder.getInt();
					if (order == 0)
					{
						return 0;
					}
					if (!(e1 is BaseViewItem))
					{
						return 1;
					}
					if (!(e2 is BaseViewItem))
					{
						return -1;
					}
					BaseViewItem baseViewItem3 = (BaseViewItem)e1;
					BaseViewItem baseViewItem4 = (BaseViewItem)e2;
					// Items of different types are grouped by ViewItemType's compareTo before
					// names are compared, and the configured order does not flip this grouping.
					if (baseViewItem3.getType() != baseViewItem4.getType())
					{
						return baseViewItem3.getType().compareTo(baseViewItem4.getType());
					}
					string name1 = baseViewItem3.getName();
					string name2 = baseViewItem4.getName();
					return java.lang.String.instancehelper_compareToIgnoreCase(name1, name2) * order;
				}
				return 0;
			}
		}

		internal class SortListener2 : TreePathViewerSorter
		{
			private readonly SharepointTableExplorer ste;

			/// <summary>
			/// Taken from the constructor's doRecent flag. When it is true, items are grouped by
			/// type before any other rule is applied.
			/// </summary>
			private readonly bool sameType;

			internal SortListener2(SharepointTableExplorer ste, bool doRecent)
			{
				this.ste = ste;
				sameType = doRecent;
			}

			/// <summary>
			/// Higher rank comes first, and equal ranks fall back to a case-insensitive name order.
			/// For example, ranks 0.9 and 0.5 return -1, so the 0.9 node is placed above the 0.5
			/// node.
			/// </summary>
			private int compareSearchNodes(SearchNode n1, SearchNode n2)
			{
				double rank = n1.getRank();
				double rank2 = n2.getRank();
				if (rank > rank2)
				{
					return -1;
				}
				if (rank < rank2)
				{
					return 1;
				}
				return Utils.compareStrings(((ContentNode)n1).getName(), ((ContentNode)n2).getName(), ignoreCase: true);
			}

			/// <summary>
			/// Puts the larger numeric id first for folder or document items that are not search
			/// results, and gives 0 for everything else. For example, ids 10 and 25 give 25 - 10 =
			/// 15, so 25 sorts first. When only one id is -1, such as -1 and 5, the result is 6, so
			/// the item with id 5 comes first.
			/// </summary>
			private int compareById(BaseViewItem bv1, BaseViewItem bv2)
			{
				if (!(bv1 is ViewItem) || !(bv2 is ViewItem))
				{
					return 0;
				}
				ViewItem viewItem = (ViewItem)bv1;
				ViewItem viewItem2 = (ViewItem)bv2;
				if ((viewItem is FolderItem || viewItem is DocumentItem) && (viewItem2 is DocumentItem || viewItem2 is FolderItem) && !(viewItem.getContentNode() is SearchNode) && !(viewItem2.getContentNode() is SearchNode))
				{
					int id1 = viewItem.getIdAsInt();
					int id2 = viewItem2.getIdAsInt();
					if (id1 != -1 || id2 != -1)
					{
						return id2 - id1;
					}
				}
				return 0;
			}

			public override int compare(Viewer viewer, TreePath path, object e1, object e2)
			{
				// Pending-update placeholders always sink to the bottom.
				if (e1 is PendingUpdateAdapter)
				{
					return 1;
				}
				if (e2 is PendingUpdateAdapter)
				{
					return -1;
				}
				// Unless assertions are disabled, everything past this point must be a
				// BaseViewItem.
				if (!assertionsDisabled && (!(e1 is BaseViewItem) || !(e2 is BaseViewItem)))
				{
					throw new AssertionError();
				}
				BaseViewItem bv = (BaseViewItem)e1;
				BaseViewItem bv2 = (BaseViewItem)e2;
				// The browse-up entry always stays at the top.
				if (bv is BrowseUpItem)
				{
					return -1;
				}
				if (bv2 is BrowseUpItem)
				{
					return 1;
				}
				if (sameType && bv.getType() != bv2.getType())
				{
					return bv.getType().compareTo(bv2.getType());
				}
				NavigationContent navigationContent = ste.controller.getNavigationContent();
				if (bv is SpecialFavoriteViewItem)
				{
					return ((SpecialFavoriteViewItem)bv).compareWith(bv2);
				}
				SortingField[] array = navigationContent.getOrderByFlds();
				// With no order-by fields and a current query, rows are ordered by search rank.
				// Both content nodes must then be SearchNode, or the casts throw.
				if (JColl.isNullOrEmpty(array) && navigationContent.isQueryCurrent())
				{
					return compareSearchNodes((SearchNode)((ViewItem)bv).getContentNode(), (SearchNode)((ViewItem)bv2).getContentNode());
				}
				_ = (TreeViewer)viewer;
				if (bv is ContainerViewItem)
				{
					// Container rows can use a separate ordering chosen by the parent's depth. The
					// depth is the parent path's segment count, or 0 at the root.
					int depth = ((path != null) ? path.getSegmentCount() : 0);
					SortingField orderByContainers = navigationContent.getOrderByContainers(depth);
					if (orderByContainers != null)
					{
						array = orderByContainers.asArray();
					}
				}
				// Without any sort fields, rows are ordered by type and then by id.
				if (array == null)
				{
					int typeOrder = bv.getType().compareTo(bv2.getType());
					if (typeOrder != 0)
					{
						return typeOrder;
					}
					return compareById(bv, bv2);
				}
				// Each sort field is tried in turn and the first non-zero result decides the
				// order. A field with no matching column is compared by its raw field name, and a
				// descending field passes -1 as the direction.
				for (int i = 0; i < array.Length; i++)
				{
					TreeColumn column = ste.getColumn(array[i].fieldName);
					string columnName = ((column == null) ? array[i].fieldName : ste.getColumn(column).getName());
					int direction = ((!array[i].ascending) ? (-1) : 1);
					int result = ste.compare(bv, bv2, columnName, array[i].fieldName, direction);
					if (result != 0)
					{
						return result;
					}
				}
				return compareById(bv, bv2);
			}
		}

		internal class TreeViewerListener : java.lang.Object, ITreeViewerListener
		{
			/// <summary>
			/// Saves the current expansion state into the navigation content. In the home view it
			/// also passes that state to the configuration provider as home state.
			/// </summary>
			internal class TreeViewerListener1 : SRunnable
			{
				private readonly TreeViewerListener listener;

				internal TreeViewerListener1(TreeViewerListener listener)
				{
					this.listener = listener;
				}

				public override void unsafeRun()
				{
					NavigationContent navigationContent = listener.ste.getNavigationContent();
					TreePath[] expandedTreePaths = ((AbstractTreeViewer)listener.ste.treeViewer).getExpandedTreePaths();
					// In the all-favorites location the raw tree paths are stored, and elsewhere
					// they are converted to path keys first.
					navigationContent.setCurrentCursorExpanded(navigationContent.isAllFavoritesLocation() ? expandedTreePaths : listener.ste.getPathKeys(expandedTreePaths));
					if (listener.ste.controller.isHomeView())
					{
						ArrayList arrayList = new ArrayList(expandedTreePaths.Length);
						TreePath[] array = expandedTreePaths;
						foreach (TreePath treePath in array)
						{
							// Only virtual root items and OneDrive items contribute path keys to
							// the home state. The full set of expanded paths is passed along with
							// them.
							if (isRootItem(treePath))
							{
								arrayList.add(listener.ste.pathKeyHelper.getPathKey((BaseViewItem)treePath.getLastSegment()));
							}
						}
						ExtensionsHelper.getConfigurationProvider().setHomeState(arrayList.toArray(), expandedTreePaths);
					}
				}

				private bool isRootItem(TreePath p)
				{
					if (!(p.getLastSegment() is BaseViewItem.VirtualBaseViewItem) && !(p.getLastSegment() is OneDriveViewItem))
					{
						return false;
					}
					return true;
				}
			}

			private readonly SharepointTableExplorer ste;

			internal TreeViewerListener(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			/// <summary>
			/// Expanding and collapsing both queue the same recording runnable through
			/// JUIUtil.asyncExec. The expanded paths are therefore read when that runnable runs,
			/// not while the expansion event is being handled.
			/// </summary>
			private void addToState()
			{
				JUIUtil.asyncExec(new TreeViewerListener1(this));
			}

			public virtual void treeExpanded(TreeExpansionEvent @event)
			{
				addToState();
			}

			public virtual void treeCollapsed(TreeExpansionEvent @event)
			{
				addToState();
			}
		}

		internal class FilterableColumnPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			private readonly SharepointTableExplorer ste;

			internal FilterableColumnPredicate(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			public virtual bool evaluate(TreeColumn column)
			{
				return ste.isFilterableColumn(column);
			}

			/// <summary>
			/// Adapts the untyped Predicate call to the TreeColumn overload. Any argument that is
			/// not a TreeColumn makes the cast throw.
			/// </summary>
			bool com.daltedor.common.collections.Predicate.evaluate(object obj)
			{
				return evaluate((TreeColumn)obj);
			}
		}

		internal partial class TableTooltip_1 : TableTooltip
		{
			/// <summary>
			/// Both tooltip members hand the item and pointer position to the explorer, which
			/// supplies the text and the link.
			/// </summary>
			protected internal override string getTooltipText(Item item, Point pt)
			{
				return ste.getItemTooltipText(item, pt);
			}

			protected internal override TableTooltip.RunnableWithText getTooltipLink(Item item, Point pt)
			{
				return ste.getItemTooltipLink(item, pt);
			}
		}

		internal class DocumentsViewer_1 : DocumentsViewer
		{
			private readonly SharepointTableExplorer ste;

			internal DocumentsViewer_1(SharepointTableExplorer ste, org.eclipse.swt.widgets.Tree tree)
				: base(tree)
			{
				this.ste = ste;
			}

			/// <summary>
			/// Redraw is turned off while children are added and turned back on in finally, even if
			/// add throws. Nulls are removed before the base add, but the populated event still
			/// receives the original array.
			/// </summary>
			public override void add(object parent, object[] childElements)
			{
				ste.tree.setRedraw(false);
				try
				{
					base.add(parent, (object[])JColl.removeNulls(childElements));
					ste.fireItemPopulated(parent, childElements);
				}
				finally
				{
					ste.tree.setRedraw(true);
				}
			}
		}

		internal class AnonymousDisplayRunnable : java.lang.Object, Runnable
		{
			private readonly SharepointTableExplorer ste;

			internal AnonymousDisplayRunnable(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			public virtual void run()
			{
				// The runnable may run after the tree is disposed, so the input is set only while
				// the tree widget still exists.
				if (JUIUtil.notDisposed(ste.treeViewer.getTree()))
				{
					ste.treeViewer.setInput(ste.getModel().getNavigationContent());
				}
			}
		}

		internal class ItemsNavigator_1 : TableItemsNavigator
		{
			private readonly SharepointTableExplorer ste;

			internal ItemsNavigator_1(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			protected internal override DocumentsViewer getViewer()
			{
				return ste.getViewer();
			}

			/// <summary>
			/// Returns the item's text description. It returns null for a null item or for data
			/// that is not a BaseViewItem.
			/// </summary>
			protected internal override string getItemData(TreeItem itm)
			{
				object data = ((itm == null) ? null : itm.getData());
				if (data is BaseViewItem)
				{
					return ((BaseViewItem)data).getTextDesc();
				}
				return null;
			}

			internal override void select(TreeItem item)
			{
				BaseViewItem baseViewItem = (BaseViewItem)item.getData();
				// The controller can veto the operation, and in that case the selection is left
				// unchanged.
				if (!ste.controller.onOperationStart(2, new BaseViewItem[] { baseViewItem }, DialogHandler.Default))
				{
					return;
				}
				ste.select(new BaseViewItem[] { baseViewItem }, true);
			}
		}

		/// <summary>
		/// Handles mouse presses and double clicks. When doubleClickToOpen is true, double clicks
		/// are detected from two MouseDown events instead of SWT's MouseDoubleClick.
		/// </summary>
		internal class MouseListener2 : java.lang.Object, Listener
		{
			private readonly SharepointTableExplorer ste;

			private readonly bool doubleClickToOpen;

			private readonly int dblClickTime;

			private TreeItem _lastMouseDownItem;

			private long _lastMouseDownTime;

			internal MouseListener2(SharepointTableExplorer ste, bool doubleClickToOpen)
			{
				this.ste = ste;
				this.doubleClickToOpen = doubleClickToOpen;
				// The system double-click interval in milliseconds, read through the Win32 OS
				// call. It is compared with the gap between event times.
				dblClickTime = org.eclipse.swt.@internal.win32.OS.GetDoubleClickTime();
			}

			private void doubleClick(Event @event)
			{
				logger.log(Level.FINEST, "Handling doubleclick: {0}, button {1}", new object[2]
				{
					@event,
					Integer.valueOf(@event.button)
				});
				// Only the first mouse button opens items. When the selection should not be opened
				// and the tree has an owner-draw listener registered, the selected items are
				// expanded or collapsed instead.
				if (@event.button == 1)
				{
					ITreeSelection selection = (ITreeSelection)ste.getSelection();
					if (ste.shouldOpen(selection))
					{
						ste.openItem(selection);
					}
					else if (ste.getTree().getData("owner_draw_label_provider_listener") != null)
					{
						ste.handleExpandCollapseAction(ste.getSelectedBaseItems());
					}
				}
			}

			public virtual void handleEvent(Event @event)
			{
				logger.log(Level.FINEST, "Mouse event: {0}, doit: {1}, button: {2}", new object[3]
				{
					@event,
					java.lang.Boolean.valueOf(@event.doit),
					Integer.valueOf(@event.button)
				});
				// Events already cancelled by another listener (doit false) are skipped.
				if (!@event.doit)
				{
					logger.finest("Mouse event ignored");
					return;
				}
				switch (@event.type)
				{
				case SWT.MouseDown:
				{
					Point val = new Point(@event.x, @event.y);
					TreeItem item = ste.tree.getItem(val);
					long time = @event.time;
					// A press on empty space that does not hit an expand button clears the
					// selection and fires an empty selection event.
					if (item == null)
					{
						bool hitButton = ste.supportsExpansionByButtons() && ste.getViewer().hitTestItemButton(val);
						if (!hitButton)
						{
							ste.tree.deselectAll();
							ste.fireSelectionEvent(new SelectionChangedEvent(ste.getViewer(), new EmptySelection(IPeopleSelectionEvent.SelectionSource.DISCUSSION_CONTENT)));
						}
					}
					else if (doubleClickToOpen && _lastMouseDownItem == item && time - _lastMouseDownTime < dblClickTime)
					{
						doubleClick(@event);
					}
					else
					{
						ste.fireSelectionChangedFromTreeUISelection();
					}
					// The last item and time are updated on every press, including presses on
					// empty space, so a click elsewhere resets the pairing.
					_lastMouseDownItem = item;
					_lastMouseDownTime = time;
					break;
				}
				case SWT.MouseDoubleClick:
					// The native double-click event is used only when the custom detection on
					// MouseDown is off, so a double click is not handled twice.
					if (!doubleClickToOpen)
					{
						doubleClick(@event);
					}
					break;
				}
			}
		}

		internal class MouseListener1 : java.lang.Object, Listener
		{
			private readonly SharepointTableExplorer ste;

			internal MouseListener1(SharepointTableExplorer ste)
			{
				this.ste = ste;
			}

			public virtual void handleEvent(Event @event)
			{
			}
		}
	}
}
