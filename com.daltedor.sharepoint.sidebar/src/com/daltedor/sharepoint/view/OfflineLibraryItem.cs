/*
 * Sidebar view item for an offline content library that adds a "--LastSync--" column, picks its
 * view type from the library's class and adds the sync time to its tooltip. The column's sort
 * value and its display text both come from the library's last sync time. Other columns are
 * handled by the base item.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint.offline;

namespace com.daltedor.sharepoint.view
{
	public class OfflineLibraryItem : LibraryItem
	{
		public OfflineLibraryItem(ContentLibrary lib, ISiteConfiguration configuration) : base(lib, configuration)
		{
		}
		
		protected internal override IComparable getComparableValueForBaseColumns(string columnName)
		{
			if ("--LastSync--".Equals(columnName))
			{
				// Sorting passes false to getLastSync while display text passes true, so the two
				// paths can read the sync time differently.
				object lastSync = getLibrary().getLastSync(false);
				// With no recorded sync the sort value is null rather than a wrapped date.
				return lastSync != null?new ViewItem.DateTimeComparable(lastSync):null;
			}
			else
			{
				return base.getComparableValueForBaseColumns(columnName);
			}
		}
		
		public override ViewItemType getType()
		{
			if (getLibrary() is SPOfflineLibrarySkyDrivePro)
			{
				return ViewItemType.NEW_SKY_DRIVE_OFFLINE_ROOT;
			}
			else
			{
				return ViewItemType.OFFLINE_LIBRARY;
			}
		}
		
		public override IComparable getComparableValueForColumn(string columnName, string fieldName)
		{
			// fieldName is ignored, so every column, including "--LastSync--", is sorted through
			// the base-column lookup above.
			return getComparableValueForBaseColumns(columnName);
		}
		
		protected internal override string getValueForColumn(string columnName)
		{
			if ("--LastSync--".Equals(columnName))
			{
				object lastSync = getLibrary().getLastSync(true);
				return lastSync == null?null:DateTimeConverter.formatDate(lastSync);
			}
			else
			{
				return base.getValueForColumn(columnName);
			}
		}
		
		protected internal override string protectedGetTooltipText(bool refresh)
		{
			string lastSync = getLastSync(refresh);
			// The second tooltip line is added only when the sync text is non-empty, so an
			// unsynced library shows just its name.
			if (JTextUtil.notEmpty(lastSync))
			{
				return (new System.Text.StringBuilder(JTextUtil.format(_tooltipPattern, new object[] { getName() }))).Append("\n").Append(JTextUtil.format(SideBarMessages.LastSyncTime, new object[] { lastSync })).ToString();
			}
			else
			{
				return JTextUtil.format(_tooltipPattern, new object[] { getName() });
			}
		}
	}
}
