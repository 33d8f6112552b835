/*
 * Adapts a Nebula Grid to the RepeaterControl interface so repeater code can drive rows that host
 * embedded controls. The grid gets a single column, and each GridItem is handed out wrapped in a
 * RepeaterGridItem. Methods that take a RepeaterControlItem cast it back to reach the wrapped
 * GridItem, so they accept only items wrapped this way. ColumnResizeAdapter fits the column and
 * row heights on resize, and ScrollRedrawAdapter redraws the grid when the vertical bar moves.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using Disposable = com.daltedor.common.Disposable;
	using JColl = com.daltedor.common.collections.JColl;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Transformer = com.daltedor.common.collections.Transformer;
	using LineNumberTable = global::IKVM.Attributes.LineNumberTableAttribute;
	using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;
	using Implements = global::IKVM.Attributes.ImplementsAttribute;
	using Signature = global::IKVM.Attributes.SignatureAttribute;
	using SWT = org.eclipse.swt.SWT;

	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControl" })]
	public class RepeaterGrid : org.eclipse.nebula.widgets.grid.Grid, RepeaterControl, Disposable, org.eclipse.ui.services.IDisposable
	{

		private bool hasScrol;

		// One ScrollRedrawAdapter instance, used by both the constructor and createEditor, so the
		// very same listener can be removed and re-added on the vertical bar.
		private org.eclipse.swt.events.SelectionAdapter selectionAdapter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 65, 67, 107, 136, 141, 104, 100, 141, 105, 239, 83, 111 })]
		public RepeaterGrid(org.eclipse.swt.widgets.Composite parent, bool hasScrol, int style) : base(parent, style)
		{
			org.eclipse.swt.widgets.ScrollBar verticalBar;
			this.hasScrol = hasScrol;
			this.selectionAdapter = new RepeaterGrid.ScrollRedrawAdapter(this);
			// getVerticalBar returns null when the grid was created without a vertical scroll bar;
			// the possibly null bar is still passed to ColumnResizeAdapter, which checks it on
			// each resize.
			if ((verticalBar = base.getVerticalBar()) != null)
			{
				verticalBar.addSelectionListener(this.selectionAdapter);
			}
			// This is the one column every row is drawn in; createEditor places editors at column
			// index 0, which is this column.
			org.eclipse.nebula.widgets.grid.GridColumn gridColumn = new org.eclipse.nebula.widgets.grid.GridColumn(this, org.eclipse.swt.SWT.NONE);
			// Column width and row heights are set only when a resize event arrives; nothing in
			// the constructor sizes them.
			base.addControlListener(new RepeaterGrid.ColumnResizeAdapter(this, verticalBar, gridColumn));
			setItemHeight(getItemHeight());
		}

		[LineNumberTable(91)]
		public virtual org.eclipse.swt.widgets.Composite getControl()
		{
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(118)]
		public virtual RepeaterControlItem wrapItem(org.eclipse.swt.widgets.Item item)
		{
			// The cast throws InvalidCastException when item is not a GridItem.
			return new RepeaterGridItem((org.eclipse.nebula.widgets.grid.GridItem)item);
		}

		[LineNumberTable(32)]
		protected internal override void checkSubclass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(70)]
		public virtual int indexOf(RepeaterControlItem item)
		{
			// The cast requires a RepeaterGridItem; Grid.indexOf then finds the row by the wrapped
			// GridItem, so any wrapper around the same row gives the same index.
			return base.indexOf(((RepeaterGridItem)item).item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 162, 110, 99 })]
		public virtual RepeaterControlItem getRepeaterItem(int index)
		{
			// Indexes outside 0 to getItemCount()-1 return null instead of reaching getItem; with
			// 5 rows, index 5 or -1 gives null.
			if (index < 0 || index >= getItemCount())
			{
				return null;
			}
			// A new wrapper is made on each call; RepeaterGridItem.equals compares the wrapped
			// GridItem, so wrappers from repeated calls still compare equal.
			return new RepeaterGridItem(getItem(index));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 130, 105, 100, 131 })]
		public virtual RepeaterControlItem getRepeaterItem(org.eclipse.swt.graphics.Point p)
		{
			// Grid.getItem(Point) gives null when no row lies under the point, and that null is
			// passed on rather than wrapped.
			org.eclipse.nebula.widgets.grid.GridItem item = getItem(p);
			if (item == null)
			{
				return null;
			}
			return new RepeaterGridItem(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 118, 66, 242, 71, 241, 57 })]
		public virtual RepeaterControlItem[] getRepeaterItems()
		{
			// Each GridItem goes through ItemTransformer into a fresh RepeaterGridItem, and the
			// collected result is copied into a RepeaterControlItem array.
			return (RepeaterControlItem[])(object)JColl.collect(getItems(), new RepeaterGrid.ItemTransformer(this)).toArray(new RepeaterControlItem[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 115, 66, 106 })]
		public virtual void clearAll()
		{
			// Calls the Grid overload with its all-children flag set to true; clear(int) below
			// does the same for one row.
			clearAll(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 98, 107 })]
		public virtual void clear(int index)
		{
			clear(index, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 112, 162, 106 })]
		public virtual RepeaterControlItem createNewItem(int index)
		{
			// Inserting at index shifts later rows down; the new row has the grid's default item
			// height until a resize recomputes it from a hosted Composite.
			org.eclipse.nebula.widgets.grid.GridItem item = new org.eclipse.nebula.widgets.grid.GridItem(this, org.eclipse.swt.SWT.NONE, index);
			return wrapItem(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 110, 98, 136, 104, 116, 132, 109, 173 })]
		public virtual org.eclipse.swt.custom.ControlEditor createEditor(org.eclipse.swt.widgets.Control editorControl, RepeaterControlItem item)
		{
			org.eclipse.swt.widgets.ScrollBar verticalBar = getVerticalBar();
			org.eclipse.nebula.widgets.grid.GridEditor gridEditor = new org.eclipse.nebula.widgets.grid.GridEditor(this);
			gridEditor.setEditor(editorControl, ((RepeaterGridItem)item).item, 0);
			// The listener is removed before being added so it stays registered once; SWT calls
			// listeners in the order added, so the re-add moves it after any listener registered
			// since.
			if (verticalBar != null)
			{
				verticalBar.removeSelectionListener(selectionAdapter);
				verticalBar.addSelectionListener(selectionAdapter);
			}
			return gridEditor;
		}

		// Moves an existing editor to another row; editor must be a GridEditor, such as one from
		// createEditor, and item a RepeaterGridItem, or the casts throw.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 106, 66, 153 })]
		public virtual void setEditorItem(org.eclipse.swt.custom.ControlEditor editor, RepeaterControlItem item)
		{
			((org.eclipse.nebula.widgets.grid.GridEditor)editor).setItem(((RepeaterGridItem)item).item);
		}

		// Sets one row's height directly; a later resize recomputes the height of any row whose
		// "Control" data holds an undisposed Composite, overwriting this value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 105, 130, 116 })]
		public virtual void setItemHeight(RepeaterControlItem tableItem, int height)
		{
			((RepeaterGridItem)tableItem).item.setHeight(height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 104, 162, 116 })]
		public virtual void setFocusItem(RepeaterControlItem item)
		{
			setFocusItem(((RepeaterGridItem)item).item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 102, 66, 104, 111 })]
		public override void showItem(org.eclipse.nebula.widgets.grid.GridItem item)
		{
			base.showItem(item);
			// After scrolling the item into view, the whole grid is redrawn through
			// JUIUtil.redraw, the same call the scroll-bar listener makes.
			JUIUtil.redraw(getControl(), true);
		}

		// These explicit RepeaterControl and disposal members each forward unchanged to the
		// inherited member of the same name.
		void RepeaterControl.setRedraw(bool flag)
		{
			setRedraw(flag);
		}

		void RepeaterControl.addSelectionListener(org.eclipse.swt.events.SelectionListener selectionAdapter)
		{
			addSelectionListener(selectionAdapter);
		}

		void RepeaterControl.setLayoutData(object data)
		{
			setLayoutData(data);
		}

		int RepeaterControl.getItemCount()
		{
			return getItemCount();
		}

		void RepeaterControl.setItemCount(int i)
		{
			setItemCount(i);
		}

		void RepeaterControl.remove(int index)
		{
			remove(index);
		}

		void RepeaterControl.pack(bool flag)
		{
			pack(flag);
		}

		org.eclipse.swt.widgets.Composite RepeaterControl.getParent()
		{
			return getParent();
		}

		void RepeaterControl.setSize(int cx, int cy)
		{
			setSize(cx, cy);
		}

		int RepeaterControl.getSelectionIndex()
		{
			return getSelectionIndex();
		}

		object RepeaterControl.getLayoutData()
		{
			return getLayoutData();
		}

		void RepeaterControl.setLinesVisible(bool linesVisible)
		{
			setLinesVisible(linesVisible);
		}

		void RepeaterControl.addKeyListener(org.eclipse.swt.events.KeyListener key)
		{
			addKeyListener(key);
		}

		org.eclipse.swt.widgets.ScrollBar RepeaterControl.getHorizontalBar()
		{
			return getHorizontalBar();
		}

		org.eclipse.swt.widgets.ScrollBar RepeaterControl.getVerticalBar()
		{
			return getVerticalBar();
		}

		void RepeaterControl.addControlListener(org.eclipse.swt.events.ControlListener control)
		{
			addControlListener(control);
		}

		void RepeaterControl.setSelection(int relativePosition)
		{
			setSelection(relativePosition);
		}

		void RepeaterControl.select(int selectionindex)
		{
			select(selectionindex);
		}

		void RepeaterControl.notifyListeners(int type, org.eclipse.swt.widgets.Event setFocuse)
		{
			notifyListeners(type, setFocuse);
		}

		void RepeaterControl.addListener(int dispose, org.eclipse.swt.widgets.Listener listener)
		{
			addListener(dispose, listener);
		}

		org.eclipse.swt.graphics.Rectangle RepeaterControl.getClientArea()
		{
			return getClientArea();
		}

		void RepeaterControl.removeListener(int dispose, org.eclipse.swt.widgets.Listener listener)
		{
			removeListener(dispose, listener);
		}

		org.eclipse.swt.graphics.Rectangle RepeaterControl.getBounds()
		{
			return getBounds();
		}

		int RepeaterControl.getTopIndex()
		{
			return getTopIndex();
		}

		void RepeaterControl.setTopIndex(int topindex)
		{
			setTopIndex(topindex);
		}

		bool Disposable.isDisposed()
		{
			return isDisposed();
		}

		void org.eclipse.ui.services.IDisposable.dispose()
		{
			dispose();
		}

		// Selection listener for the vertical scroll bar that redraws the whole grid after each
		// scroll move.
		internal class ScrollRedrawAdapter : org.eclipse.swt.events.SelectionAdapter
		{

			internal RepeaterGrid grid;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 102 })]
			internal ScrollRedrawAdapter(RepeaterGrid rg)
			{
				grid = rg;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(40)]
			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
			{
				JUIUtil.redraw(grid.getControl(), true);
			}

		}

		// Resize listener that keeps the single column as wide as the grid less a visible vertical
		// bar, and fits each row's height to the control it hosts.
		internal class ColumnResizeAdapter : org.eclipse.swt.events.ControlAdapter
		{

			internal RepeaterGrid grid;

			private org.eclipse.swt.widgets.ScrollBar verticalBar;

			private org.eclipse.nebula.widgets.grid.GridColumn column;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 246, 109 })]
			internal ColumnResizeAdapter(RepeaterGrid rg, org.eclipse.swt.widgets.ScrollBar sb, org.eclipse.nebula.widgets.grid.GridColumn gc)
			{
				grid = rg;
				verticalBar = sb;
				column = gc;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 130, 66, 114, 118, 148, 141, 153, 116, 142, 109, 239, 58, 233, 73 })]
			public override void controlResized(org.eclipse.swt.events.ControlEvent e)
			{
				// Example: a grid 300 pixels wide with a visible 17-pixel vertical bar gives a
				// column width of 283; a hidden or absent bar leaves 300.
				int width = grid.getSize().x;
				if (verticalBar != null && verticalBar.isVisible())
				{
					width -= verticalBar.getSize().x;
				}
				column.setWidth(width);
				org.eclipse.nebula.widgets.grid.GridItem[] items = grid.getItems();
				int num2 = items.Length;
				for (int i = 0; i < num2; i++)
				{
					org.eclipse.nebula.widgets.grid.GridItem gridItem = items[i];
					// Rows store their hosted Composite under the "Control" data key; rows without
					// one, or whose Composite is disposed, keep their current height.
					org.eclipse.swt.widgets.Composite composite = (org.eclipse.swt.widgets.Composite)gridItem.getData("Control");
					if (composite != null && !composite.isDisposed())
					{
						// Asks for the Composite's preferred height at the column width, with the
						// cache flushed, and makes it the row height; a Composite wanting 48
						// pixels at width 283 gives a 48-pixel row.
						org.eclipse.swt.graphics.Point point = composite.computeSize(width, SWT.DEFAULT, true);
						gridItem.setHeight(point.y);
					}
				}
			}

		}

		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lorg/eclipse/nebula/widgets/grid/GridItem;Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterControlItem;>;")]
		internal class ItemTransformer : java.lang.Object, Transformer
		{

			internal RepeaterGrid grid;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 95 })]
			internal ItemTransformer(RepeaterGrid rg)
			{
				grid = rg;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(101)]
			public virtual RepeaterControlItem transform(org.eclipse.nebula.widgets.grid.GridItem item)
			{
				return new RepeaterGridItem(item);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public virtual object transform(object obj)
			{
				return this.transform((org.eclipse.nebula.widgets.grid.GridItem)obj);
			}

		}

	}

}
