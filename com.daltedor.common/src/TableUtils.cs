/*
 * Static helpers that find the tree column at a point or the table item under the mouse cursor.
 */
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
	public class TableUtils : java.lang.Object
	{
		public static int UNDEFINED_INDEX;

		/// <summary>
		/// Returns the first column whose cell bounds contain (x, y), otherwise UNDEFINED_INDEX.
		/// </summary>
		public static int getColumnIndex(TreeItem item, int x, int y)
		{
			int columnCount = item.getParent().getColumnCount();
			for (int i = 0; i < columnCount; i++)
			{
				if (item.getBounds(i).contains(x, y))
				{
					return i;
				}
			}

			return UNDEFINED_INDEX;
		}

		public static TableItem getItemUnderCursor(Table table)
		{
			Point cursorLocation = table.getDisplay().getCursorLocation();
			// Converts display coordinates to table coordinates, which getItem expects.
			cursorLocation = table.getDisplay().map(null, table, cursorLocation);
			return table.getItem(cursorLocation);
		}

		static TableUtils()
		{
			UNDEFINED_INDEX = -1;
		}
	}
}
