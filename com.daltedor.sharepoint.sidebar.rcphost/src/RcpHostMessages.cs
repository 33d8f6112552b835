using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
	/// <summary>
	/// Localized texts of the standalone window's menus, toolbar and tray icon, filled once when the
	/// class is first used.
	/// </summary>
	public class RcpHostMessages : NLS
	{
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.rcphost.messages";

		public static string ActionBarNoneApplicable;

		public static string MainMenuAlwaysOnTop;

		public static string MainMenuApplication;

		public static string MainMenuClose;

		public static string MainMenuEdit;

		public static string MainMenuFavorites;

		public static string MainMenuFile;

		public static string MainMenuHelp;

		public static string MainMenuNew;

		public static string MainMenuOpenTiledWithNotes;

		public static string MainMenuPreferences;

		public static string MainMenuSendUsageInfo;

		public static string MainMenuSites;

		public static string MainMenuSortBy;

		public static string MainMenuView;

		public static string MainMenuViews;

		public static string SystemTrayExit;

		public static string SystemTrayPreferences;

		public static string SystemTraySharePointDocuments;

		public static string SystemTrayTilewithLotusNotes;

		public static string SystemTrayTooltip;

		public static string SystemTrayUndoTile;

		public static string ToolBarTileDropDown;

		public static string ToolBarTileDropDownTitle;

		static RcpHostMessages()
		{
			// NLS assigns each public static string field the bundle entry whose key equals the
			// field name.
			NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<RcpHostMessages>.Value);
		}

		private RcpHostMessages()
		{
		}
	}
}
