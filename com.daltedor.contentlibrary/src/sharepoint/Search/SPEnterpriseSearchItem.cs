/*
 * Adapts one enterprise search result (SearchItem) and the virtual library that returned it into a
 * ContentNode. Simple getters read straight from the SearchItem. Name, path and parent URL start
 * from the escaped search access URL and strip the site prefix and SharePoint form-page suffixes.
 * The site URL is worked out lazily through the library's site, with fallbacks, and then cached.
 * Metadata lookups flatten taxonomy values, and items sort by descending rank, then by access URL.
 */
using System;
using System.Text.RegularExpressions;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    abstract internal class SPEnterpriseSearchItem : ContentNode, IPropertiesBase, SearchNodeWithMetadata, SearchNode, IComparable<SPEnterpriseSearchItem>, IComparable
    {
        #region Fields
        SearchItem _item;
        /// <summary>
        /// Null until the first getSiteUrl call; after that it holds whichever fallback succeeded
        /// and is not recomputed, even if Item is replaced.
        /// </summary>
        string _realSiteUrl;
        SPVirtualBaseLibrary _lib;
        #endregion

        #region Constants
        /// <summary>
        /// Matches a page inside a Forms folder at the end of a URL, e.g.
        /// "/Docs/Forms/AllItems.aspx", which names a library view rather than an item.
        /// </summary>
        protected const string PATTERN_FORMS_ASPX = @"(\/Forms\/.*\.aspx)$";
        protected const string PATTERN_DISPFORM_ASPX = @"(\/DispForm.aspx)$";
        /// <summary>
        /// The Forms group is optional and the pattern is unanchored, so IsMatch succeeds for any
        /// URL that contains "ID=" anywhere.
        /// </summary>
        protected const string PATTERN_FORMS_ASPX_BY_ID = @"(\/Forms\/.*\.aspx)?ID=.*";
        #endregion

        #region Properties
        public SearchItem Item
        {
            get { return _item; }
            set { _item = value; }
        }
        #endregion

        #region Methods
        public SPEnterpriseSearchItem(SPVirtualBaseLibrary lib, SearchItem item)
        {
            _item = item;
            _lib = lib;
        }

        public abstract void accept(ContentNodeVisitor visitor);

        /// <summary>
        /// Returns the answer as a "True"/"False" string so that getString can return it for
        /// "node.ReceivedById".
        /// </summary>
        internal string byId()
        {
            string url = getAccessUrl();
            if (Regex.IsMatch(url, PATTERN_FORMS_ASPX_BY_ID))
            {
                return bool.TrueString;
            }
            return bool.FalseString;
        }
        internal string getSiteUrl()
        {
            if (_realSiteUrl == null)
            {
                try
                {
                    _realSiteUrl = _lib.getSite().getSiteUrl(_item.EncodedAbsUrl);
                }
                catch
                {
                    try
                    {
                        _realSiteUrl = new Uri(getUrl()).GetLeftPart(UriPartial.Authority);
                    }
                    catch
                    {
                        _realSiteUrl = getUrl();
                    }
                }
            }

            return _realSiteUrl;
        }
        #endregion

        #region Object methods
        public override string ToString()
        {
            return getAccessUrl();
        }
        #endregion

        #region SearchNode methods

        public string getDescription()
        {
            return _item.Description;
        }

        public string getHitHighlightedSummary()
        {
            return _item.HitHighlightedSummary;
        }

        public double getRank()
        {
            return _item.Rank;
        }

        /// <summary>
        /// Only a SPEnterpriseSearchResultsLibrary has a query URL; under any other library this
        /// returns null.
        /// </summary>
        public string getQueryUrl()
        {
            SPEnterpriseSearchResultsLibrary lib = _lib as SPEnterpriseSearchResultsLibrary;
            return lib != null ? lib.QueryUrl : null;
        }

        /// <summary>
        /// For ID-style URLs the last segment is a form page with a query, so LinkFileName is used
        /// instead. Otherwise the last segment is unescaped, e.g. ".../Docs/My%20File.docx" gives
        /// "My File.docx"; a URL without '/' is used whole.
        /// </summary>
        public virtual string getName()
        {
            string url = getAccessUrl();
            if (Regex.IsMatch(url, PATTERN_FORMS_ASPX_BY_ID)) return _item.LinkFileName;
            string name = url.Substring(url.LastIndexOf('/') + 1).UnescapeDataStringEx();
            return _lib.getSite().isTrue("site.AllowSpecialCharactersInFileFolderNames") ? name.unescapeSpecialCharacters() : name;
        }

        /// <summary>
        /// Both URLs are escaped the same way so that the site prefix length lines up. The access
        /// URL must start with the site URL, or Remove cuts the wrong characters, or throws if the
        /// site URL is longer. Example: ".../sites/a/Docs/Forms/AllItems.aspx" with site
        /// ".../sites/a" gives "/Docs".
        /// </summary>
        public virtual string getPath()
        {
            string path = SPUtils.EscapeUriString(getAccessUrl());
            string siteUrl = SPUtils.EscapeUriString(getSiteUrl());
            string relPath = path.Remove(0, siteUrl.Length);

            if (Regex.Match(relPath, PATTERN_FORMS_ASPX).Success)
                relPath = Regex.Replace(relPath, PATTERN_FORMS_ASPX, string.Empty);
            else if (Regex.Match(relPath, PATTERN_DISPFORM_ASPX).Success)
                relPath = Regex.Replace(relPath, PATTERN_DISPFORM_ASPX, string.Empty);
            return relPath.UnescapeDataStringEx();
        }

        /// <summary>
        /// Both the id and getUrl return EncodedAbsUrl; only getAccessUrl uses the search access
        /// URL.
        /// </summary>
        public string getId()
        {
            return Item.EncodedAbsUrl;
        }

        public string getUrl()
        {
            return Item.EncodedAbsUrl;
        }

        public string getAccessUrl()
        {
            return SPUtils.EscapeUriString(Item.getSearchAccessUrl(), ContentNodePathHelper.allowSpecialCharacters(_lib.getSite()));
        }

        public MetadataItem getMetadata()
        {
            return null;
        }

        /// <summary>
        /// Search results have no folder chain, so the parent is the library directly.
        /// </summary>
        public ContentNode getParent()
        {
            return _lib;
        }

        public ContentLibrary getLibrary()
        {
            return _lib;
        }

        public virtual ContentSite getSite()
        {
            return _lib.getSite();
        }

        public ContentNode getUnderlyingNode()
        {
            return this;
        }

        /// <summary>
        /// "hrmAppIcon" is computed rather than read, and "hrmSiteName" is an alias for the
        /// SiteTitle metadata key. forSort is not used. Taxonomy values ("owstaxId..." containing
        /// '|') are split into entries on ';', CR or LF. Each entry is split into at most three
        /// parts on '|', and the third part is kept only when the first is "L0". Example:
        /// "L0|#a|Finance;L0|#b|HR" gives "Finance,HR".
        /// </summary>
        public virtual string getFieldValue(string key, bool forSort)
        {
            if (key == "hrmAppIcon") return getAppIcon();
            if (key == "hrmSiteName") key = "SiteTitle";
            string retVal = null;
            if (key.NotEmpty() && _item.Metadata != null) _item.Metadata.TryGetValue(key, out retVal);
            if (retVal != null && retVal.Contains("|") && key.StartsWithIgnoreCase("owstaxId"))
            {
                var list = retVal.Split(new char[] { ';', '\n', '\r' });
                retVal = removeEmpty(Coll.ConvertAll<string, string>(list, t => { var arr = t.Split(new char[] { '|' }, 3); return (arr.Length == 3 && arr[0] == "L0") ? arr[2] : null; })).join(",");               
            }
            return retVal;
        }
        /// <summary>
        /// Modified is returned as its raw value so that it sorts by date; other fields sort as
        /// their string, and an empty value yields null.
        /// </summary>
        public virtual object[] getFieldComparableValues(string fieldName)
        {
            if (fieldName == "Modified") return new object[] { Item.Modified };
            string val = getFieldValue(fieldName, true);
            return val.NotEmpty() ? new [] { val } : null;
        }
        /// <summary>
        /// Names not listed return null.
        /// </summary>
        public virtual string getString(string propertyName)
        {
            System.Uri uri;
            string path;
            switch (propertyName)
            {
                case "searchnode.SiteCollectionUrl": return Item.SiteCollectionUrl;
                // True when the hit is the site collection root itself, which has no containing
                // parent.
                case "searchnode.NoContainingParent": return (Item.EncodedAbsUrl.EqualsIgnoreCase(Item.SiteCollectionUrl)).ToString();
                case "node.UrlBasedBreadCrumb":
                case "node.NoCut":
                case "node.NoDelete":
                case "node.NoShare":
                case "node.NoVersionHistory":
                    return bool.TrueString;
                case "node.SiteUrl": return getSiteUrl();
                case "node.ParentUrl":
                    uri = new Uri(getAccessUrl());
                    path = uri.AbsolutePath;
                    if (Regex.IsMatch(uri.AbsoluteUri, PATTERN_FORMS_ASPX_BY_ID))
                        path = Regex.Replace(path, PATTERN_FORMS_ASPX, string.Empty).TrimEnd('/');
                    else if (Regex.Match(path, PATTERN_FORMS_ASPX).Success)
                    {
                        path = Regex.Replace(path, PATTERN_FORMS_ASPX, string.Empty).TrimEnd('/');
                        if (path.LastIndexOf('/') != -1)
                        {
                            path = path.Substring(0, path.LastIndexOf('/'));
                        }

                    }
                    else if (Regex.Match(path, PATTERN_DISPFORM_ASPX).Success)
                        path = Regex.Replace(path, PATTERN_DISPFORM_ASPX, string.Empty).TrimEnd('/');
                    else if (path.LastIndexOf('/') != -1)
                    {
                        path = path.Substring(0, path.LastIndexOf('/'));
                    }
                    return uri.GetLeftPart(UriPartial.Authority) + path;
                case "node.InternalItemId": int internalItemId = _item.DocId; return internalItemId.ToString();
                case "node.ReceivedById": return byId();
            }
            return null;
        }

        /// <summary>
        /// Drops the null entries that the taxonomy converter produces for non-"L0" parts, as well
        /// as empty ones.
        /// </summary>
        static System.Collections.Generic.IList<string> removeEmpty(string[] vals)
        {
            var retVal = new System.Collections.Generic.List<string>(vals.Length);
            foreach (var item in vals) if (item.NotEmpty()) retVal.Add(item);
            return retVal;
        }
        /// <summary>
        /// A team-backed group wins over the host check; a root site ending in "-my.sharepoint.com"
        /// is OneDrive; anything else is SharePoint.
        /// </summary>
        string getAppIcon()
        {
            var groupsInfo = Office365Configuration.Office365GroupsInfo;
            var containingGroupId = groupsInfo.getContainingGroupId(getUrl());
            if (containingGroupId.NotEmpty() && groupsInfo.isTeam(containingGroupId)) return "Teams";
            if (WebHelpers.getRootSite(getUrl()).EndsWithIgnoreCase("-my.sharepoint.com")) return "OneDrive";
            return "SharePoint";
        }

        public virtual bool isTrue(string propertyName)
        {
            return getString(propertyName).IsTrue();
        }
        #endregion

        #region IComparable<SPEnterpriseSearchItem> Members

        /// <summary>
        /// Negating the rank comparison puts higher ranks first: rank 3 against rank 5 gives -1 *
        /// -1 = 1, so the rank-3 item sorts later. Equal ranks fall back to a culture-sensitive
        /// comparison of the access URLs.
        /// </summary>
        public int CompareTo(SPEnterpriseSearchItem item)
        {
            int retVal = getRank().CompareTo(item.getRank()) * -1;
            if (retVal == 0) retVal = ToString().CompareTo(item.ToString());
            return retVal;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// A null argument or any other type throws ArgumentException rather than returning a sign.
        /// </summary>
        public int CompareTo(object obj)
        {
            var item = obj as SPEnterpriseSearchItem;
            if (item == null) throw new ArgumentException("Compared object is not SPEnterpriseSearchItem");
            return CompareTo(item);
        }

        #endregion
    }
}
