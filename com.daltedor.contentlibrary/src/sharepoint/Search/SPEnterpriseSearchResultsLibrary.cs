/*
 * Turns an array of search hits into a virtual library whose children are site collection, site,
 * library, list, folder, document and item nodes chosen by each hit's content class. Produce
 * builds and sorts these nodes once on first use and caches them, and getChildren returns that
 * cached set. Field definitions combine fixed site name, app icon and path columns with one column
 * per search metadata entry from the site's query manager, and the view factory exposes the base
 * view as the search view.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    /// <summary>
    ///  Search Results shown as a virtual library containing all relevant items grouped by site or Document Library 
    /// Root
    ///   |
    ///   |--Site1
    ///   |    |-DL1
    ///   |    |-DL2
    ///   |    |--- . . .
    ///   |--Site2
    ///        |-DL1
    ///        |-DL2
    ///        |--- . . .
    ///  
    /// </summary>
    class SPEnterpriseSearchResultsLibrary : SPVirtualBaseLibrary
    {
        private const string MYNAME = "SharePoint Enterprise Search Results Virtual Library";
        private readonly IPropertiesBase _props;
        private readonly SearchItem[] _searchItems;
        /// <summary>
        /// Null until the first Produce call, then the sorted node list reused by every later call.
        /// </summary>
        private List<ContentNode> _producedItems;
        private readonly string _queryUrl;
        
        public string QueryUrl { get { return _queryUrl; } }

        public SPEnterpriseSearchResultsLibrary(SPSite site, string queryUrl, SearchItem[] searchNodes, IPropertiesBase props)
            : base(site)
        {
            _props = props;
            _queryUrl = queryUrl;
            _searchItems = searchNodes;
            _producedItems = null;
        }

        public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            ContentNode[] items = Produce();
            return new AllChildren(items);
        }
        
        public override string getTitle() { return getName(); }

        public override string getName() { return MYNAME; }
        
        /// <summary>
        /// Title and id both equal the fixed name, so every instance shares the same id.
        /// </summary>
        public override string getId() { return getName(); }

        public override string getUrl() { return _site.getUrl(); }

        public override string getAccessUrl() { return _site.getAccessUrl(); }

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                case "library.IsSearchResultsLibrary":
                case "node.UrlBasedBreadCrumb":
                    return Boolean.TrueString;
                default:
                    return base.getString(propertyName);
            }
        }
        #region My Private

        /// <summary>
        /// Tests each hit in order: STS_Site, STS_Web, document library classes, non-excluded
        /// STS_List_ classes, then documents or non-excluded STS_ListItem_ classes; since
        /// &amp;&amp; binds tighter than ||, any hit with IsDocument reaches that last branch
        /// whatever its class. Hits matching none are logged and skipped. Each call returns a new
        /// array copied from the cached list.
        /// </summary>
        internal ContentNode[] Produce()
        {
            if (_producedItems == null)
            {
                _producedItems = new List<ContentNode>();
                for (int i = 0; i < _searchItems.Length; i++)
                {
                    SearchItem searchItem = _searchItems[i];
                    if (searchItem.ContentClass.Equals(SPContentClassGeneric.STS_Site.ToString()))
                       _producedItems.Add(new SPEnterpriseSearchSiteCollection(this, searchItem));
                    else if (searchItem.ContentClass.Equals(SPContentClassGeneric.STS_Web.ToString()))
                       _producedItems.Add(new SPEnterpriseSearchSite(this, searchItem));
                    else if (SPListTemplateTypeHandler.isDocumentLibraryContentClass(searchItem.ContentClass))
                       _producedItems.Add(new SPEnterpriseSearchLibrary(this, searchItem));
                    else if (searchItem.ContentClass.StartsWith(SPContentClassTemplate.STS_List_.ToString())
                       && !SPListTemplateTypeHandler.isExcludedListContentClass(searchItem.ContentClass))
                    {
                        SPContentClassSupportedLists sSPContentClassListType = SPListTemplateTypeHandler.toSupportedListContentClass(searchItem.ContentClass);
                        _producedItems.Add(new SPEnterpriseSearchCustomList(this, searchItem, sSPContentClassListType));
                    }
                    else if (searchItem.IsDocument || searchItem.ContentClass.StartsWith(SPContentClassTemplate.STS_ListItem_.ToString())
                       && !SPListTemplateTypeHandler.isExcludedListItemContentClass(searchItem.ContentClass))
                    {
                        // In this branch a folder hit becomes a folder node and a non-folder
                        // IsItem hit a list item; a hit that is none of document, item or folder
                        // is dropped without a log entry.
                        if (!searchItem.IsFolder && (searchItem.IsDocument || SPListTemplateTypeHandler.isDocumentLibraryItemContentClass(searchItem.ContentClass)))
                        {
                            // A document-library list item whose DocIcon is "aspx" becomes a link;
                            // hits with IsDocument always become documents.
                            if (!searchItem.IsDocument && (searchItem.DocIcon == "aspx"))
                                _producedItems.Add(new SPEnterpriseSearchDocumentLink(this, searchItem));
                            else
                                _producedItems.Add(new SPEnterpriseSearchDocument(this, searchItem));
                        }
                        else if (!searchItem.IsFolder && searchItem.IsItem)
                            _producedItems.Add(new SPEnterpriseSearchCustomListItem(this, searchItem));
                        else if (searchItem.IsFolder)
                            _producedItems.Add(new SPEnterpriseSearchFolder(this, searchItem));
                    }
                    else
                        Logger.Error("SPEnterpriseSearchResultsLibrary.Produce item ({0}) failed. Unexpected item type ({1})", searchItem.EncodedAbsUrl, searchItem.ContentClass);
                }
                // List.Sort uses the nodes' default comparer, so the produced node types must
                // implement IComparable or Sort throws InvalidOperationException.
                _producedItems.Sort();
            }
            return _producedItems.ToArray();
        }

        private void CreateExtendedFieldDefinitions(List<FieldDefinition> list)
        {
            QueryManager qm = _site.getQueryManager();
            SearchMetadata[] searchMetadata = qm.getSearchMetadata(true);
            for (int i = 0; i < searchMetadata.Length; ++i)
            {
                SearchMetadata field = searchMetadata[i];
                list.Add(CreateExtendedFieldDef(field));
            }
        }

        /// <summary>
        /// Drops a leading "hrm" in any case, decodes the rest into the definition's display name,
        /// and picks the type from the text after the first "OWS": e.g. "hrmStartOWSDATE" gives
        /// suffix "DATE", so DateAndTime; a suffix "MTXT" or one starting with "taxid" gives
        /// multi-line, and anything else, including no "OWS", stays single-line.
        /// </summary>
        private ExtSearchFieldDefinition CreateExtendedFieldDef(SearchMetadata field)
        {
            String name = field.name;
            String displayName = CultureUtils.StartsWithIgnoreCase(name, "hrm") ? name.Substring(3) : name;
            FieldTypeEnum fieldType = FieldTypeEnum.SingleString;
            string hrmName = ProvisionedSearchColumn.decodeSPSearchFieldName(displayName);
            int idxOfOws = displayName.IndexOf("OWS", StringComparison.OrdinalIgnoreCase);
            if (idxOfOws >= 0)
            {
                String spPostfix = displayName.Substring(idxOfOws + 3);
                if (CultureUtils.EqualsIgnoreCase(spPostfix, "date"))
                    fieldType = FieldTypeEnum.DateAndTime;
                if (CultureUtils.EqualsIgnoreCase(spPostfix, "MTXT") || CultureUtils.StartsWithIgnoreCase(spPostfix, "taxid"))
                    fieldType = FieldTypeEnum.MulitLineString;
            }
            return new ExtSearchFieldDefinition(name, hrmName, fieldType, (field.description ?? String.Empty));
        }

        /// <summary>
        /// Appends after the base fields, in this order: site name, the app icon only for an
        /// all-locations query site where _site.IsOffice365 is true, Path, then the search metadata
        /// columns.
        /// </summary>
        protected override void createFieldDefinitions(List<FieldDefinition> list)
        {
            base.createFieldDefinitions(list);
            list.Add(new FieldDefinitionAdapter("hrmSiteName", Properties.DisplayStrings.FieldTitle_SiteName, true/*query*/, true/*view*/, false/*new*/, true/*edit*/,
            FieldTypeEnum.SingleString/*type*/, null/*description*/, true/*readonly*/));
            if (_props.isTrue("site.IsAllLocationsQuerySite") && _site.IsOffice365)
                list.Add(new FieldDefinitionAdapter("hrmAppIcon" /*work around for missing Icon*/, Properties.DisplayStrings.FieldTitle_AppIcon, true, true, false, true/*from search*/,
                    FieldTypeEnum.SingleString, null/*description*/, true/*readonly*/));
            list.Add(new FieldDefinitionAdapter("Path", Properties.DisplayStrings.FieldTitle_Path, true, true, false, true/*from search*/,
            FieldTypeEnum.SingleString, null/*description*/, true/*readonly*/));
            CreateExtendedFieldDefinitions(list);
        }

        protected override LibraryViewFactory createViewFactory()
        {
            return new SPEnterpriseSearchViewFactory(this);
        }

        /// <summary>
        /// Going by the flag labels used above: queryable, not viewable, not for new items,
        /// editable except dates, and read-only; hasName also accepts the decoded display name in
        /// any case.
        /// </summary>
        private class ExtSearchFieldDefinition : FieldDefinitionAdapter
        {
            public ExtSearchFieldDefinition(String name, String displayName, FieldTypeEnum fieldType, String description)
                : base(name, displayName, true, false, false, (fieldType != FieldTypeEnum.DateAndTime)/* by definition of CAML "Eq"-comparison*/, fieldType, description, true/*readonly*/)
            { }

            public override bool hasName(String fieldName)
            {
                return base.hasName(fieldName) || CultureUtils.EqualsIgnoreCase(getDisplayName(), fieldName);
            }
        }
        #endregion
    }
}
