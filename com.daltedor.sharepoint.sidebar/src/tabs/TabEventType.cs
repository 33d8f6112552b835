namespace com.daltedor.sharepoint.sidebar.tabs
{
	[System.Serializable]
	public sealed class TabEventType : java.lang.Enum
	{
		public static readonly TabEventType Selected = new TabEventType("Selected", 0);
		public static readonly TabEventType TabActivated = new TabEventType("TabActivated", 1);
		public static readonly TabEventType SIDEBAR_ACTIVATED = new TabEventType("SIDEBAR_ACTIVATED", 2);
		public static readonly TabEventType ITEM_LOAD_STARTED = new TabEventType("ITEM_LOAD_STARTED", 3);
		public static readonly TabEventType ITEM_LOADING_COMPLETED = new TabEventType("ITEM_LOADING_COMPLETED", 4);
		public static readonly TabEventType ITEM_LOAD_FAILED = new TabEventType("ITEM_LOAD_FAILED", 5);
		public static readonly TabEventType ITEM_SELECTED = new TabEventType("ITEM_SELECTED", 6);
		public static readonly TabEventType ITEM_UNSELECTED = new TabEventType("ITEM_UNSELECTED", 7);
		public static readonly TabEventType TAB_DISPOSED = new TabEventType("TAB_DISPOSED", 8);

		private TabEventType(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		public static TabEventType[] values()
		{
			return new TabEventType[] { Selected, TabActivated, SIDEBAR_ACTIVATED, ITEM_LOAD_STARTED, ITEM_LOADING_COMPLETED, ITEM_LOAD_FAILED, ITEM_SELECTED, ITEM_UNSELECTED, TAB_DISPOSED };
		}
	}
}
