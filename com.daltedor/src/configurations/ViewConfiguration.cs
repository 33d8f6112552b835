using com.daltedor.settings;

namespace com.daltedor.configurations
{
    /// <summary>
    /// Settings for how libraries, views and site lists are shown. Each public static readonly field
    /// is one named setting.
    /// </summary>
    public class ViewConfiguration : BaseConfigurationElement<ViewConfiguration>
    {
        /// <summary>
        /// Subscribes the listener's OnChange to the shared Change event; registering a listener twice
        /// makes it receive each change twice.
        /// </summary>
        public static void addHandler(ISettingChangeListener handler)
        {
            ViewConfiguration.Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            ViewConfiguration.Change -= handler.OnChange;
        }

        public static readonly ViewConfiguration UseDefaultView = Create("UseDefaultView", true).Cache();

        public static readonly ViewConfiguration UseRawViews = Create("UseRawViews", false).Cache();

        public static readonly ViewConfiguration SupportCreateView = Create("SupportCreateView", true).Cache();

        public static readonly ViewConfiguration SortViewAlphabetically = Create("SortViewAlphabetically", false).Cache();

        /// <summary>Number of items one page of a view or a recent-items view asks for.</summary>
        public static readonly ViewConfiguration ViewPageSize = Create("ViewPageSize", 30L).Cache();

        public static readonly ViewConfiguration LoadItemsByDateModified = Create("LoadItemsByDateModified", false).Cache();

        /// <summary>Most items the sidebar keeps in its cache of listed folders.</summary>
        public static readonly ViewConfiguration MaxCachedItems = Create("MaxCachedItems", 500L).Cache();

        public static readonly ViewConfiguration ShowItemCounterFields = Create("ShowItemCounterFields", false).Cache();

        public static readonly ViewConfiguration ShowGroupFieldName = Create("ShowGroupFieldName", false).Cache();

        public static readonly ViewConfiguration ExcludeFoldersFromEmptyGroup = Create("ExcludeFoldersFromEmptyGroup", false).Cache();

        /// <summary>Order of the SharePoint sites list: 1 ascending, 0 as added, -1 descending; empty until first set.</summary>
        public static readonly ViewConfiguration SharePointSitesViewOrder = Create("SharePointSitesViewOrder").Cache();

        /// <summary>Order of the Teams list, read like SharePointSitesViewOrder.</summary>
        public static readonly ViewConfiguration TeamsViewOrder = Create("TeamsViewOrder").Cache();

        public static readonly ViewConfiguration TermSetPickupDialog = Create("TermSetPickupDialog", true).Cache();

        public static readonly ViewConfiguration UseChoiceFormatAttribute = Create("UseChoiceFormatAttribute", false).Cache();

        public static readonly ViewConfiguration CreatedByColumnValuesDelimiter = Create("CreatedByColumnValuesDelimiter", ";").Cache();

        /// <summary>Time zone id (as TimeZoneInfo knows it) in which date-only fields are read; empty reads them as they come.</summary>
        public static readonly ViewConfiguration DateOnlySharePointTimeZone = Create("DateOnlySharePointTimeZone").Cache();

        /// <summary>Names of the date-only fields, separated by ',' or ';'.</summary>
        public static readonly ViewConfiguration DateOnlyFields = Create("DateOnlyFields", "").Cache();

        public static readonly ViewConfiguration DateOnlyUseUtcMidday = Create("DateOnlyUseUtcMidday", false).Cache();

        public static readonly ViewConfiguration DragAndDropFolderWithViews = Create("DragAndDropFolderWithViews", false).Cache();
    }
}
