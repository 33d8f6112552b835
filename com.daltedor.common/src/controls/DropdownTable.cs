/*
 * Shows a popup shell that holds a single-selection table and acts as a dropdown list. The
 * constructor registers one listener on the table for key-down, mouse-up and focus-out, and
 * setVisible adds it for PaintItem; every event goes through tableEvent. Showing the popup sizes
 * the table to at most visibleItemsCount rows and keeps it inside the parent's monitor. It then
 * places the shell, shows it and focuses the table. Items are flagged through setData keys as
 * separators, which get a line painted under them, or as disabled, which cannot be chosen.
 * Choosing an enabled item fires Selection on that TableItem and hides the popup.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.common.controls
{
	public class DropdownTable : Shell
	{
		[EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Shell;I)V")]
		[SpecialName]
		internal class TableEventListener : Object, Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DropdownTable owner;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 101 })]
			internal TableEventListener(DropdownTable dt)
			{
				owner = dt;
			}

			[LineNumberTable(39)]
			public virtual void handleEvent(Event @event)
			{
				DropdownTable.dispatchTableEvent(owner, @event);
			}
		}

		private Table table;

		private Listener tableListener;

		/// <summary>
		/// An item with non-null data under this key gets a separator line below it; addSeparator
		/// sets it.
		/// </summary>
		private const string SeparatorKey = "--separator--";

		/// <summary>
		/// Non-null data under this key marks an item disabled; setDropItemEnabled sets or clears
		/// it.
		/// </summary>
		private const string DisabledKey = "--disabled--";

		/// <summary>
		/// Maximum number of rows shown before the table scrolls; 15 unless setVisibleItemsCount
		/// changes it.
		/// </summary>
		private int visibleItemsCount;

		[LineNumberTable(new byte[]
		{
			159, 126, 97, 67, 114, 130, 100, 106, 162, 244,
			69, 116, 180, 109, 121, 143, 122, 134, 127, 10,
			153, 110, 147, 126, 106, 104, 246, 61, 237, 70,
			136, 179, 177, 113, 111, 110, 159, 5, 123, 127,
			5, 127, 5, 110, 174, 157, 105, 100, 118, 127,
			2, 125, 127, 2, 191, 0, 187, 191, 4, 168,
			109
		})]
		public override void setVisible(bool value)
		{
			int show = (value ? 1 : 0);
			// Does nothing when disposed or when the requested state equals the current one;
			// hiding only calls the base class.
			if (!isDisposed() && show != ((getVisible() ? 1 : 0) != 0 ? 1 : 0))
			{
				if (show == 0)
				{
					base.setVisible(show != 0);
					return;
				}
				bool rightToLeft = (getStyle() & SWT.RIGHT_TO_LEFT) != 0;
				// Removing before adding keeps a single PaintItem registration however often the
				// popup is shown.
				table.removeListener(SWT.PaintItem, tableListener);
				table.addListener(SWT.PaintItem, tableListener);
				int rows = table.getItemCount();
				// An empty table still reserves visibleItemsCount rows; e.g. with a limit of 15,
				// 40 items give 15 rows and 3 items give 3.
				rows = ((rows != 0) ? Math.min(visibleItemsCount, rows) : visibleItemsCount);
				int tableHeight = table.getItemHeight() * rows;
				int extraPixel = ((table.getItemCount() > visibleItemsCount) ? 0 : 1);
				tableHeight += extraPixel;
				// When a horizontal bar exists but is hidden, its height is taken off the
				// requested table height.
				if (rows <= visibleItemsCount && table.getHorizontalBar() != null && !table.getHorizontalBar().isVisible())
				{
					tableHeight -= table.getHorizontalBar().getSize().y;
				}
				// Adds a column when there is none, so that pack can measure the content width.
				if (table.getColumnCount() == 0)
				{
					new TableColumn(table, SWT.NONE);
				}
				TableColumn[] columns = table.getColumns();
				// Each column is packed to its content but never made narrower than its previous
				// width.
				foreach (TableColumn tableColumn in columns)
				{
					int width = tableColumn.getWidth();
					tableColumn.pack();
					tableColumn.setWidth(Math.max(width, tableColumn.getWidth()));
				}
				getDisplay();
				// The parent's monitor client area bounds both the popup's size and its position.
				Rectangle clientArea = getParent().getMonitor().getClientArea();
				Point point = table.computeSize(SWT.DEFAULT, tableHeight, false);
				// A table wider than the monitor is cut to its width, and room is added for the
				// horizontal scroll bar that will appear.
				if (point.x > clientArea.width)
				{
					point.x = clientArea.width;
					if (table.getHorizontalBar() != null)
					{
						point.y += table.getHorizontalBar().getSize().y;
					}
				}
				point.y = Math.min(point.y, clientArea.height);
				// When the computed height exceeds the rows' item height, the width is reduced by
				// the vertical bar's width.
				if (point.y > table.getItemHeight() * rows && table.getVerticalBar() != null)
				{
					point.x -= table.getVerticalBar().getSize().x;
				}
				table.setSize(point);
				// The table sits at (1,1) and the shell is 3 pixels wider and 4 taller, less the
				// extra pixel, leaving a border around the table.
				table.setLocation(1, 1);
				Point shellSize = new Point(point.x + 3, point.y + 4 - extraPixel);
				Point location = getLocation();
				// In right-to-left mode the current location is treated as the right edge, so the
				// shell moves left by its own width.
				if (rightToLeft)
				{
					location.x -= shellSize.x;
				}
				// A popup that would run past the monitor's bottom is moved above its location,
				// but never to a negative y.
				if (location.y + shellSize.y > clientArea.y + clientArea.height)
				{
					location.y = Math.max(0, location.y - shellSize.y);
				}
				// A popup that would run past the right edge is shifted left, then held at or
				// right of the client area's left edge.
				if (location.x + shellSize.x > clientArea.x + clientArea.width)
				{
					location.x = clientArea.x + clientArea.width - shellSize.x;
				}
				location.x = Math.max(location.x, clientArea.x);
				setBounds(location.x, location.y, shellSize.x, shellSize.y);
				base.setVisible(true);
				// Focus goes to the table so that its key and focus-out handlers receive the
				// user's input.
				table.setFocus();
			}
		}

		[LineNumberTable(new byte[] { 159, 91, 162, 109, 101, 130, 110, 105, 130, 103, 109, 109, 109, 104, 106, 109, 106 })]
		private void fireItemSelectionEvent(Event @event)
		{
			int selectionIndex = table.getSelectionIndex();
			if (selectionIndex == -1)
			{
				return;
			}
			TableItem tableItem = table.getItem(selectionIndex);
			if (isDropItemEnabled(tableItem))
			{
				Event @event2 = new Event();
				@event2.time = @event.time;
				@event2.stateMask = @event.stateMask;
				@event2.doit = @event.doit;
				@event2.data = tableItem;
				tableItem.notifyListeners(SWT.Selection, @event2);
				@event.doit = @event2.doit;
				setVisible(false);
			}
		}

		[LineNumberTable(new byte[] { 159, 99, 98, 109, 168, 109, 118, 101, 103, 104, 124, 104, 199, 104, 116, 114, 116 })]
		private void paintSeparator(Widget item, Event @event)
		{
			Rectangle clientArea = table.getClientArea();
			GC gC = @event.gc;
			int columnCount = table.getColumnCount();
			// Extends the clip from the item's x to the client area's right edge, starting one
			// pixel above the item, so the line can span the full width.
			int clipWidth = clientArea.x + clientArea.width - @event.x;
			if (clipWidth > 0)
			{
				Region region = new Region();
				gC.getClipping(region);
				region.add(@event.x, @event.y - 1, clipWidth, @event.height);
				gC.setClipping(region);
				region.dispose();
			}
			gC.setLineStyle(SWT.LINE_SOLID);
			gC.setForeground(getDisplay().getSystemColor(SWT.COLOR_WIDGET_LIGHT_SHADOW));
			// The separator is a one-pixel line on the item's bottom row across the whole client
			// width.
			int lineY = @event.y + @event.height - 1;
			gC.drawLine(0, lineY, clientArea.width, lineY);
		}

		[LineNumberTable(196)]
		public static bool isDropItemEnabled(TableItem item)
		{
			return item.getData("--disabled--") == null;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 130, 159, 12, 104, 134, 106, 104, 131,
			107, 104, 136, 107, 104, 131, 123, 176
		})]
		private void tableEvent(Event @event)
		{
			// Escape hides the popup and cancels the key, Enter or a left-button release selects,
			// losing focus hides, and PaintItem draws separators.
			switch (@event.type)
			{
			case SWT.KeyDown:
				if (@event.character == '\u001b')
				{
					setVisible(false);
					@event.doit = false;
				}
				if (@event.character == '\r')
				{
					fireItemSelectionEvent(@event);
				}
				break;
			case SWT.MouseUp:
				if (@event.button == 1)
				{
					fireItemSelectionEvent(@event);
				}
				break;
			case SWT.FocusOut:
				setVisible(false);
				break;
			case SWT.PaintItem:
				if (@event.item != null && @event.item.getData("--separator--") != null)
				{
					paintSeparator(@event.item, @event);
				}
				break;
			}
		}

		/// <summary>
		/// Left empty so that this Shell subclass is allowed; SWT's check would otherwise reject
		/// it.
		/// </summary>
		[LineNumberTable(32)]
		protected internal override void checkSubclass()
		{
		}

		[LineNumberTable(new byte[] { 159, 133, 66, 235, 58, 233, 71, 114, 141, 113, 117, 113, 52, 140, 111 })]
		public DropdownTable(Shell parent, int style)
			: base(parent, style)
		{
			visibleItemsCount = 15;
			table = new Table(this, SWT.SINGLE | SWT.FULL_SELECTION);
			tableListener = new TableEventListener(this);
			table.setBackground(JUIUtil.getAppBackground());
			// These are SWT.MouseUp, SWT.KeyDown and SWT.FocusOut; PaintItem is registered in
			// setVisible.
			int[] array = new int[3] { 4, 1, 16 };
			for (int i = 0; i < array.Length; i++)
			{
				int eventType = array[i];
				table.addListener(eventType, tableListener);
			}
			table.setLinesVisible(false);
		}

		[LineNumberTable(49)]
		public virtual Table getTable()
		{
			return table;
		}

		[LineNumberTable(new byte[] { 159, 129, 130, 104 })]
		public virtual void setVisibleItemsCount(int count)
		{
			// Not validated; it takes effect the next time the popup is shown.
			visibleItemsCount = count;
		}

		[LineNumberTable(new byte[] { 159, 128, 162, 111, 127, 11 })]
		public virtual void addSeparator()
		{
			// Marks the last existing item, so call it after adding the item the line should
			// follow; with no items it does nothing.
			if (table.getItemCount() > 0)
			{
				table.getItem(table.getItemCount() - 1).setData("--separator--", Boolean.TRUE);
			}
		}

		[LineNumberTable(new byte[] { 159, 92, 97, 67, 121 })]
		public static void setDropItemEnabled(TableItem item, bool value)
		{
			// Passing false stores Boolean.TRUE under the disabled key; passing true clears it.
			item.setData("--disabled--", ((!value) ? Boolean.TRUE : null));
		}

		[LineNumberTable(144)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void dispatchTableEvent(DropdownTable dt, Event e)
		{
			dt.tableEvent(e);
		}
	}
}
