/*
 * Turns mouse events on an SWT Tree into per-cell callbacks. Each event is resolved into a
 * TreeCellLocation holding the point, the item under it and the index of the column whose bounds
 * contain it. Subclasses override the empty protected hooks. Down, double-click and up events
 * reach them only for a valid cell, while mouseMove passes null outside any cell. The constructor
 * attaches both listeners when the tree is not disposed, and disposeInternal detaches them.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.@internal;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.common.controls
{
	[Implements(new string[] { "org.eclipse.swt.events.MouseListener", "org.eclipse.swt.events.MouseMoveListener" })]
	public class MouseTreeCellAdapter : DisposableBase, MouseListener, SWTEventListener, EventListener, MouseMoveListener
	{
		// Equality and hash use the item and column but not the point, so two moves inside the
		// same cell compare equal.
		public class TreeCellLocation : Object
		{
			internal Point point;

			internal TreeItem treeItem;

			internal int column;

			[LineNumberTable(new byte[] { 159, 123, 130, 137, 104, 110, 116 })]
			public TreeCellLocation(Tree tree, Point pt)
			{
				point = pt;
				treeItem = tree.getItem(pt);
				// Must follow the treeItem assignment, because getColumnIndex reads treeItem.
				column = getColumnIndex(pt, tree.getColumnCount());
			}

			[LineNumberTable(new byte[] { 159, 120, 98, 101, 117, 3, 177 })]
			private int getColumnIndex(Point pt, int columnCount)
			{
				for (int i = 0; i < columnCount; i++)
				{
					if (treeItem != null && treeItem.getBounds(i).contains(pt))
					{
						return i;
					}
				}
				return -1;
			}

			[LineNumberTable(77)]
			public TreeCellLocation(Tree tree, MouseEvent e)
				: this(tree, new Point(e.x, e.y))
			{
			}

			[LineNumberTable(85)]
			public virtual bool isValid()
			{
				return column != -1;
			}

			[LineNumberTable(96)]
			public override bool equals(object that)
			{
				return that is TreeCellLocation && treeItem == ((TreeCellLocation)that).treeItem && column == ((TreeCellLocation)that).column;
			}

			[LineNumberTable(98)]
			public override int hashCode()
			{
				// Hashes the same two fields that equals compares, keeping the two consistent.
				return JTextUtil.getHashCode(new object[2]
				{
					treeItem,
					Integer.valueOf(column)
				});
			}

			[Modifiers(Modifiers.Public | Modifiers.Final)]
			public Point pt
			{
				[HideFromJava]
				get
				{
					return point;
				}
				[HideFromJava]
				private set
				{
					point = value;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final)]
			public TreeItem item
			{
				[HideFromJava]
				get
				{
					return treeItem;
				}
				[HideFromJava]
				private set
				{
					treeItem = value;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final)]
			public int columnIndex
			{
				[HideFromJava]
				get
				{
					return column;
				}
				[HideFromJava]
				private set
				{
					column = value;
				}
			}
		}

		// Null when the tree was already disposed at construction; no listeners are attached in
		// that case.
		internal Tree treeWidget;

		// The hooks do nothing by default; subclasses override only the ones they need.
		[LineNumberTable(30)]
		protected internal virtual void mouseDoubleClick(TreeCellLocation cell)
		{
		}

		[LineNumberTable(31)]
		protected internal virtual void mouseDown(TreeCellLocation cell)
		{
		}

		[LineNumberTable(32)]
		protected internal virtual void mouseMove(TreeCellLocation cell)
		{
		}

		[LineNumberTable(33)]
		protected internal virtual void rightClick(TreeCellLocation cell)
		{
		}

		[LineNumberTable(34)]
		protected internal virtual void leftClick(TreeCellLocation cell)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 137, 105, 104, 104, 170, 104
		})]
		public MouseTreeCellAdapter(Tree tree)
		{
			if (JUIUtil.notDisposed(tree))
			{
				treeWidget = tree;
				tree.addMouseListener(this);
				tree.addMouseMoveListener(this);
			}
			else
			{
				treeWidget = null;
			}
		}

		[LineNumberTable(new byte[] { 159, 133, 130, 110, 105, 106 })]
		public virtual void mouseDoubleClick(MouseEvent e)
		{
			TreeCellLocation treeCellLocation = new TreeCellLocation(treeWidget, e);
			if (treeCellLocation.isValid())
			{
				mouseDoubleClick(treeCellLocation);
			}
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 110, 105, 106 })]
		public virtual void mouseDown(MouseEvent e)
		{
			TreeCellLocation treeCellLocation = new TreeCellLocation(treeWidget, e);
			if (treeCellLocation.isValid())
			{
				mouseDown(treeCellLocation);
			}
		}

		[LineNumberTable(new byte[] { 159, 130, 130, 110, 117 })]
		public virtual void mouseMove(MouseEvent e)
		{
			TreeCellLocation treeCellLocation = new TreeCellLocation(treeWidget, e);
			// Passing null when the pointer is outside any cell lets a subclass clear hover state.
			mouseMove((!treeCellLocation.isValid()) ? null : treeCellLocation);
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 162, 110, 105, 106, 106, 106, 106
		})]
		public virtual void mouseUp(MouseEvent e)
		{
			// Clicks are reported on release: button 3 goes to rightClick, button 1 to leftClick,
			// and other buttons are ignored.
			TreeCellLocation treeCellLocation = new TreeCellLocation(treeWidget, e);
			if (treeCellLocation.isValid())
			{
				if (e.button == 3)
				{
					rightClick(treeCellLocation);
				}
				else if (e.button == 1)
				{
					leftClick(treeCellLocation);
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 110, 109, 143 })]
		protected internal override void disposeInternal()
		{
			// Listeners are removed only while the tree is still alive.
			if (JUIUtil.notDisposed(treeWidget))
			{
				treeWidget.removeMouseMoveListener(this);
				treeWidget.removeMouseListener(this);
			}
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal Tree tree
		{
			[HideFromJava]
			get
			{
				return treeWidget;
			}
			[HideFromJava]
			private set
			{
				treeWidget = value;
			}
		}
	}
}
