/*
 * Adapts the base library for custom lists by answering property queries with fixed upload and
 * sync flags or with icon, type and display names derived from the server template, and handing
 * every other property to the base class. Metadata updates go through the web service, and a
 * settings predicate picks the fields that take part in list queries.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPCustomList : SPLibrary, CustomList
    {
        public SPCustomList(string id, SPSite site, string sitePrefix, string listName, string description,
            string path, string serverTemplate, string baseType, UInt64 flags) :
            base(id, site, sitePrefix, listName, description, path, serverTemplate, baseType, flags)
        {
        }

        public override bool useWebServiceToUpdateMetadata
        {
            get{ return true;} 
        }

        public override bool isIncludedInQuery(metadata.FieldDefinition field)
        {
            // Whether a field joins a list query is decided by the settings predicate, applied
            // through the shared containment helper.
            return SPLibraryBase.isFieldContained(field, n => Properties.Settings.Default.IsFieldIncludedInListQuery(n));
        }

        public override string getString(string propName)
        {
            switch (propName)
            {
                case "library.ImplicitNewTemplates":
                    return Boolean.FalseString;
                case "library.settings.StrictViewFields":
                case "folder.NoFileUpload":
                case "folder.NoFolderUpload":
                    return Boolean.TrueString;
                case "library.LibraryIcon":
                    // The two icon names join a fixed prefix to the template mapped by
                    // toSupportedTemplate, while the list type and display name are looked up from
                    // the raw _serverTemplate field.
                    return ("ListIcon" + SPListTemplateTypeHandler.toSupportedTemplate(getServerTemplate()));
                case "library.sp.ItemIcon":
                    return "ListItemIcon" + SPListTemplateTypeHandler.toSupportedTemplate(getServerTemplate());
                case "library.ListType":
                    return SPListTemplateTypeHandler.toName(_serverTemplate);
                case "library.ListDisplayName":
                    return SPListTemplateTypeHandler.toDisplayName(_serverTemplate);
                case "library.ListTemplate":
                    return getServerTemplate();
                case "library.SupportsOfflineLibrarySync":
                    return Boolean.FalseString;
                default:
                    // Any property not named above gets the base library's answer.
                    return base.getString(propName);
            }
        }
        
    }

}
