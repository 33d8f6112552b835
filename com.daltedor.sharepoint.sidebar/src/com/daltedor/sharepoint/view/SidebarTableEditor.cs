/*
 * Tree editor that lays its control out only while the edited cell intersects the tree's visible
 * client area. It also lays out once more on the pass after the cell leaves that area, tracked
 * with prevVisible.
 */
using System;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.view
{
	public class SidebarTableEditor : TreeEditor
	{
		private Tree tree;

		internal bool prevVisible;

		[LineNumberTable(new byte[] {159, 139, 130, 234, 60, 104, 200, 104})]
		public SidebarTableEditor(Tree tree)
			: base(tree)
		{
			this.tree = null;
			prevVisible = false;
			this.tree = tree;
		}

		[LineNumberTable(new byte[] {159, 138, 130, 119, 119, 109, 109, 248, 70, 109,
			115, 105, 108, 103, 121, 130, 98, 135})]
		public override void layout()
		{
			// A disposed tree or item, or a column index outside the tree's columns, skips layout
			// entirely. Column 0 is allowed on a tree without columns.
			if (tree == null || tree.isDisposed() || getItem() == null 
				|| getItem().isDisposed())
				return;

			var columnCount = tree.getColumnCount();
			if (columnCount == 0 && getColumn() != 0)
				return;

			if (columnCount > 0 && (getColumn() < 0 || getColumn() >= columnCount))
				return;

			try
			{
				Rectangle clientArea = tree.getClientArea();
				Rectangle bounds = getItem().getBounds(getColumn());
				var visible = clientArea.intersects(bounds);
				if (visible || prevVisible)
				{
					base.layout();
				}
				prevVisible = visible;
			}
			catch (Exception)
			{
				// If measuring the bounds throws, it falls back to an ordinary layout.
				base.layout();
			}
		}
	}
}
