/*
 * Describes SharePoint list views as CAML query fragments (Where, OrderBy, GroupBy) together with
 * a scope, row limits and visible fields, and lets the owning library fetch changes and
 * modifications through them. Each subclass supplies the parts through the abstract getters. The
 * base class assembles those parts into query strings or an XML node, decides whether two views
 * query the same data, and checks the owning library before forwarding calls. SPLibraryViewImpl
 * reads a server-side view and fetches its full definition on first use. NoView and its subclasses
 * build synthetic views such as recursive, item-subset, field-filter, recent-items, sort-only and
 * checked-out views. CombinedView merges two views part by part according to a ViewCombinations
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.sharepoint.services;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// SharePoint library view.
    /// </summary>
    public abstract class SPLibraryView : LibraryViewAdapter
    {
        /// <summary>
        /// Property used by combined view to determine preferred view to use GetChanges.
        /// </summary>
        protected const string HasGetChangesPriority = "SPLibraryView.HasGetChangesPriority";
        /// <summary>
        /// Owning library. Equals and isCompatibleWith compare its id, field lookups and settings
        /// go through it, and nested views read it directly (RecentItemsView takes it from its
        /// source view, CombinedView from its base view).
        /// </summary>
        private readonly VFContentLibrary _library;
        private readonly string _displayName;
        /// <summary>
        /// Gets the view query filter.
        /// </summary>
        /// <returns></returns>
        public abstract string getQueryFilter();
        /// <summary>
        /// Gets the view query order by.
        /// </summary>
        /// <returns></returns>
        public abstract string getQueryOrderBy();
        /// <summary>
        /// Gets the view query group by.
        /// </summary>
        /// <returns></returns>
        public abstract string getQueryGroupBy();
        /// <summary>
        /// Gets the view scope.
        /// </summary>
        /// <returns></returns>
        public abstract SPLibraryViewScope getViewScope();
        /// <summary>
        /// Gets whether to ignore compare type.
        /// </summary>
        /// <returns></returns>
        public abstract bool getQueryIgnoreCompareType();
        /// <summary>
        /// Gets the view row limit.
        /// </summary>
        /// <param name="isPerPage">if set to <c>true</c> to return per page value of relevant.</param>
        /// <returns></returns>
        public abstract int getRowLimit(bool isPerPage);
        /// <summary>
        /// Gets the additional view attributes.
        /// </summary>
        /// <returns></returns>
        public abstract string getAdditionalViewAttributes();
        /// <summary>
        /// Only subclasses in this assembly can construct views. owner is stored without a null
        /// check, but Equals, isCompatibleWith and the change calls all dereference it.
        /// </summary>
        internal SPLibraryView(VFContentLibrary owner, string displayName)
        {
            _library = owner;
            _displayName = displayName;
        }

        /// <summary>
        /// Both views must have exactly the same runtime type, so a NoView and a RecursiveScopeView
        /// are never equal even with the same library and id. After that the library ids and the
        /// view ids must match. Every NoView reports an empty id, so two NoViews of one type in one
        /// library are equal unless a subclass adds more checks.
        /// </summary>
        public override bool Equals(object view)
        {
            if (view == null || GetType() != view.GetType())
                return false;

            SPLibraryView other = (SPLibraryView)view; 
            return _library.getId() == other._library.getId() && getId() == other.getId();
        }

        /// <summary>
        /// Guards every cast of _library to SPLibrary, here and in SPLibraryViewImpl.initView. Any
        /// other library type gets a NotImplementedException that names the library title and URL.
        /// </summary>
        protected void assertIsSPLibrary()
        {
            if (!((_library is SPLibrary)))
                throw new NotImplementedException(string.Format("Operation not supported for '{0}' Url:'{1}'.", _library.getTitle(), _library.getUrl()));
        }

        /// <summary>
        /// A null folder means the whole library; the library itself is passed as the root folder.
        /// The view passes itself so the library can apply this view's query to the modification
        /// lookup.
        /// </summary>
        public override ListModifications getLastModifications(Folder folder, int maxNum, string token, int rangeInDays, bool recursive)
        {
            assertIsSPLibrary();
            SPLibrary lib = (SPLibrary)_library;
            Folder theFolder = folder;
            if (folder == null)
            {
                theFolder = _library;
            }
            return lib.getLastModifications(theFolder, maxNum, this, token, rangeInDays, recursive);
        }

        /// <summary>
        /// Uses only the view id. This agrees with Equals, because equal views always have equal
        /// ids.
        /// </summary>
        public override int GetHashCode()
        {
            return getId().GetHashCode();
        }

        public override string getDisplayName()
        {
            return _displayName;
        }

        /// <summary>
        /// The checks run from cheapest to most detailed. First the unpaged row limits, then the
        /// Where filters with null read as empty; with queryFilterOnly set the method stops there.
        /// Next both views must agree on recursion, and recursive views must also agree on the
        /// scope name. Last, the field sets are compared, unless neither view uses strict view
        /// fields or both have no visible fields.
        /// </summary>
        public override bool hasSameQuery(LibraryView other, bool queryFilterOnly)
        {
            // A null argument is compared as the library's empty NoView. A NoView compared with
            // null therefore matches on row limit (both int.MaxValue) and filter (both empty).
            other = other ?? new NoView(_library);
            SPLibraryView spview = other as SPLibraryView;
            // A view that is not an SPLibraryView never has the same query.
            if (spview == null ||
                getRowLimit(isPerPage: false) != spview.getRowLimit(isPerPage: false))
                return false;

            string filter = getQueryFilter() ?? string.Empty;
            string otherfilter = spview.getQueryFilter() ?? string.Empty;
            if (filter != otherfilter)
                return false;

            if (queryFilterOnly)
                return true;

            // Recursive and RecursiveAll both count as recursive, but their scope strings differ,
            // so two recursive views with different scopes do not match. The comparison ignores
            // case.
            if (isRecursive() != spview.isRecursive() ||
               (isRecursive() &&
                !CultureUtils.EqualsIgnoreCase(getViewScopeString(), spview.getViewScopeString())))
            {
                return false;
            }

            if ((!useStrictViewFields() && !spview.useStrictViewFields()) ||
                (Coll.isEmptyOrNull(getVisibleFields()) && Coll.isEmptyOrNull(other.getVisibleFields())))
            {
                return true;
            }

            // The keys are field names gathered from visible, order-by and group-by fields. Each
            // of this view's names must appear in the other view and the counts must be equal,
            // which together means the two name sets are identical.
            Dictionary<string, bool> fields = getAllQueryFields();
            Dictionary<string, bool> otherFields = spview.getAllQueryFields();
            foreach (string fName in fields.Keys)
                if (!otherFields.ContainsKey(fName))
                    return false;

            return (otherFields.Count == fields.Count);
        }

        /// <summary>
        /// Produces a fragment with no single root, and each part is left out when it is empty. For
        /// example, a filter "&lt;Eq&gt;…&lt;/Eq&gt;" with no order or grouping gives just
        /// "&lt;Where&gt;&lt;Eq&gt;…&lt;/Eq&gt;&lt;/Where&gt;".
        /// </summary>
        public string getFullQuery()
        {
            return GetXmlElement("Where", getQueryFilter()) +
                   GetXmlElement("OrderBy", getQueryOrderBy()) +
                   GetXmlElement("GroupBy", getQueryGroupBy());
        }

        /// <summary>
        /// GroupBy is not included here. The &lt;Query&gt; wrapper gives LoadXml a single root
        /// element. With all parts empty the result is an empty Query element, and parts that are
        /// not well-formed XML make LoadXml throw an XmlException.
        /// </summary>
        public XmlNode getQuery()
        {
            string query = GetXmlElement("Where", getQueryFilter()) + GetXmlElement("OrderBy", getQueryOrderBy());
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Query>" + query + "</Query>");
            return doc.DocumentElement;
        }

        /// <summary>
        /// The value is inserted verbatim as markup. An empty or null value gives an empty string
        /// instead of an empty element.
        /// </summary>
        private static string GetXmlElement(string elem, string value)
        {
            return CultureUtils.NotEmpty(value) ? string.Format("<{0}>{1}</{0}>", elem, value) : string.Empty;
        }

        /// <summary>
        /// All values are true and only the keys matter. Duplicate names across the three sources
        /// collapse into one key, so a field that is both visible and sorted is counted once.
        /// </summary>
        private Dictionary<string, bool> getAllQueryFields()
        {
            Dictionary<string, bool> fields = new Dictionary<string, bool>();
            foreach (FieldDefinition f in getVisibleFields())
                fields[f.getName()] = true;

            if (getOrderByFields() != null)
                foreach (SortingField f in getOrderByFields())
                    fields[f.fieldName] = true;

            if (getGroupByInfo() != null)
                foreach (SortingField f in getGroupByInfo().groupByFields)
                    fields[f.fieldName] = true;

            return fields;
        }

        /// <summary>
        /// Appends the elements as a balanced tree of binary logical operators.
        /// </summary>
        protected static void AppendElements(StringBuilder buf, object[] elems, int start, int end, AppendElem elemAppender, CamlOperator op)
        {
            // An empty range appends nothing, so a SubsetView with no children yields an empty
            // filter.
            if (start >= end)
                return;

            // A single element is written bare, with no operator around it.
            if (start + 1 == end)
            {
                elemAppender(buf, elems[start]);
                return;
            }

            // The range is split in half so each operator element gets exactly two children and
            // the nesting depth grows with log2 of the count. For example, three elements a, b, c
            // with start 0 and end 3 split at 1 and give <Or>a<Or>bc</Or></Or>.
            int middle = (start + end) / 2;
            buf.AppendFormat("<{0}>", op);
            AppendElements(buf, elems, start, middle, elemAppender, op);
            AppendElements(buf, elems, middle, end, elemAppender, op);
            buf.AppendFormat("</{0}>", op);
        }

        /// <summary>
        /// Non-virtual views with no visible fields are rejected. NoView and its subclasses report
        /// IsVirtualView as true through getString. invalidatedIds and args are not forwarded; the
        /// library receives this view, the folder, the token and the refresh type.
        /// </summary>
        public override ContentChanges getChanges(Folder folder, string token, string[] invalidatedIds, ChangeRefreshType refresh, QueryArguments args)
        {
            if (this.isFalse("library.view.IsVirtualView") && Coll.isEmptyOrNull(getVisibleFields()))
                throw new ViewIsNotSupportedException(string.Format(ErrorMessages.ViewIsNotSupported, getDisplayName()));

            return _library.getChangesForView(this, folder, token, refresh);
        }

        /// <summary>
        /// Boolean values come back as bool.ToString text ("True" or "False"). Unknown names return
        /// null, and subclasses fall back to this method for names they do not handle.
        /// </summary>
        public override string getString(string propertyName)
        {
            switch (propertyName)
            {
                case "library.view.IsRecursiveView":
                    return isRecursive().ToString();
                case "library.view.QueryFilter":
                    return getQueryFilter();
                case "library.view.ViewScope":
                    return getViewScopeString();
                case "PROP_IGNORE_COMPARE_CHILDREN_TYPE":
                    return ignoreCompareChildrenType().ToString();
            }
            return null;
        }

        protected bool ignoreCompareChildrenType()
        {
            return getQueryIgnoreCompareType();
        }

        protected bool isRecursive()
        {
            // Both recursive scopes count as recursive; every other scope, including NotSpecified,
            // does not.
            return getViewScope() == SPLibraryViewScope.Recursive || getViewScope() == SPLibraryViewScope.RecursiveAll;
        }

        public virtual ContentNode[] getAdditionalItems()
        {
            return new ContentNode[0];
        }

        public string getViewScopeString()
        {
            // This relies on the declaration order of SPLibraryViewScope. Values greater than
            // Default yield their enum name, and Default or any lower value yields an empty
            // string.
            return getViewScope() > SPLibraryViewScope.Default ? getViewScope().ToString() : string.Empty;
        }

        public virtual bool useStrictViewFields()
        {
            // The library setting defaults to true when it is absent. RecursiveAllItemsView
            // overrides this to always return true.
            return _library.isTrue("library.settings.StrictViewFields", true);
        }

        /// <summary>
        /// A null location is never compatible. Otherwise the location's library must have the same
        /// id as this view's library.
        /// </summary>
        public override bool isCompatibleWith(Folder currentLocation)
        {
            if (currentLocation == null)
                return false;

            ContentLibrary lib = currentLocation.getLibrary();
            return lib != null && lib.getId() == _library.getId();
        }

        /// <summary>
        /// A view defined on the server. It may be built from a short description or from the full
        /// SharepointViewInfo; in the first case initView fetches the full info on first use.
        /// Visible fields, order-by and group-by are computed once and cached.
        /// </summary>
        internal class SPLibraryViewImpl : SPLibraryView
        {
            private readonly SharepointViewDescription _descriptionInfo;
            /// <summary>
            /// Full view definition. It is null until initView runs, unless the constructor
            /// received a full SharepointViewInfo.
            /// </summary>
            private SharepointViewInfo _info;
            private FieldDefinition[] _visibleFields;
            /// <summary>
            /// A separate flag marks the order-by as computed, so a null result (no sorting) is
            /// cached too instead of being parsed again on every call.
            /// </summary>
            private volatile bool _orderByInit = false;
            private SortingField[] _orderBy;
            private volatile bool _groupByInit = false;
            private GroupByInfo _groupBy;

            public SPLibraryViewImpl(SharepointViewDescription info, VFContentLibrary owner, string displayName)
                : base(owner, displayName)
            {
                _descriptionInfo = info;
                // The as-cast yields null when only a description was passed, and initView later
                // loads the full definition.
                _info = info as SharepointViewInfo; // set if full info was passed
            }

            internal SharepointViewDescription DescriptionInfo
            {
                get { return _descriptionInfo; }
            }

            internal SharepointViewDescription Info
            {
                // Reading Info forces the full definition to load, unlike DescriptionInfo.
                get
                {
                    initView();
                    return _info;
                }
            }

            /// <summary>
            /// Each name in ViewFields is resolved through the library, and names that cannot be
            /// resolved are dropped. The list is built once and cached, so later changes to the
            /// library's fields are not reflected.
            /// </summary>
            public override FieldDefinition[] getVisibleFields()
            {
                initView();
                if (_visibleFields == null)
                {
                    List<FieldDefinition> list = new List<FieldDefinition>();
                    for (int i = 0; i < _info.ViewFields.Length; i++)
                    {
                        // A computed field is swapped for its source field only when the source
                        // resolves to a HyperlinkOrPicture field. Any other computed field stays
                        // as it is.
                        FieldDefinition f = _library.getFieldDefinition(_info.ViewFields[i], true);
                        if (f != null
                            && f.getFieldType() == FieldTypeEnum.Computed
                            && f is SPFieldDefinition)
                        {
                            // Image or link in list view stored in computed field with name="LinkUrl" Value="Pic1;#{0}" 
                            // so we need to get access to the computed field's source field which is expected to be type of picture or link. 
                            string lookupField = ((SPFieldDefinition)f).getDisplayNameSrcField();
                            FieldDefinition lookupFieldDef = CultureUtils.NotEmpty(lookupField) ? _library.getFieldDefinition(lookupField, true) : null;
                            if (lookupFieldDef != null && lookupFieldDef.getFieldType() == FieldTypeEnum.HyperlinkOrPicture)
                                f = lookupFieldDef;
                        }

                        if (f != null)
                            list.Add(f);
                    }
                    _visibleFields = list.ToArray();
                }
                return _visibleFields;
            }

            /// <summary>
            /// Offline sites use the inherited URL. For the library root the URL is the site URL
            /// without its trailing slash, then the view URL trimmed of slashes, then ShowWebPart
            /// with the view id. For a folder the URL also carries RootFolder and, when the folder
            /// has a content type id, FolderCTID. The result then passes through URI escaping and
            /// EscapeViewPath.
            /// </summary>
            public override string getAccessUrl(Folder folder)
            {
                initView();
                if (folder.getSite().isTrue("site.IsOffline"))
                    return base.getAccessUrl(folder);

                // This flag from allowSpecialCharacters controls the extra escaping in both
                // EscapeNodePath and EscapeViewPath.
                bool escapeSpecialCharacters = ContentNodePathHelper.allowSpecialCharacters(folder);
                string url;
                if (folder is ContentLibrary)
                {
                    string format = "{0}/{1}?ShowWebPart={2}";
                    url = string.Format(format,
                                        folder.getSite().getUrl().TrimEnd('/'),
                                        _info.ViewUrl.Trim('/'),
                                        _info.Id);
                }
                else
                {
                    var siteUrl = folder.getSite().getUrl();
                    // The folder's library is cast to SPLibrary, so a folder from any other
                    // library type throws InvalidCastException here.
                    var libUrl = ((SPLibrary)folder.getLibrary()).SitePrefix;
                    var ctid = folder.getMetadata() != null && folder.getMetadata().getContentType() != null ? folder.getMetadata().getContentType().getID() : null;
                    // An empty prefix gives "/" followed by the folder path; otherwise the result
                    // is "/prefix/" followed by the folder path, with each piece passed through
                    // EscapeNodePath.
                    var rootFolder = (string.IsNullOrEmpty(libUrl) ? "/" : string.Format("/{0}/", EscapeNodePath(libUrl, escapeSpecialCharacters))) + EscapeNodePath(folder.getPath(), escapeSpecialCharacters);
                    
                    var viewUrl = _info.ViewUrl;
                    var viewId = _info.Id;
                   
                    // The format without FolderCTID skips placeholder {3}. string.Format ignores
                    // the unused argument, so the same argument array serves both formats.
                    var format = CultureUtils.NotEmpty(ctid) ? "{0}/{1}?RootFolder={2}&FolderCTID={3}&ShowWebPart={4}" : "{0}/{1}?RootFolder={2}&ShowWebPart={4}";
                    url = string.Format(format, new object[] { siteUrl, viewUrl.TrimStart('/'), rootFolder, ctid, viewId });
                }
                Logger.Debug("Url before uri and viewPath escaping", url);
                return EscapeViewPath(SPUtils.EscapeUriString(url, escapeSpecialCharacters), escapeSpecialCharacters);
            }

            /// <summary>
            /// For example, with the flag set, "A%26B&amp;C" becomes "A%2526B%26C": existing
            /// encoded ampersands are escaped first, then raw ampersands. Without the flag only the
            /// raw ampersand is replaced, giving "A%26B%26C".
            /// </summary>
            private static string EscapeNodePath(string path, bool escapeSpecialCharacters)
            {
                // when file or folder contains '&' and we need to ensure it doesn't '&' break the ShowWebPart parameter.
                // Escaping '&' with %26 results with '%252526' the '25' part changed by the regex. We need to escape it as '%2526'.
                if (escapeSpecialCharacters)
                    path = path.Replace("%26", "%2526");
                return path.Replace("&", "%26");
            }

            private static string EscapeViewPath(string path, bool escapeSpecialCharacters)
            {
                // Plus signs are always encoded. With the flag set, "%2526" becomes "%26" first.
                // That replace does not touch "%252526", because its fifth character is '5' and
                // not '6', so the second replace then turns "%252526" into "%2526".
                var result = path.Replace("+", "%2b");
                if (escapeSpecialCharacters)
                    result = result.Replace("%2526", "%26").Replace("%252526", "%2526");
                return result;
            }

            public override string getQueryFilter()
            {
                initView();
                // A missing Where part yields an empty string, never null. The order-by and
                // group-by getters below follow the same rule.
                return _info.QueryParts.Contains("Where") ? _info.QueryParts["Where"].ToString() : string.Empty;
            }

            public override string getQueryOrderBy()
            {
                initView();
                return _info.QueryParts.Contains("OrderBy") ? _info.QueryParts["OrderBy"].ToString() : string.Empty;
            }

            public override string getQueryGroupBy()
            {
                initView();
                return _info.QueryParts.Contains("GroupBy") ? _info.QueryParts["GroupBy"].ToString() : string.Empty;
            }

            public override bool getQueryIgnoreCompareType()
            {
                initView();
                return _info.IgnoreCompareType;
            }

            /// <summary>
            /// The scope text is parsed case-sensitively, so "Recursive" maps to Recursive while
            /// "recursive" throws and falls back to NotSpecified. A null scope also gives
            /// NotSpecified.
            /// </summary>
            public override SPLibraryViewScope getViewScope()
            {
                initView();
                try
                {
                    return _info.Scope != null ? (SPLibraryViewScope)Enum.Parse(typeof(SPLibraryViewScope), _info.Scope, false) :
                            SPLibraryViewScope.NotSpecified;
                }
                catch
                {
                    return SPLibraryViewScope.NotSpecified;
                }
            }

            /// <summary>
            /// A limit of zero or less always means unlimited. A positive limit is returned per
            /// page, and it is also returned as a total only when the limit is not paged and the
            /// library enables SupportAbsoluteRowLimit. For example, a paged limit of 30 gives 30
            /// per page and int.MaxValue in total, while an unpaged 30 with the setting on gives 30
            /// for both.
            /// </summary>
            public override int getRowLimit(bool isPerPage)
            {
                initView();
                if ((_info.RowLimit <= 0) ||
                    (!(isPerPage || (!_info.RowLimitIsPaged && _library.isTrue("library.settings.SupportAbsoluteRowLimit")))))
                {
                    return Int32.MaxValue;
                }
                return _info.RowLimit;
            }

            public override string getId()
            {
                // Read from the description, so asking for the id never triggers a server fetch.
                return _descriptionInfo.Id;
            }

            public override SortingField[] getOrderByFields()
            {
                if (!_orderByInit)
                {
                    _orderBy = initOrderByFields();
                    _orderByInit = true;
                }
                return _orderBy;
            }

            /// <summary>
            /// The OrderBy wrapper lets sibling FieldRef elements parse as one document, and other
            /// node kinds are skipped. A missing Ascending attribute counts as ascending, and each
            /// FieldRef is expected to carry a Name attribute. When no FieldRef is found the method
            /// returns null, the same as when there is no order-by at all.
            /// </summary>
            private SortingField[] initOrderByFields()
            {
                string filterQuery = getQueryOrderBy();
                if (String.IsNullOrEmpty(filterQuery))
                    return null;
                XmlDocument sortOrderQueryXMl = new XmlDocument();
                sortOrderQueryXMl.LoadXml(string.Format("<OrderBy>{0}</OrderBy>", filterQuery));
                XmlNodeList nodes = sortOrderQueryXMl.FirstChild.ChildNodes;

                List<SortingField> sortFields = new List<SortingField>();
                List<KeyValuePair<string, bool>> sortFieldPair = new List<KeyValuePair<string, bool>>();

                bool ascending;
                foreach (XmlNode node in nodes)
                {
                    if (node.LocalName != "FieldRef") 
                        continue;

                    ascending = com.daltedor.utils.Utils.IsTrue(SPXmlUtils.GetAttributeValue(node, "Ascending"), true);
                    sortFieldPair.Add(new KeyValuePair<string, bool>(node.Attributes["Name"].Value, ascending));
                }

                if (sortFieldPair.Count > 0)
                {
                    for (int index = 0; index < sortFieldPair.Count; index++)
                    {
                        var fieldName = sortFieldPair[index].Key;
                        sortFields.Add(new SortingField(fieldName, sortFieldPair[index].Value));
                    }
                    return sortFields.ToArray();
                }
                return null;
            }

            public override GroupByInfo getGroupByInfo()
            {
                if (!_groupByInit)
                {
                    _groupBy = initGroupByInfo();
                    _groupByInit = true;
                }
                return _groupBy;
            }

            /// <summary>
            /// The server's grouping settings are copied into GroupByInfo, keeping the group fields
            /// in order with their sort direction. A view without grouping yields null.
            /// </summary>
            private GroupByInfo initGroupByInfo()
            {
                initView();
                if (_info.GroupByInfo == null)
                    return null;
                
                return new GroupByInfo()
                {
                    bCollapsed = _info.GroupByInfo.Collapse,
                    groupLimit = _info.GroupByInfo.GroupLimit,
                    groupByFields = Coll.ConvertAll(_info.GroupByInfo.GroupByFields, g => new SortingField(g.Name, g.Ascending))
                };
            }

            public override string getAdditionalViewAttributes()
            {
                initView();
                // Produces the attribute text ModerationType="value", or an empty string when the
                // view has no moderation type.
                return CultureUtils.NotEmpty(_info.ModerationType) ? string.Format("ModerationType=\"{0}\"", _info.ModerationType) : string.Empty;
            }

            /// <summary>
            /// The location must first be in the same library. A view content type id of "0x"
            /// matches every location. Otherwise the location's content type id must start with the
            /// view's id, ignoring case; for example, a view id "0x01" matches a location id
            /// "0x0120". A location without metadata matches only if it is the library itself and
            /// the view id equals "0x012001".
            /// </summary>
            public override bool isCompatibleWith(Folder currentLocation)
            {
                if (!base.isCompatibleWith(currentLocation))
                    return false;
                
                // root (0x) is compatible for all
                string viewCtid = _descriptionInfo.ContentTypeId;
                if (CultureUtils.EqualsIgnoreCase("0x", viewCtid))
                    return true;

                if (currentLocation.getMetadata() != null)
                {
                    
                    ContentType location = currentLocation.getMetadata().getContentType();
                    return location != null && CultureUtils.StartsWithIgnoreCase(location.getID(), viewCtid);
                }
                return ((currentLocation is ContentLibrary) && CultureUtils.EqualsIgnoreCase("0x012001", viewCtid));
            }

            /// <summary>
            /// Runs the fetch at most once per instance, because a non-null _info skips it. The
            /// fetch looks up the view by library id and view id through the library's connection,
            /// and non-SharePoint libraries throw before any connection is made.
            /// </summary>
            private void initView()
            {
                if (_info == null)
                {
                    // this will happen only if _descriptionInfo was not SharepointViewInfo
                    assertIsSPLibrary();
                    _info = ((SPLibrary)_library).getConnection(true).Lists.GetListView(_library.getId(), _descriptionInfo.Id);
                }
            }

            /// <summary>
            /// The personal-view and absolute-limit values need the full definition. The content
            /// type id comes from the description alone.
            /// </summary>
            public override string getString(string propertyName)
            {
                switch (propertyName)
                {
                    case "library.view.IsPersonalView": 
                        initView();
                        return _info.IsPersonalView.ToString();

                    case "library.view.HasAbsoluteRowLimit":
                        initView();
                        return (!_info.RowLimitIsPaged).ToString();

                    case "library.view.ContentTypeId":
                        return _descriptionInfo.ContentTypeId;
                }

                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// A view with no filter, sort, grouping or visible fields, an empty id and an unspecified
        /// scope. It reports itself as virtual, so getChanges accepts it even without visible
        /// fields. Subclasses replace single parts and, when they hold extra state, extend Equals,
        /// because the inherited Equals sees only type, library and the empty id.
        /// </summary>
        internal class NoView : SPLibraryView
        {
            public NoView(VFContentLibrary lib)
                : this(lib, DisplayStrings.NoView)
            { }

            public NoView(VFContentLibrary lib, string displayName)
                : base(lib, displayName)
            { }

            public override FieldDefinition[] getVisibleFields()
            {
                return new FieldDefinition[0];
            }

            public override string getQueryFilter()
            {
                return string.Empty;
            }

            public override string getQueryOrderBy()
            {
                return string.Empty;
            }

            public override string getQueryGroupBy()
            {
                return string.Empty;
            }

            public override SPLibraryViewScope getViewScope()
            {
                return SPLibraryViewScope.NotSpecified;
            }

            public override bool getQueryIgnoreCompareType()
            {
                return false;
            }

            public override string getId()
            {
                return string.Empty;
            }

            public override int getRowLimit(bool isPerPage)
            {
                // Per page it uses the site configuration default; as a total it is unlimited.
                return isPerPage ? SPSiteConfiguration.DefaultCreateViewPageSize.getInt() : int.MaxValue;
            }

            public override SortingField[] getOrderByFields()
            {
                return null;
            }

            public override GroupByInfo getGroupByInfo()
            {
                return null;
            }

            public override string getAdditionalViewAttributes()
            {
                return string.Empty;
            }
            
            public override string getString(string propertyName)
            {
                switch (propertyName)
                {
                    case "library.view.IsVirtualView": 
                        return bool.TrueString;
                }
                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// Keeps the NoView behaviour but fixes the scope to RecursiveAll; the override is sealed
        /// so no subclass can change it.
        /// </summary>
        internal class RecursiveScopeView : NoView
        {
            public RecursiveScopeView(VFContentLibrary lib)
                : base(lib)
            { }

            public RecursiveScopeView(VFContentLibrary lib, string name)
                : base(lib, name)
            { }

            public sealed override SPLibraryViewScope getViewScope()
            {
                return SPLibraryViewScope.RecursiveAll;
            }
        }

        /// <summary>
        /// The content type id is exposed only through getString. Compatibility is still the plain
        /// library check, and equality ignores the id.
        /// </summary>
        internal class ContentTypeView : NoView
        {
            private readonly string _ctid;

            public ContentTypeView(VFContentLibrary lib, string name, string ctid)
                : base(lib, name)
            {
                _ctid = ctid;
            }

            public override string getString(string propertyName)
            {
                if (propertyName == "library.view.ContentTypeId")
                    return _ctid;
                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// A recursive view tied to one node. It sorts by FileLeafRef and, when groupBy is set,
        /// groups on the pseudo field "---pseudopathfield---" with a group limit of 100, not
        /// collapsed.
        /// </summary>
        internal class RecursiveView : RecursiveScopeView
        {
            private ContentNode _node;
            private bool _groupBy;

            public RecursiveView(VFContentLibrary lib, ContentNode root, bool groupBy)
                : base(lib, DisplayStrings.NoViewRecursive)
            {
                _groupBy = groupBy;
                _node = root;
            }

            public override SortingField[] getOrderByFields()
            {
                return new SortingField("FileLeafRef").asArray();
            }

            public override GroupByInfo getGroupByInfo()
            {
                return _groupBy ?
                        new GroupByInfo() { bCollapsed = false, groupLimit = 100, groupByFields = new SortingField("---pseudopathfield---").asArray() } :
                        null;
            }

            public override bool isCompatibleWith(Folder currentLocation)
            {
                // Only the root node itself is compatible; its library is not checked separately.
                return _node.Equals(currentLocation);
            }

            public override int GetHashCode()
            {
                return _node.GetHashCode();
            }

            /// <summary>
            /// Equality and the hash depend only on the node, so two RecursiveViews on the same
            /// node are equal even when one groups and the other does not.
            /// </summary>
            public override bool Equals(Object view)
            {
                return (view is RecursiveView) &&
                    _node.Equals((view as RecursiveView)._node);
            }
        }

        /// <summary>
        /// Merges an override view into a base view. The array-valued parts prefer the override.
        /// The string overload of firstValue returns its second argument when non-empty, so for the
        /// display name, id, extra attributes and getString the base value wins and the override
        /// value is the fallback. The scope overload prefers the base unless the base scope is
        /// NotSpecified.
        /// </summary>
        internal class CombinedView : SPLibraryView
        {
            private readonly SPLibraryView _base;
            private readonly SPLibraryView _override;
            private readonly ViewCombinations _predicate;

            public CombinedView(SPLibraryView overrideView, SPLibraryView baseView, ViewCombinations pred)
                : base(baseView._library, firstValue(overrideView.getDisplayName(), baseView.getDisplayName()))
            {
                _base = baseView;
                _override = overrideView;
                _predicate = pred;
            }

            public SPLibraryView getOverrideView()
            {
                return _override;
            }

            public override ContentNode[] getAdditionalItems()
            {
                return firstValue(_override.getAdditionalItems(), _base.getAdditionalItems());
            }

            public override String getAccessUrl(Folder folder)
            {
                return _base.getAccessUrl(folder);
            }

            public override FieldDefinition[] getVisibleFields()
            {
                // In a disjunction the visible fields are concatenated, override first. In the
                // other cases the override's fields are used when non-empty, otherwise the base's.
                return _predicate == ViewCombinations.Disjunction ?
                            combine(_override.getVisibleFields(), _base.getVisibleFields()) :
                            firstValue(_override.getVisibleFields(), _base.getVisibleFields());
            }

            public override string getQueryFilter()
            {
                // For example, base "<Eq>A</Eq>" and override "<Eq>B</Eq>" under Conjunction give
                // "<And><Eq>A</Eq><Eq>B</Eq></And>".
                return combineQueryFilters(_override.getQueryFilter(), _base.getQueryFilter());
            }

            public override string getQueryGroupBy()
            {
                return _override.getQueryGroupBy() + _base.getQueryGroupBy();
            }

            public override bool getQueryIgnoreCompareType()
            {
                return (_base.getQueryIgnoreCompareType() || _override.getQueryIgnoreCompareType());
            }

            public override SPLibraryViewScope getViewScope()
            {
                return firstValue(_override.getViewScope(), _base.getViewScope());
            }

            public override string getId()
            {
                return firstValue(_override.getId(), _base.getId());
            }

            public override int getRowLimit(bool isPerPage)
            {
                // The smaller limit applies. For example, 30 and int.MaxValue give 30.
                return Math.Min(_base.getRowLimit(isPerPage), _override.getRowLimit(isPerPage));
            }

            public override SortingField[] getOrderByFields()
            {
                // The override's sort fields come first and take precedence; the base's sort
                // fields follow.
                return combine(_override.getOrderByFields(), _base.getOrderByFields());
            }

            public override GroupByInfo getGroupByInfo()
            {
                return _override.getGroupByInfo() != null ? _override.getGroupByInfo() : _base.getGroupByInfo();
            }

            public override String getAdditionalViewAttributes()
            {
                return firstValue(_override.getAdditionalViewAttributes(), _base.getAdditionalViewAttributes());
            }

            public override bool isCompatibleWith(Folder loc)
            {
                // The location must suit both views.
                return _base.isCompatibleWith(loc) && _override.isCompatibleWith(loc);
            }

            public override string getQueryOrderBy()
            {
                // Under Override only the override's FieldRefs are used. In every other case the
                // override's FieldRefs come first, followed by the base's.
                return _predicate == ViewCombinations.Override ?
                            _override.getQueryOrderBy() :
                            (_override.getQueryOrderBy() + _base.getQueryOrderBy());
            }

            public override string getString(string propertyName)
            {
                // Filter and scope are answered from the combined values. Every other property
                // follows the string firstValue rule, so the base value wins when non-empty.
                switch (propertyName)
                {
                    case "library.view.QueryFilter":
                        return getQueryFilter();
                    case "library.view.ViewScope":
                        return getViewScopeString();
                }
                return firstValue(_override.getString(propertyName), _base.getString(propertyName));
            }

            /// <summary>
            /// The filter is applied to both parts. If neither part changes, the same instance is
            /// returned. If one part becomes null, the other is returned alone, and if both become
            /// null the result is null. Otherwise a new CombinedView is built with the same
            /// predicate.
            /// </summary>
            public override LibraryView applyFilter(LibraryViewFilter filter)
            {
                SPLibraryView base2 = (SPLibraryView)_base.applyFilter(filter);
                SPLibraryView over2 = (SPLibraryView)_override.applyFilter(filter);
                
                if (base2 == _base && over2 == _override)
                    return this;
                return base2 == null || over2 == null ? base2 ?? over2 : new CombinedView(over2, base2, _predicate);
            }

            /// <summary>
            /// The override is asked first and the base second. The first that reports
            /// HasGetChangesPriority handles the request. If neither does, the base-class path runs
            /// with this combined view.
            /// </summary>
            public override ContentChanges getChanges(Folder folder, string token, string[] invalidatedIds, ChangeRefreshType refresh, QueryArguments args)
            {
                if (_override.isTrue(HasGetChangesPriority))
                    return _override.getChanges(folder, token, invalidatedIds, refresh, args);
                if (_base.isTrue(HasGetChangesPriority))
                    return _base.getChanges(folder, token, invalidatedIds, refresh, args);

                return base.getChanges(folder, token, invalidatedIds, refresh, args);
            }

            public override int GetHashCode()
            {
                // XOR of the two hashes. This agrees with Equals, which requires both parts to be
                // equal.
                return _base.GetHashCode() ^ _override.GetHashCode();
            }

            public override bool Equals(Object other)
            {
                CombinedView obj = other as CombinedView;
                return (obj != null) &&
                       _base.Equals(obj._base) &&
                       _override.Equals(obj._override);
            }

            private static String firstValue(String s2, String s1)
            {
                return CultureUtils.NotEmpty(s1) ? s1 : s2;
            }

            private static SPLibraryViewScope firstValue(SPLibraryViewScope s2, SPLibraryViewScope s1)
            {
                return (s1 == SPLibraryViewScope.NotSpecified) ? s2 : s1;
            }

            /// <summary>
            /// A non-empty override array wins; otherwise the base array is returned, even when it
            /// is empty or null.
            /// </summary>
            protected T[] firstValue<T>(T[] fromOverride, T[] fromBase)
            {
                return Coll.notEmpty(fromOverride) ? fromOverride : fromBase;
            }

            /// <summary>
            /// If either side is empty or null the other side is returned as it is, with no copy.
            /// Otherwise a new array holds the override items followed by the base items.
            /// </summary>
            protected T[] combine<T>(T[] fromOverride, T[] fromBase)
            {
                if (Coll.isEmptyOrNull(fromBase))
                    return fromOverride;
                if (Coll.isEmptyOrNull(fromOverride))
                    return fromBase;

                T[] combined = new T[fromOverride.Length + fromBase.Length];
                fromOverride.CopyTo(combined, 0);
                fromBase.CopyTo(combined, fromOverride.Length);
                return combined;
            }

            /// <summary>
            /// If the predicate is Override, or either filter is empty, no logical wrapper is added
            /// and the string firstValue rule chooses one filter. Otherwise the base filter and the
            /// override filter are wrapped, in that order, in And for a conjunction or Or for a
            /// disjunction.
            /// </summary>
            protected string combineQueryFilters(string overrideQuery, string baseQuery)
            {
                if (_predicate == ViewCombinations.Override ||
                    String.IsNullOrEmpty(baseQuery) ||
                    String.IsNullOrEmpty(overrideQuery))
                {
                    return firstValue(overrideQuery, baseQuery);
                }

                if (_predicate == ViewCombinations.Conjunction)
                    return "<And>" + baseQuery + overrideQuery + "</And>";
                else
                    return "<Or>" + baseQuery + overrideQuery + "</Or>";
            }
        }

        /// <summary>
        /// Callback that writes one element into the builder; AppendElements calls it for each leaf
        /// of the operator tree.
        /// </summary>
        protected delegate void AppendElem(StringBuilder builder, object elem);

        /// <summary>
        /// Selects how CombinedView merges filters, visible fields and order-by; see
        /// combineQueryFilters, getVisibleFields and getQueryOrderBy for each case.
        /// </summary>
        internal enum ViewCombinations
        {
            Disjunction = 0,
            Conjunction = 1,
            Override = 2
        }

        /// <summary>
        /// Limits a view to a fixed set of nodes by turning each node into an equality condition
        /// and joining them with Or. Children is never null. A non-null folder restricts
        /// compatibility to that folder's URL, and the recursive flag selects RecursiveAll.
        /// </summary>
        internal class SubsetView : NoView
        {
            private readonly Folder _folder;
            private readonly bool _isRecursive;
            /// <summary>
            /// The setter is protected so SearchQueryView can replace the nodes once it has fetched
            /// its results.
            /// </summary>
            protected ContentNode[] Children { get; set; }

            public SubsetView(VFContentLibrary lib, Folder loc, ContentNode[] children, String displayName, bool isRecursive) :
                base(lib, displayName)
            {
                Children = children ?? new ContentNode[0];
                _folder = loc;
                _isRecursive = isRecursive;
            }

            /// <summary>
            /// With no children the filter is empty, so there is no Where clause at all. With two
            /// children the result is one Or element holding both conditions.
            /// </summary>
            public override string getQueryFilter()
            {
                StringBuilder buf = new StringBuilder();
                AppendElements(buf, Children, 0, Children.Length,
                    (StringBuilder bld, object child) =>
                    {
                        bld.Append(getContentNodeQuery((ContentNode)child));
                    },
                    CamlLogicalOperator.Or);

                return buf.ToString();
            }

            /// <summary>
            /// A null folder means any location in the library is accepted; the library check
            /// always applies.
            /// </summary>
            public override bool isCompatibleWith(Folder currentLocation)
            {
                if (currentLocation == null)
                {
                    return false;
                }

                return ((_folder == null || _folder.getUrl().Equals(currentLocation.getUrl()))) &&
                        base.isCompatibleWith(currentLocation);
            }

            /// <summary>
            /// A node whose id parses as an integer matches on ID, so "12" becomes an ID equality
            /// on 12. Any other node matches on FileRef, using the decoded path of its URL.
            /// </summary>
            private static string getContentNodeQuery(ContentNode node)
            {
                int id = 0;
                return (CultureUtils.InvTryParse(node.getId(), out id)) ? SPXmlUtils.GetCAMLIDEq(id) : SPXmlUtils.GetCAMLFileRefEq(GetPathWithSubsite(node.getUrl()));
            }

            public override SPLibraryViewScope getViewScope()
            {
                return _isRecursive ? SPLibraryViewScope.RecursiveAll : base.getViewScope();
            }

            /// <summary>
            /// Only the path part of the URL is kept. It is percent-decoded and its leading slashes
            /// are removed. For example, the path "/sites/a/Doc%20Lib/x.docx" becomes "sites/a/Doc
            /// Lib/x.docx".
            /// </summary>
            private static string GetPathWithSubsite(string encodedAbsUrl)
            {
                var path = new UriBuilder(encodedAbsUrl).Path;
                path = Uri.UnescapeDataString(path);
                return path?.TrimStart(new char[] {'/'});
            }

            #region Object, IEquatable

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// The base check already guarantees the same runtime type, so the cast cannot fail.
            /// Children are then compared by id, position by position, so the same nodes in a
            /// different order are not equal.
            /// </summary>
            public override bool Equals(object view)
            {
                if (!base.Equals(view))
                {
                    return false;
                }
                var subsetView = (SubsetView)view;
                if (Children.Length != subsetView.Children.Length)
                {
                    return false;
                }
                for (int i = 0; i < Children.Length; i++)
                {
                    if (Children[i].getId() != subsetView.Children[i].getId())
                    {
                        return false;
                    }
                }
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Shows the results of a QueryLibrary. It starts recursive, with no folder restriction and
        /// no children, so its filter stays empty until getChanges runs. getChanges fetches the
        /// children from the query library and stores them, and later filters list those nodes. The
        /// view claims HasGetChangesPriority so that a CombinedView hands change requests to it.
        /// </summary>
        internal class SearchQueryView : SubsetView
        {
            private readonly QueryLibrary _queryLibrary;

            public SearchQueryView(QueryLibrary queryLibrary) :
                base((VFContentLibrary)queryLibrary.Library, null, null, DisplayStrings.SearchResultsView, true)
            {
                _queryLibrary = queryLibrary;
            }

            public override ContentChanges getChanges(Folder folder, String token, String[] invalidatedIds, ChangeRefreshType refresh, QueryArguments args)
            {
                // All parameters are ignored; each call runs the query again and replaces Children
                // with the updated nodes.
                ContentChanges changes = _queryLibrary.getChildren(null, ChangeRefreshType.None, new NullContentTaskProgress());
                Children = changes.getUpdatedNodes();
                return changes;
            }

            public override string getString(string propertyName)
            {
                switch (propertyName)
                {
                    case HasGetChangesPriority: return bool.TrueString;
                }
                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// Exposes its nodes as additional items with no display name and no recursion. The ID or
        /// FileRef filter is produced only when the library is an SPLibrary; otherwise the filter
        /// is null.
        /// </summary>
        internal class AdditionalItemsView : SubsetView
        {
            public AdditionalItemsView(VFContentLibrary lib, Folder loc, ContentNode[] nodes) :
                base(lib, loc, nodes, null, false)
            {
            }

            public override ContentNode[] getAdditionalItems()
            {
                return Children;
            }

            public override string getQueryFilter()
            {
                return _library is SPLibrary ? base.getQueryFilter() : null;
            }
        }

        /// <summary>
        /// A single comparison on one field. For IsNull the filter is just the operator around a
        /// FieldRef; for other operators the field's own formatFieldAndValue writes both field and
        /// value. The field argument is cast to VFFieldDefinition, so any other field type throws
        /// InvalidCastException.
        /// </summary>
        internal class FieldQueryView : NoView
        {
            private readonly VFFieldDefinition _field;
            private readonly object _value;
            private readonly CamlOperator _op;

            public FieldQueryView(String name, VFContentLibrary lib, FieldDefinition field, object value, CamlOperator op)
                : base(lib, name)
            {
                _field = (VFFieldDefinition)field;
                _value = value;
                _op = op;
            }

            public FieldQueryView(VFContentLibrary lib, FieldDefinition field, object value, CamlOperator op)
                : base(lib)
            {
                _field = (VFFieldDefinition)field;
                _value = value;
                _op = op;
            }

            public override string getQueryFilter()
            {
                return (_op == CamlOperator.IsNull) ?
                    String.Format("<{0}><FieldRef Name=\"{1}\"/></{0}>", _op, _field.getName()) :
                    String.Format("<{0}>{1}</{0}>", _op, _field.formatFieldAndValue(_value));
            }

            public override bool Equals(Object view)
            {
                // Equality and the hash both use the generated filter text. Views that compare
                // equal produce the same filter and so the same hash.
                return base.Equals(view) && (view as FieldQueryView).getQueryFilter() == getQueryFilter();
            }

            public override int GetHashCode()
            {
                return getQueryFilter().GetHashCode();
            }
        }

        /// <summary>
        /// Takes its library and a formatted name from the source view, but none of the source's
        /// query parts. It caps both the per-page and the total row limit at itemsCount and sorts
        /// by Modified, newest first.
        /// </summary>
        internal class RecentItemsView : NoView
        {
            private readonly int _rowLimit;
            public RecentItemsView(SPLibraryView src, int itemsCount) :
                base(src._library, string.Format(DisplayStrings.RecentItemsViewName, src.getDisplayName()))
            {
                _rowLimit = itemsCount;
            }

            public override bool Equals(Object view)
            {
                // Beyond the inherited checks, the counts must match. Hash collisions between
                // different counts are allowed because the hash ignores the count.
                return base.Equals(view) && getRowLimit(false) == ((SPLibraryView)view).getRowLimit(false);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override int getRowLimit(bool isPerPage)
            {
                return _rowLimit;
            }

            public override string getQueryOrderBy()
            {
                return "<FieldRef Name=\"Modified\" Ascending=\"false\"/>";
            }

            public override string getString(string propertyName)
            {
                if (propertyName == "library.view.IsRecentItemsView")
                    return bool.TrueString;
                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// Sorts by a single field. When clientSide is set the server query gets no OrderBy (null),
        /// while getOrderByFields still reports the field for sorting done elsewhere. Ascending is
        /// written as bool text, "True" or "False".
        /// </summary>
        internal class OrderByView : NoView
        {
            private readonly SortingField[] _sortFields;
            private readonly bool _clientSide;

            public OrderByView(VFContentLibrary lib, SortingField sortField, bool clientSide)
                : base(lib, null)
            {
                if (sortField == null)
                    throw new ArgumentNullException("field");
                _sortFields = new SortingField[] { sortField };
                _clientSide = clientSide;
            }

            public override SortingField[] getOrderByFields()
            {
                return _sortFields;
            }

            public override string getQueryOrderBy()
            {
                return _clientSide ?
                    null : 
                    string.Format("<FieldRef Name=\"{0}\" Ascending=\"{1}\"/>", _sortFields[0].fieldName, _sortFields[0].ascending);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override bool Equals(Object view)
            {
                return base.Equals(view) && _sortFields[0].Equals(((OrderByView)view)._sortFields[0]);
            }
        }

        /// <summary>
        /// Supplies only a visible-field list. A null list is rejected at construction, and
        /// equality compares the fields in order.
        /// </summary>
        internal class VisibleFieldsView : NoView
        {
            private readonly FieldDefinition[] _visibleFields;

            public VisibleFieldsView(VFContentLibrary lib, FieldDefinition[] visibleFields)
                : base(lib, null)
            {
                if (visibleFields == null)
                    throw new ArgumentNullException("field");
                _visibleFields = visibleFields;
            }

            public override FieldDefinition[] getVisibleFields()
            {
                return _visibleFields;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override bool Equals(Object view)
            {
                return base.Equals(view) && ArrayEquals(_visibleFields, ((VisibleFieldsView)view)._visibleFields);
            }

            /// <summary>
            /// Same length and equal items in the same order; two nulls are equal.
            /// </summary>
            private static bool ArrayEquals(object[] a, object[] b)
            {
                if (a == null || b == null)
                    return a == b;
                if (a.Length != b.Length)
                    return false;
                for (int i = 0; i < a.Length; i++)
                {
                    if (!Equals(a[i], b[i]))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Shows items checked out to the current user. The flat variant filters only on
        /// CheckoutUser and uses RecursiveAll scope. The other variant also matches folder rows
        /// through an Or and keeps the default scope. The UseFlatMyCheckedOutView setting decides
        /// between them, with the site version check passed to isTrue as its argument.
        /// </summary>
        internal class MyCheckedOutItemsView : NoView
        {
            private const string MyCheckedOutQuery =
                "<Eq><FieldRef Name=\"CheckoutUser\"/><Value Type=\"Integer\"><UserID Type=\"Integer\" /></Value></Eq>";

            internal const string FoldersQuery = "<Eq><FieldRef Name=\"FSObjType\" /><Value Type=\"Text\">1</Value></Eq>";

            private const string FoldersOrMyyCheckedOutQuery =
                "<Or><Eq><FieldRef Name=\"FSObjType\" /><Value Type=\"Text\">1</Value></Eq>" + MyCheckedOutQuery + "</Or>";


            private readonly bool _useFlatView;

            public MyCheckedOutItemsView(VFContentLibrary lib) : base(lib, DisplayStrings.ViewsMyCheckedOutDocs)
            {
                var site = lib.getSite() as SPSite;
                _useFlatView = SPSiteConfiguration.UseFlatMyCheckedOutView.isTrue(site != null && site.IsSharePoint2019OrLater);
            }

            public override string getQueryFilter()
            {
                return _useFlatView ? MyCheckedOutQuery : FoldersOrMyyCheckedOutQuery;
            }

            public override SPLibraryViewScope getViewScope()
            {
                return _useFlatView ? SPLibraryViewScope.RecursiveAll : base.getViewScope();
            }

            /// <summary>
            /// The fixed id makes all such views of one library equal and gives them the same hash.
            /// </summary>
            public override string getId()
            {
                return "com.daltedor.contentlibrary.sharepoint.MyCheckedoutView";
            }

            public override string getString(string propertyName)
            {
                switch (propertyName)
                {
                    case "library.view.IsMyCheckedOutView":

                        return bool.TrueString;
                }

                return base.getString(propertyName);
            }
        }

        /// <summary>
        /// A recursive view that always uses strict view fields, so hasSameQuery compares its field
        /// sets. Its fixed id makes instances in one library equal.
        /// </summary>
        internal class RecursiveAllItemsView : RecursiveScopeView
        {
            public RecursiveAllItemsView(VFContentLibrary lib) : base(lib, DisplayStrings.NoViewRecursive)
            {
            }

            public override bool useStrictViewFields()
            {
                return true;
            }

            public override string getId()
            {
                return "com.daltedor.contentlibrary.sharepoint.RecursiveAllItems";
            }
        }

        /// <summary>
        /// Returns the given filter text as it is, with no check that it is well-formed. Equality
        /// ignores the filter, so two such views in one library compare equal whatever their
        /// filters.
        /// </summary>
        internal class AdditionalQueryView : NoView
        {
            private readonly string _xmlFilterQuery;
            public AdditionalQueryView(VFContentLibrary lib, String name, string filterQuery) :
                base(lib, name)
            {
                _xmlFilterQuery = filterQuery;
            }

            public override string getQueryFilter()
            {
                return _xmlFilterQuery;
            }
        }
    }
}
