/*
 * Reads a SharePoint site's list collection through the Lists web service and turns the lists that
 * are not hidden and pass the configured filters into SPLibrary objects. GetLibraries walks each
 * soap:List node and decides inclusion from the server template, the base type, the catalog flag
 * and the name or path filters. It derives the library path with ExtractLibraryPath and passes the
 * attributes to CreateSpLibrary, which picks the calendar, custom list or plain library type.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Xml;

using com.daltedor.contentlibrary.Properties;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.log;

using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.sharepoint.Utils;


namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    ///     produces site libraries.
    /// </summary>
    internal class SPSiteLibProducer
    {
        /// <summary>
        /// Bit tested against a list's Flags attribute; lists with it set are dropped only when
        /// SidebarConfiguration.ShowCatalogLibraries is false.
        /// </summary>
        public const int ExcludedLibraryFlags = 16;
        /// <summary>
        /// Template numbers are formatted as decimal strings so they compare directly with the
        /// ServerTemplate attribute text.
        /// </summary>
        public static readonly String[] DocumentLibraryTemplates = new String[]
        	{
			SPListTemplateType.DocumentLibrary.ToString("d"),
        	SPListTemplateType.PictureLibrary.ToString("d")
        	};

        public static readonly string CalendarLibraryTemplate =  SPListTemplateType.Events.ToString("d");
        public static readonly string CustomListTemplate = SPListTemplateType.GenericList.ToString("d");
        
        private SPSite _site;

        internal SPSite Site
        {
            get { return _site; }
        }


        internal SPSiteLibProducer(SPSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Returns the items of from that do not occur in vals, keeping their order and any
        /// repeats; matching is exact and case-sensitive. Example: from {a, b, a, c} and vals {a}
        /// give {b, c}.
        /// </summary>
        internal string[] RemoveFrom(string[] from, string[] vals)
        {
            ArrayList saved = new ArrayList();
            foreach (string v in from)
            {
                if (Array.IndexOf(vals, v) == -1)
                    saved.Add(v);
            }
            return (string[])saved.ToArray(typeof(String));
        }

        /// <summary>
        /// Case-insensitive title and path matchers, used as Array.Exists predicates against the
        /// exclusion filter list.
        /// </summary>
        private sealed class ListEntry
        {
            public String libName;
            public string path;
            public bool MatchesName(string f)
            {
                return CultureUtils.EqualsIgnoreCase(f, libName);
            }
            public bool MatchesPath(string f)
            {
                return CultureUtils.EqualsIgnoreCase(f, path);
            }
        };

        // Use getLibraries(true) for CALENDAR LISTS ONLY.
        internal ArrayList GetLibraries(bool calendarOnly, bool allowFilters)
        {
            // Returns one SPLibrary per included list, in the order the service reports them;
            // allowFilters turns on the name and path exclusion filter.
            try 
            {
                SharePointConnection connection = Site.getConnection(true);

                XmlNode naked = connection.Lists.GetListCollection();
                XmlNodeList node = SPXmlUtils.SelectNodes(naked, "//soap:List", "soap");
                ArrayList libs = new ArrayList();
                ListEntry list;
                foreach (XmlNode nd in node)
                {
                    list = new ListEntry();

                    if (SPUtils.IsTrue(SPXmlUtils.GetAttributeValue(nd, "Hidden")))
                        continue;

                    list.libName = SPXmlUtils.GetAttributeValue(nd, "Title");

                    string baseTypeStr = SPXmlUtils.GetAttributeValue(nd, "BaseType");
                    ulong flags = GetFlags(nd);

                    string serverTemplate = SPXmlUtils.GetAttributeValue(nd, "ServerTemplate");
                    // should we create as library, calendar?
                    bool includeLib;
                    if (calendarOnly)
                    {
                        includeLib = serverTemplate == CalendarLibraryTemplate;
                    }
                    else
                    {
                        // The == binds tighter than ??, so when IsLibraryTemplateIncluded returns
                        // null the list is included only if BaseType is "1"; for example, no
                        // setting for the template and BaseType 0 gives false.
                        includeLib = Settings.Default.IsLibraryTemplateIncluded(serverTemplate) ?? "1" == baseTypeStr;
                    }

                    // Because of &=, the catalog and name checks can only exclude a list and never
                    // include it again.
                    if (SidebarConfiguration.ShowCatalogLibraries.isFalse())
                        includeLib &= 0 == (ExcludedLibraryFlags & flags);

                    // The filter property is cast to a string array and is read again for every
                    // list node.
                    object nameFilters = allowFilters
                        ? Site.getFactoryProperties().getProperty("config.site.ExcludeLibraryByNameFilter")
                        : null;
                    if (nameFilters != null)
                        includeLib &= !Array.Exists((string[])nameFilters, list.MatchesName);

                    // verify that this library type is allowed to be added
                    Logger.Debug("library {0}, ServerTemplate {1} includeLib {2} ", list.libName, serverTemplate, includeLib);
                    if (!includeLib)
                    {
                        continue;
                    }
                    // The path is computed only for lists still included, and it is null when the
                    // default view URL is not under the web URL.
                    list.path = ExtractLibraryPath(SPXmlUtils.GetAttributeValue(nd, "DefaultViewUrl"),
                        SPXmlUtils.GetAttributeValue(nd, "WebFullUrl"));

                    // The same filter array is matched against the path as well as the title.
                    if (nameFilters != null && Array.Exists((string[])nameFilters, list.MatchesPath))
                        continue;


                    string id = SPXmlUtils.GetAttributeValue(nd, "ID");
                    string description = SPXmlUtils.GetAttributeValue(nd, "Description");

                    Logger.Debug("add library '{0}' ID='{1}' path='{2}'", list.libName, id, list.path);
                    libs.Add(CreateSpLibrary(id, Site, Site.SitePrefix, list.libName, description,
                        list.path, serverTemplate, baseTypeStr, flags));
                }

                return libs;
            }
            catch (SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
        }

        internal static SPLibrary CreateSpLibrary(string id, SPSite site, string sitePrefix, string listName,
            string listDescription, string path, string serverTemplate, string baseType, ulong flags)
        {
            // The calendar template is checked first. Otherwise a list whose BaseType is not "1"
            // and whose template is neither document nor picture library becomes SPCustomList, and
            // everything else becomes SPLibrary. Example: BaseType 0 with template 100 gives
            // SPCustomList, and BaseType 1 with any non-calendar template gives SPLibrary.
            if (serverTemplate == CalendarLibraryTemplate)
                return new SPCalendarLibrary(id, site, sitePrefix, listName, listDescription, path, serverTemplate,
                   baseType, flags);
            else 
                if (baseType != "1" && System.Array.IndexOf(DocumentLibraryTemplates, serverTemplate) == -1)
                return new SPCustomList(id, site, sitePrefix, listName, listDescription, path, serverTemplate,
                   baseType, flags);
            else
                return new SPLibrary(id, site, sitePrefix, listName, listDescription, path, serverTemplate,
                  baseType, flags);
        }


        private ulong GetFlags(XmlNode nd)
        {            
            string flagsStr = SPXmlUtils.GetAttributeValue(nd, "Flags");
			ulong flags = 0;
			// The success result is ignored; callers get whatever value InvTryParse leaves in
			// flags.
			CultureUtils.InvTryParse(flagsStr, out flags);

            return flags;
        }

        /// <summary>
        /// Parse the provided View URL to determine the relative path of the library.
        /// </summary>
        /// <param name="dfltViewUrl">View URL for a list already parsed of GUID/siteurl string.</param>
        /// <param name="siteUrl">Current site URL.</param>
        /// <returns>Under host relative path of library or null if URL and site URL don't match.</returns>
        /// <remarks>Currently this works if your libraries are Path-based and not subsites.
        /// If you use subsites your paths will look awful.
        /// </remarks>
        public static string ExtractLibraryPath(string dfltViewUrl, string siteUrl)
        {
            if(!WebHelpers.urlStartsWith(dfltViewUrl, siteUrl))
                return null;

            // Example: with site URL S and view URL S/Shared Documents/Forms/AllItems.aspx, this
            // leaves Shared Documents/Forms/AllItems.aspx. The last segment is dropped, and so is
            // a Forms segment just before it, giving Shared Documents; Lists/Tasks/AllItems.aspx
            // gives Lists/Tasks.
            string str = dfltViewUrl.Substring(siteUrl.TrimEnd('/').Length).TrimStart('/');
            string[] ar = str.Split('/');

            int idxToLimit = ar.Length - 2;
            // A single remaining segment, or only Forms followed by a page, leaves nothing to
            // return, so the result is null.
            if (idxToLimit < 0)
                return null;
            if (ar[idxToLimit] == "Forms")
                idxToLimit--;
            if (idxToLimit < 0)
                return null;

            return string.Join("/", ar, 0, idxToLimit + 1);
        }
	}
}
