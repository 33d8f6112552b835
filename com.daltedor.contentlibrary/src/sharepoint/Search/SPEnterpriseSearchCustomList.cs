/*
 * Presents a search hit for a non-library list as a library node whose display properties derive
 * from the list template number fixed in the constructor; unknown keys fall through to
 * SPEnterpriseSearchLibrary.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.Utils;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SPEnterpriseSearchCustomList : SPEnterpriseSearchLibrary
    {
        private string _template = null;

        public SPEnterpriseSearchCustomList(SPEnterpriseSearchResultsLibrary lib, SearchItem item, SPContentClassSupportedLists type)
            : base(lib, item)
        {
            // Stores the enum's numeric value as text, so a type with value 5 gives "ListIcon5"
            // and "ListItemIcon5" below.
            _template = ((int)type).ToString();
        }

        public override string getString(string propName)
        {
            switch (propName)
            {
                case "library.FieldsServerType": return "SharePoint";
                // Both upload kinds are reported as disallowed, and the node is reported as not a
                // container.
                case "folder.NoFileUpload":
                case "folder.NoFolderUpload": return Boolean.TrueString;
                case "library.LibraryIcon": return "ListIcon" + _template;
                case "library.sp.ItemIcon": return "ListItemIcon" + _template;
                case "library.ListType": return SPListTemplateTypeHandler.toName(_template);
                case "library.ListDisplayName": return SPListTemplateTypeHandler.toDisplayName(_template);
                case "library.ListTemplate": return _template;
                case "searchnode.IsContainer": return Boolean.FalseString;
                default: return base.getString(propName);
            }
        }
    }
}
