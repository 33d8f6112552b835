namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Kind of a sidebar entry. The declaration order is the order in which entries of different
	/// kinds are listed (sites before libraries, folders before documents).
	/// </summary>
	[System.Serializable]
	public sealed class ViewItemType : java.lang.Enum
	{
		public static readonly ViewItemType SharePointSites;
		public static readonly ViewItemType Office365Teams;
		public static readonly ViewItemType Office365Groups;
		public static readonly ViewItemType Favorites;
		public static readonly ViewItemType RecentLocations;
		public static readonly ViewItemType TYPE_FAVORITE_FOLDER;
		public static readonly ViewItemType TYPE_FAVORITE;
		public static readonly ViewItemType Site;
		public static readonly ViewItemType Live;
		public static readonly ViewItemType VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE;
		public static readonly ViewItemType OFFLINE_SITE;
		public static readonly ViewItemType ONEDRIVE;
		public static readonly ViewItemType NEW_SKY_DRIVE_OFFLINE_ROOT;
		public static readonly ViewItemType Library;
		public static readonly ViewItemType CustomList;
		public static readonly ViewItemType OFFLINE_LIBRARY;
		public static readonly ViewItemType Group;
		public static readonly ViewItemType Folder;
		public static readonly ViewItemType TYPE_DOCUMENT_SET;
		public static readonly ViewItemType Document;
		public static readonly ViewItemType ContentLink;
		public static readonly ViewItemType BrowseUp;
		public static readonly ViewItemType error;
		public static readonly ViewItemType count;

		private static readonly ViewItemType[] allValues;

		static ViewItemType()
		{
			SharePointSites = new ViewItemType("SharePointSites", 0, false);
			Office365Teams = new ViewItemType("Office365Teams", 1, false);
			Office365Groups = new ViewItemType("Office365Groups", 2, false);
			Favorites = new ViewItemType("Favorites", 3, false);
			RecentLocations = new ViewItemType("RecentLocations", 4, false);
			TYPE_FAVORITE_FOLDER = new ViewItemType("TYPE_FAVORITE_FOLDER", 5, true);
			TYPE_FAVORITE = new ViewItemType("TYPE_FAVORITE", 6, true);
			Site = new ViewItemType("Site", 7, true);
			Live = new ViewItemType("Live", 8, true);
			VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE = new ViewItemType("VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE", 9, false);
			OFFLINE_SITE = new ViewItemType("OFFLINE_SITE", 10, true);
			ONEDRIVE = new ViewItemType("ONEDRIVE", 11, true);
			NEW_SKY_DRIVE_OFFLINE_ROOT = new ViewItemType("NEW_SKY_DRIVE_OFFLINE_ROOT", 12, true);
			Library = new ViewItemType("Library", 13, true);
			CustomList = new ViewItemType("CustomList", 14, true);
			OFFLINE_LIBRARY = new ViewItemType("OFFLINE_LIBRARY", 15, true);
			Group = new ViewItemType("Group", 16, false);
			Folder = new ViewItemType("Folder", 17, true);
			TYPE_DOCUMENT_SET = new ViewItemType("TYPE_DOCUMENT_SET", 18, true);
			Document = new ViewItemType("Document", 19, true);
			ContentLink = new ViewItemType("ContentLink", 20, false);
			BrowseUp = new ViewItemType("BrowseUp", 21, false);
			error = new ViewItemType("error", 22, false);
			count = new ViewItemType("count", 23, false);
			allValues = new ViewItemType[] { SharePointSites, Office365Teams, Office365Groups, Favorites, RecentLocations, TYPE_FAVORITE_FOLDER, TYPE_FAVORITE, Site, Live, VIEW_ITEM_TYPE_SITES_UNASSOCIATED_SITE, OFFLINE_SITE, ONEDRIVE, NEW_SKY_DRIVE_OFFLINE_ROOT, Library, CustomList, OFFLINE_LIBRARY, Group, Folder, TYPE_DOCUMENT_SET, Document, ContentLink, BrowseUp, error, count };
		}

		private readonly bool _announceType;

		private ViewItemType(string name, int ordinal, bool announceType) : base(name, ordinal)
		{
			_announceType = announceType;
		}

		/// <summary>
		/// Whether screen readers hear the kind of the entry before its text (for sites,
		/// libraries, folders, documents and favourites).
		/// </summary>
		public bool getAnnounceType()
		{
			return _announceType;
		}

		public static ViewItemType[] values()
		{
			return (ViewItemType[])allValues.Clone();
		}

		public static ViewItemType valueOf(string name)
		{
			return (ViewItemType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ViewItemType>.Value, name);
		}
	}
}
