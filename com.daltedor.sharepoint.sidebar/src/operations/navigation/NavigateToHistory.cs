/*
 * Replays one entry of the sidebar's navigation history, looked up by cursor in the shorter
 * constructor. A cursor of -1 navigates the item without moving the history cursor or setting the
 * navigating-history flag. A null item gives a "connecting" task name and makes run return right
 * after base.run.
 */
using ikvm.@internal;
using java.lang;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public class NavigateToHistory : BaseNavigateOperation
	{
		internal int _cursor;

		private IHistoryItem _historyItem;

		public NavigateToHistory(SideBarViewPart sidebar, int cursor)
			: this(sidebar, cursor, sidebar.getModel().getNavigationHistory().get(cursor))
		{
		}

		public NavigateToHistory(SideBarViewPart sidebar, int cursor, IHistoryItem histItem
			)
			: base(GetName(histItem), sidebar, 4, histItem is DocumentsHistoryItem)
		{
			this._cursor = cursor;
			this._historyItem = histItem;
		}

		private static string GetName(IHistoryItem item)
		{
			if (item == null)
			{
				return SideBarMessages.ConnectingToSite;
			}
			return JTextUtil.format(SideBarMessages.NavigateToLocationTaskName, item.getTitle
				());
		}

		/// <exception cref="java.lang.Throwable"/>
		protected internal override void run()
		{
			base.run();
			if (this._historyItem == null)
			{
				return;
			}
			// -1 skips both moving the cursor and setting the flag.
			if (this._cursor != -1)
			{
				this._sidebar.getModel().getNavigationHistory().setCursor(this._cursor);
				this.getSidebar().setNavigatingHistory(true);
			}
			try
			{
				this._historyItem.navigate(this._sidebar, this.getMonitor());
			}
			finally
			{
				// The flag is cleared in finally, so it is reset even if navigate throws.
				if (this._cursor != -1)
				{
					this.getSidebar().setNavigatingHistory(false);
				}
			}
		}
	}
}
