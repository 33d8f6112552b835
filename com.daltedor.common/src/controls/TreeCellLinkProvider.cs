/*
 * Makes tree cells behave like links. Hovering an enabled cell underlines it and shows a hand
 * cursor, and left-clicking it calls onLeftClick. Several providers on one tree coordinate through
 * a tree data entry that holds the id of the provider currently showing a link.
 */
using global::java.lang;
using global::com.daltedor.common;
using global::com.daltedor.common.controls;
using global::org.eclipse.swt;
using global::org.eclipse.swt.widgets;
using global::org.eclipse.swt.graphics;

namespace com.daltedor.common.controls
{
	public abstract class TreeCellLinkProvider : MouseTreeCellAdapter
	{
		/// <summary>
		/// Each instance takes the next value of the static counter as its id, and isCursorOwner
		/// compares that id with the one stored on the tree.
		/// </summary>
		public TreeCellLinkProvider(Tree tree) : base(tree)
		{
			this.underlineFont = JUIUtil.createFont(tree, false, true);
			long nextOwnerId = TreeCellLinkProvider.NextOwnerId;

			TreeCellLinkProvider.NextOwnerId = nextOwnerId + 1L;
			this._ownerId = nextOwnerId;
		}

		/// <summary>
		/// True when no provider has claimed the tree, or when this one holds the claim; it is
		/// false only while another provider holds it.
		/// </summary>
		private bool isCursorOwner()
		{
			object data = this.tree.getData("TreeCellLinkProvider.CursorOwner");

			bool ownedByOther = data != null && this._ownerId != ((java.lang.Long)data).longValue();

			return !ownedByOther;
		}

		private void setCursorOwner()
		{
			this.tree.setData("TreeCellLinkProvider.CursorOwner", java.lang.Long.valueOf(this._ownerId));
		}

		private void clearCursorOwner()
		{
			this.tree.setData("TreeCellLinkProvider.CursorOwner", null);
		}

		/// <summary>
		/// Acts only if this provider may own the cursor, the hovered cell has changed, and there
		/// is an underline to clear or a new enabled cell. Moving between two disabled cells with
		/// nothing underlined does nothing. The old cell gets the tree font back before the new
		/// cell is underlined.
		/// </summary>
		protected internal override void mouseMove(MouseTreeCellAdapter.TreeCellLocation cell)
		{
			if (!JUIUtil.isDisposedOrNull(this.tree))
			{
				bool enabled = cell != null && this.isEnabled(cell);
				if (this.isCursorOwner() && !JTextUtil.nullEquals(cell, this.lastCell) && (this.lastCell != null || enabled))
				{
					if (this.lastCell != null && JUIUtil.notDisposed(this.lastCell.treeItem))
					{
						this.lastCell.treeItem.setFont(this.lastCell.column, this.tree.getFont());
					}

					if (enabled)
					{
						cell.treeItem.setFont(cell.column, this.underlineFont);
						this.lastCell = cell;
						this.setCursorOwner();
						this.tree.setCursor(this.tree.getDisplay().getSystemCursor(SWT.CURSOR_HAND));
					}
					else
					{
						// Releasing the claim lets another provider on the same tree take over the
						// cursor.
						this.lastCell = null;
						this.tree.setCursor(this.tree.getDisplay().getSystemCursor(SWT.CURSOR_ARROW));
						this.clearCursorOwner();
					}
				}
			}
		}

		protected internal override void leftClick(MouseTreeCellAdapter.TreeCellLocation cell)
		{
			if (this.isEnabled(cell))
			{
				this.onLeftClick(cell);
			}
		}

		/// <summary>
		/// Passing null removes any underline, resets the cursor and releases the claim before the
		/// base cleanup runs.
		/// </summary>
		protected internal override void disposeInternal()
		{
			if (JUIUtil.notDisposed(this.tree))
			{
				this.mouseMove((TreeCellLocation)null);
			}

			base.disposeInternal();
		}

		public abstract bool isEnabled(MouseTreeCellAdapter.TreeCellLocation cell);

		protected internal abstract void onLeftClick(MouseTreeCellAdapter.TreeCellLocation cell);

		private const string CursorOwner = "TreeCellLinkProvider.CursorOwner";

		private static long NextOwnerId;

		private Font underlineFont;

		private long _ownerId;

		private MouseTreeCellAdapter.TreeCellLocation lastCell;
	}
}
