namespace com.daltedor.sharepoint.sidebar.controls
{
	using SWT = org.eclipse.swt.SWT;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;
	using ScrollBar = org.eclipse.swt.widgets.ScrollBar;
	using Tree = org.eclipse.swt.widgets.Tree;
	using TreeColumn = org.eclipse.swt.widgets.TreeColumn;

	/// <summary>
	/// The documents tree used as a table. Subclasses hear when scrolling is about to move the
	/// top row, and the columns keep their share of the width when the control is resized.
	/// </summary>
	public class TableControl : Tree
	{
		private int _lastWidth = -1;
		private int _lastTopIndex;

		public TableControl(Composite parent, int style) : base(parent, style)
		{
			ScrollBar bar = getVerticalBar();
			if (bar != null)
			{
				bar.addListener(SWT.Selection, new ScrollListener(this));
			}
			addListener(SWT.MouseWheel, new ScrollListener(this));
		}

		protected internal override void checkSubclass()
		{
		}

		/// <summary>Called before the top row changes from oldTopIndex to newTopIndex.</summary>
		protected internal virtual void topIndexWillChange(int oldTopIndex, int newTopIndex)
		{
		}

		/// <summary>Number of rows that fit in the visible area.</summary>
		public virtual int getVisibleItemCount()
		{
			int height = getItemHeight();
			return height <= 0 ? 0 : System.Math.Max(0, getClientArea().height - getHeaderHeight()) / height;
		}

		internal virtual void onScroll()
		{
			int top = getTopItem() == null ? 0 : indexOf(getTopItem());
			if (top != _lastTopIndex)
			{
				topIndexWillChange(_lastTopIndex, top);
				_lastTopIndex = top;
			}
		}

		/// <summary>
		/// Scales the resizable columns by the change of the control's width since the last call,
		/// so each keeps its share of the width.
		/// </summary>
		public virtual void columnsChangeWidthProportion()
		{
			int width = getClientArea().width;
			if (_lastWidth > 0 && width > 0 && width != _lastWidth)
			{
				double ratio = (double)width / _lastWidth;
				foreach (TreeColumn column in getColumns())
				{
					if (column.getResizable() && column.getWidth() > 0)
					{
						column.setWidth(System.Math.Max(1, (int)System.Math.Round(column.getWidth() * ratio)));
					}
				}
			}
			if (width > 0)
			{
				_lastWidth = width;
			}
		}

		internal class ScrollListener : java.lang.Object, Listener
		{
			private readonly TableControl _control;

			internal ScrollListener(TableControl control)
			{
				_control = control;
			}

			public virtual void handleEvent(Event e)
			{
				_control.onScroll();
			}
		}
	}
}
