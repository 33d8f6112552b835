/*
 * Nested helpers for the table explorer: predicates over items, columns and text, SWT listeners
 * for column resize, selection, paint and tree resize, and callbacks for redraws and navigation.
 * Each helper keeps a reference to the outer explorer and works directly on its _tree, _viewer and
 * _cursor fields. On a navigation change, NavigationContextChangedRunnable calls
 * syncNavigationContextChanged, and SyncNavigationRunnable runs TableRenderedRedraw through
 * JUIUtil.singleRedraw. Each IOnSingleRedraw class receives a plain Control and casts it to the
 * Tree or Composite its typed overload expects, so it must be handed a control of that kind.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.ui.widgets;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.preferences;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.view;
using java.lang;
using java.text;
using java.util;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
	public partial class SharepointTableExplorer : SharepointExplorer, SidebarModelChangedListener
	{
		/// <summary>
		/// Matches view items the explorer's viewer shows as collapsed; an item that is not
		/// expanded evaluates to true.
		/// </summary>
		internal class CollapsedItemPredicate : Object, Predicate
		{
			private readonly SharepointTableExplorer explorer;

			internal CollapsedItemPredicate(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public virtual bool evaluate(BaseViewItem item)
			{
				return !explorer.getViewer().getExpandedState((object)item);
			}

			/// <summary>
			/// Untyped Predicate entry point: it casts to BaseViewItem, so passing any other type
			/// throws an InvalidCastException.
			/// </summary>
			bool Predicate.evaluate(object obj)
			{
				return evaluate((BaseViewItem)obj);
			}
		}

		/// <summary>
		/// Sends column-header clicks to the explorer's columnSelected, passing the clicked
		/// TreeColumn and the original event.
		/// </summary>
		internal class ColumnSelectionHandler : SelectionAdapter
		{
			private readonly SharepointTableExplorer explorer;

			internal ColumnSelectionHandler(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				explorer.columnSelected((TreeColumn)e.widget, e);
			}
		}

		/// <summary>
		/// Handles SWT resize events for one column: it caps the width and copies the result into
		/// the table model.
		/// </summary>
		internal class ColumnResizeListener : Object, Listener
		{
			private readonly SharepointTableExplorer explorer;

			private readonly TreeColumn column;

			internal ColumnResizeListener(SharepointTableExplorer explorer, TreeColumn column)
			{
				this.explorer = explorer;
				this.column = column;
			}

			public virtual void handleEvent(Event e)
			{
				// While QAEvents() is true, resize events are ignored entirely, with no capping
				// and no model update.
				if (explorer.QAEvents())
				{
					return;
				}
				// Columns the explorer does not map to a TableVisibleColumn are left as they are.
				TableVisibleColumn tableVisibleColumn = explorer.getColumn((TreeColumn)e.widget);
				if (null == tableVisibleColumn)
				{
					return;
				}
				logger.fine(new StringBuilder().append("SharePointTableExplorer:Resize event coloumn = ").append(column.getText()).append(" width=").append(column.getWidth())
					.toString());
				int maxWidth = 999;
				// Caps the width at 999 after JUIUtil.scale. For example, if the scaled cap is
				// 999, a column dragged to 1200 becomes 999, and a 300-wide column is left at 300.
				int width = Math.min(column.getWidth(), JUIUtil.scale(maxWidth));
				if (width != column.getWidth())
				{
					// The corrective setWidth runs between disableColumnListener(true) and
					// disableColumnListener(false), so listener handling is switched off only
					// around the explorer's own width change.
					explorer.disableColumnListener(true);
					column.setWidth(width);
					explorer.disableColumnListener(false);
				}
				// The model receives the capped width, not the raw dragged width, and only when
				// dontUpdateTableModel() is false.
				if (!explorer.dontUpdateTableModel())
				{
					tableVisibleColumn.setWidth(width, true);
				}
			}
		}

		/// <summary>
		/// Rebuilds the tree control from scratch inside a single redraw, keeping focus and enabled
		/// state across the rebuild.
		/// </summary>
		internal class RebuildControlRedraw : Object, IOnSingleRedraw
		{
			private readonly SharepointTableExplorer explorer;

			private readonly INavigationData navigationData;

			internal RebuildControlRedraw(SharepointTableExplorer explorer, INavigationData navigationData)
			{
				this.explorer = explorer;
				this.navigationData = navigationData;
			}

			public virtual void onSetRedraw(Composite parent)
			{
				// Focus and the enabled flag are read before disposal, because the old tree no
				// longer exists after createControl replaces it.
				bool hadFocus = explorer.inFocus();
				JUIUtil.safeDispose(explorer._cursor);
				bool enabled = explorer._tree.getEnabled();
				// The old tree is disabled before it is disposed; the enabled value saved above is
				// applied to the new _tree further down.
				explorer._tree.setEnabled(false);
				JUIUtil.safeDispose(explorer._tree);
				explorer.createControl(parent);
				if (hadFocus)
				{
					explorer.setFocusOnCtrl();
				}
				explorer._tree.setEnabled(enabled);
				// Scroll position is restored only when navigation succeeded.
				if (!navigationData.isNavigationFailed())
				{
					explorer.restoreScrollState();
				}
			}

			void IOnSingleRedraw.onSetRedraw(Control c)
			{
				onSetRedraw((Composite)c);
			}
		}

		/// <summary>
		/// Paint-time listener that gives an item's rating editor, stored under
		/// SharepointExplorer.ratingEditor, the background colour of the event's GC.
		/// </summary>
		internal class RatingBackgroundListener : Object, Listener
		{
			private readonly SharepointTableExplorer explorer;

			internal RatingBackgroundListener(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public virtual void handleEvent(Event @event)
			{
				TreeItem treeItem = (TreeItem)@event.item;
				explorer._tree.getSortColumn();
				BaseRatingControl baseRatingControl = (BaseRatingControl)treeItem.getData(SharepointExplorer.ratingEditor);
				// Rows without a rating editor are skipped.
				if (!(null == baseRatingControl))
				{
					GC gC = @event.gc;
					baseRatingControl.setBackground(gC.getBackground());
				}
			}
		}

		/// <summary>
		/// Re-runs table setup in a single redraw while keeping the current selection.
		/// </summary>
		internal class TableSetupRedraw : Object, IOnSingleRedraw
		{
			private readonly SharepointTableExplorer explorer;

			private readonly INavigationData navigationData;

			private readonly NavigationContent.NavigationContextChangeReason reason;

			internal TableSetupRedraw(SharepointTableExplorer explorer, INavigationData navigationData, NavigationContent.NavigationContextChangeReason reason)
			{
				this.explorer = explorer;
				this.navigationData = navigationData;
				this.reason = reason;
			}

			public virtual void onSetRedraw(Tree tree)
			{
				// The selection is captured before setupTable rebuilds the contents, and reapplied
				// afterwards through select(selection, false).
				ISelection selection = explorer._viewer.getSelection();
				// The second argument is true for every reason except RefreshNavigationLocation.
				explorer.setupTable(navigationData, reason != NavigationContent.NavigationContextChangeReason.RefreshNavigationLocation);
				explorer.onAfterTableRendered(true);
				explorer.select(selection, false);
				explorer.getViewer().setFilteredItemsCount(explorer.getNavigationContent());
				explorer.showItemsIndicator(navigationData);
			}

			void IOnSingleRedraw.onSetRedraw(Control c)
			{
				onSetRedraw((Tree)c);
			}
		}

		internal class SyncNavigationRunnable : Object, Runnable
		{
			/// <summary>
			/// Final step after a synchronous navigation change: it runs post-render work, restores
			/// the top row, and shows the items indicator.
			/// </summary>
			internal class TableRenderedRedraw : Object, IOnSingleRedraw
			{
				private readonly SyncNavigationRunnable outer;

				private readonly int topIndex;

				private readonly NavigationContent.NavigationContextChangeReason reason;

				private readonly INavigationData navigationData;

				public virtual void onSetRedraw(Tree tree)
				{
					long start = java.lang.System.currentTimeMillis();
					outer.explorer.onAfterTableRendered(false);
					logger.fine(new StringBuilder().append("timing onAfterTableRendered=").append(java.lang.System.currentTimeMillis() - start).toString());
					// A topIndex of -1 means there is nothing to restore; the top row is also left
					// alone when the tree is empty or anything is selected.
					if (topIndex != -1 && tree.getItemCount() > 0 && JColl.isNullOrEmpty((object[])outer.explorer.getSelectedItems()))
					{
						// Clamps the saved index to the last row. For example, a topIndex of 50
						// with 20 items scrolls to item 19.
						TreeItem item = tree.getItem(Math.min(topIndex, tree.getItemCount() - 1));
						tree.setTopItem(item);
					}
					// Only moving to another location calls selectionHappened(2); refreshes keep
					// their selection state untouched.
					if (reason == NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation)
					{
						outer.explorer.selectionHappened(2);
					}
					if (!outer.explorer.getNavigationContent().isNavigationFailed())
					{
						outer.explorer.showItemsIndicator(navigationData);
					}
				}

				internal TableRenderedRedraw(SyncNavigationRunnable outer, int topIndex, NavigationContent.NavigationContextChangeReason reason, INavigationData navigationData)
				{
					this.outer = outer;
					this.topIndex = topIndex;
					this.reason = reason;
					this.navigationData = navigationData;
				}

				void IOnSingleRedraw.onSetRedraw(Control c)
				{
					onSetRedraw((Tree)c);
				}
			}

			private readonly SharepointTableExplorer explorer;

			private readonly int topIndex;

			private readonly NavigationContent.NavigationContextChangeReason reason;

			private readonly INavigationData navigationData;

			internal SyncNavigationRunnable(SharepointTableExplorer explorer, int topIndex, NavigationContent.NavigationContextChangeReason reason, INavigationData navigationData)
			{
				this.explorer = explorer;
				this.topIndex = topIndex;
				this.reason = reason;
				this.navigationData = navigationData;
			}

			/// <summary>
			/// Marks the explorer busy for the whole callback; the finally block clears it even
			/// when the tree is already disposed and the method returns early.
			/// </summary>
			public virtual void run()
			{
				logger.finer("syncNavigationContextChanged mark busy");
				explorer.markBusyState(true);
				try
				{
					if (JUIUtil.isDisposedOrNull(explorer._tree))
					{
						return;
					}
					logger.finer("syncNavigationContextChanged async callback");
					JUIUtil.singleRedraw(explorer._tree, new TableRenderedRedraw(this, topIndex, reason, navigationData));
				}
				finally
				{
					logger.finer("syncNavigationContextChanged clear busy");
					explorer.markBusyState(false);
				}
			}
		}

		/// <summary>
		/// Logging runnable whose unsafeRun forwards the captured navigation data and reason to
		/// syncNavigationContextChanged; the Logger is passed to the SRunnable base.
		/// </summary>
		internal class NavigationContextChangedRunnable : SRunnable
		{
			private readonly SharepointTableExplorer explorer;

			private readonly INavigationData navigationData;

			private readonly NavigationContent.NavigationContextChangeReason reason;

			internal NavigationContextChangedRunnable(SharepointTableExplorer explorer, Logger log, INavigationData navigationData, NavigationContent.NavigationContextChangeReason reason)
				: base(log)
			{
				this.explorer = explorer;
				this.navigationData = navigationData;
				this.reason = reason;
			}

			public override void unsafeRun()
			{
				explorer.syncNavigationContextChanged(navigationData, reason);
			}
		}

		/// <summary>
		/// Column predicate that delegates directly to the explorer's isFilteredColumn.
		/// </summary>
		internal class FilteredColumnPredicate : Object, Predicate
		{
			private readonly SharepointTableExplorer explorer;

			internal FilteredColumnPredicate(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public virtual bool evaluate(TreeColumn column)
			{
				return explorer.isFilteredColumn(column);
			}

			bool Predicate.evaluate(object obj)
			{
				return evaluate((TreeColumn)obj);
			}
		}

		/// <summary>
		/// True when an item's string form is null or empty, as judged by JTextUtil.IsNullOrEmpty.
		/// </summary>
		internal class EmptyTextPredicate : Object, Predicate
		{
			private readonly SharepointTableExplorer explorer;

			internal EmptyTextPredicate(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public virtual bool evaluate(object item)
			{
				return JTextUtil.IsNullOrEmpty(Object.instancehelper_toString(item));
			}
		}

		/// <summary>
		/// Viewer filter that keeps an element when any space-separated word of its string form
		/// starts with the filter text, ignoring case.
		/// </summary>
		internal class WordPrefixFilter : ViewerFilter
		{
			private readonly SharepointTableExplorer explorer;

			private readonly string text;

			internal WordPrefixFilter(SharepointTableExplorer explorer, string text)
			{
				this.explorer = explorer;
				this.text = text;
			}

			public override bool select(Viewer viewer, object parentElement, object element)
			{
				// The split is on single spaces, so runs of spaces yield empty words, which match
				// only empty filter text. For example, "Quarterly Sales Report" with text "sal"
				// passes because "sales" starts with "sal".
				string[] words = String.instancehelper_split(Object.instancehelper_toString(element), " ");
				int count = words.Length;
				for (int i = 0; i < count; i++)
				{
					string word = words[i];
					// Every string starts with the empty string, so an empty filter text keeps all
					// elements.
					if (String.instancehelper_startsWith(String.instancehelper_toLowerCase(word), String.instancehelper_toLowerCase(text)))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Tree subclass that runs selection and item-reveal calls between creating an HScrollFixer
		/// and releasing it, and tags itself with the CSS class "Tree".
		/// </summary>
		internal class ExplorerTree : Tree
		{
			private readonly SharepointTableExplorer explorer;

			internal ExplorerTree(SharepointTableExplorer explorer, Composite parent, int style)
				: base(parent, style)
			{
				this.explorer = explorer;
				JUIUtil.setCssClassName(this, "Tree");
			}

			/// <summary>
			/// SWT's checkSubclass rejects subclasses of its widgets; the empty override is what
			/// allows this Tree subclass to exist.
			/// </summary>
			protected internal override void checkSubclass()
			{
			}

			public override void setSelection(TreeItem[] items)
			{
				HScrollFixer hScrollFixer = new HScrollFixer(explorer);
				base.setSelection(items);
				hScrollFixer.release();
			}

			public override void showItem(TreeItem item)
			{
				HScrollFixer hScrollFixer = new HScrollFixer(explorer);
				base.showItem(item);
				hScrollFixer.release();
			}

			public override void showSelection()
			{
				// Unlike setSelection and showItem, this call first checks for disposal and does
				// nothing on a disposed tree.
				if (this.isDisposed())
				{
					return;
				}
				HScrollFixer hScrollFixer = new HScrollFixer(explorer);
				base.showSelection();
				hScrollFixer.release();
			}
		}

		/// <summary>
		/// Redraws the whole tree, including children, every time the control is resized.
		/// </summary>
		internal class TreeResizeListener : ControlAdapter
		{
			private readonly SharepointTableExplorer explorer;

			internal TreeResizeListener(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}

			public override void controlResized(ControlEvent e)
			{
				JUIUtil.redraw(explorer._tree, true);
			}
		}

		internal partial class TreePaintListener : Object, Listener
		{
			private readonly SharepointTableExplorer explorer;

			internal TreePaintListener(SharepointTableExplorer explorer)
			{
				this.explorer = explorer;
			}
		}
	}
}
