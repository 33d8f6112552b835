/*
 * Queries SharePoint lists through the Lists web service and turns the returned rows into content
 * nodes, user records, field lists and exceptions. Queries are CAML XML. The requested fields are
 * split into several ViewFields nodes so that no node carries too many lookup columns.
 * PagedItemsFetcher reads each node page by page: rows of the first node create the nodes, and
 * rows of later nodes add their columns to nodes with the same ID. The change-token path runs the
 * same fetch loop while following change tokens, and can retry once without a token when the
 * result is marked invalid. User data comes from the user information list and from principal
 * resolution and is kept in SPCache, so later lookups only query what the cache lacks.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.Authentication;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.sharepoint.services.People;
using com.daltedor.utils;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.utils.log;

using ContentLibrary = com.daltedor.contentlibrary.ContentLibrary;
using System.Collections.Generic;
using System.Net;
using System.Security;

using com.daltedor.contentlibrary.utils;
using com.daltedor.configurations;
using IKVM.Attributes;
using System.Net.Mail;
using System.IO;
using java.io;
using HttpWebRequest = System.Net.HttpWebRequest;

namespace com.daltedor.contentlibrary.sharepoint
{
	internal static class SPUtils
	{
        /// <summary>
        /// Produces the reader for one page, given query options that may carry a Paging element;
        /// PagedItemsFetcher.ReadItems stops paging as soon as it returns null.
        /// </summary>
        private delegate SharePointListDataReader readerFunc(System.Xml.XmlNode optionsXml);

        /// <summary>
        /// Upper bound on rows per Lists request and on IDs per CAML batch: getContentNodesByIds
        /// and getRefreshedContentNodes slice their input into groups of this size, and the change
        /// reader asks for at most this many rows per call.
        /// </summary>
        internal const int ItemsPerPage = 1500;
        private const string NOT_ALLOWED_IN_FOLDERS = "NotAllowedInFolders_";
        private const string ALLOWED_IN_FOLDERS = "AllowedInFolders_";
        private const string CHECK_SUBFOLDERS = "/*";
        private const char SUBFOLDERS_SEPARATOR = '/';
        private const char ALLOWED_IN_FOLDERS_SEPARATOR = ';';
        /// <summary>
        /// Matches an "_vti_history/&lt;digits&gt;/" segment that directly follows a '/', ignoring
        /// case; removing it turns a version file URL into the URL of the current file.
        /// </summary>
        private static readonly Regex VersionUrlPart = new Regex(@"(?<=/)_vti_history/[\d]+/", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Keys compare ordinally ignoring case, and the Synchronized wrapper serializes writes so
        /// the table can be shared between threads.
        /// </summary>
        internal static Hashtable CreateIgnoreCaseSyncHashtable()
        {
            return Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
        }

        internal static string GetSiteFromUrl(string url)
        {
            string ret = String.Empty;
            try
            {
                var uri = new Uri(url);

                ret = Uri.UnescapeDataString(uri.Host + uri.AbsolutePath).Trim('/');
     
            }
            catch (UriFormatException) { }
            
            return ret;
        }

         /// <summary>
         /// Returns the _dlc_DocIdUrl value only when the field holds a URLValue whose URL contains
         /// "DocIdRedir.aspx?ID=" in any case; a null node, missing metadata, another value type or
         /// a URL without that marker all give the empty string.
         /// </summary>
         internal static string getDocumentIdURL(ContentNode node)
        {
            if (node != null && node.getMetadata() != null)
            {
                FieldValue val = node.getMetadata().getFieldValue("_dlc_DocIdUrl", true);
                if (val != null && val is metadata.URLValue)
                {
                    string str = ((metadata.URLValue)val).getUrl();
                    if ((CultureUtils.NotEmpty(str)) && Regex.IsMatch(str, @"DocIdRedir\.aspx\?ID=", RegexOptions.IgnoreCase))
                        return str;
                }
            }
            return String.Empty;
        }

         internal static string GetFileName(ContentLibrary library, string url)
         {
             string accessUrl = library.getAccessUrl();
             string fileName = url.Remove(0, accessUrl.Length + 1);
             return fileName;
         }
         /// <summary>
         /// Keeps the text after the last '/', so "F/a.doc" gives "a.doc"; without a slash
         /// LastIndexOf returns -1 and the whole name is kept.
         /// </summary>
         internal static string GetFileNameWithoutFolder(ContentLibrary library, string url)
         {
             var fileName = GetFileName(library, url);
             return fileName.Substring(fileName.LastIndexOf("/") + 1);
         }

        /// <summary>
        /// Resolves the path returned by WebHelpers.getPathFromUrl against the absolute URL, then
        /// unescapes the path part of the result and drops its leading slashes.
        /// </summary>
        internal static string GetPathWithSubsite(string encodedAbsUrl)
        {
            Uri absolutePath = new Uri(new Uri(encodedAbsUrl), WebHelpers.getPathFromUrl(encodedAbsUrl));
            var res = GetUnescapedPath(absolutePath.AbsoluteUri);
            if (res != null)
                res = res.TrimStart('/');
            return res;
        }

        internal static string GetUnescapedPath(string path)
        {
            return Uri.UnescapeDataString(
                new UriBuilder(path).Path
            );
        }

        /// <summary>
        /// Takes the site prefix from the folder's library, which must be an SPLibrary or the cast
        /// throws.
        /// </summary>
        internal static string GetServerUrl(string name, Folder folder)
        {
            return GetServerUrl(name, folder.getPath(), ((SPLibrary)folder.getLibrary()).SitePrefix);
        }
        /// <summary>
        /// Both overloads join with a single '/' and do no escaping or slash trimming.
        /// </summary>
        internal static string GetRelativeUrl(string folderPath, string name)
        {
            return folderPath + "/" + name;
        }
        internal static string GetRelativeUrl(Folder folder, string name)
        {
            return folder.getPath() + "/" + name;
        }

        /// <summary>
        /// A null or blank prefix is ignored; otherwise it is prepended, e.g. name "a.doc", folder
        /// "Docs/F" and prefix "sites/x" give "sites/x/Docs/F/a.doc".
        /// </summary>
        internal static string GetServerUrl(string name, string folder, string sitePrefix)
        {
            string serverUrl = folder + "/" + name;
            if (sitePrefix != null && !sitePrefix.Trim().Equals(String.Empty))
            {
                serverUrl = sitePrefix + "/" + serverUrl;
            }
            return serverUrl;
        }
        /// <summary>
        /// Looks an item up by its path with recursive options and no parent folder; when several
        /// rows match, the first row returned is used. Errors are logged and give null, as does an
        /// empty result.
        /// </summary>
        internal static ContentNode getContentNode(SPLibrary library, string itemPath)
        {
            try
            {
                var listQuery = SPXmlUtils.GetCAMLQuery(itemPath);
                var queryOptions = SPXmlUtils.getOptionsRecursiveAllXml();

                var items = getListItems(library, null, listQuery, queryOptions, SortingField.Id);
                if (items == null || items.Length == 0)
                    return null;
                return items[0];
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "getItem({0}) failed", itemPath);
            }
            return null;
        }

        /// <summary>
        /// Scopes the query options to the folder's escaped path and matches the file name inside
        /// that folder with the site prefix; getContentNodeByQuery then requires exactly one
        /// matching row.
        /// </summary>
        internal static ContentNode getContentNode(SPLibrary library, Folder folder, string fileName)
        {
            Logger.Debug("SPUtils.getDocument({0}, {1}, {2})", library.getName(), folder.getPath(), fileName);

            var queryOptions = SPXmlUtils.getOptionsXml(ContentNodePathHelper.getPathEscapedSpecial(folder), true);
            var listQuery = SPXmlUtils.GetCAMLQuery(fileName, folder.getPath(), library.SitePrefix);
            return getContentNodeByQuery(library, folder, listQuery, queryOptions, SortingField.Id);
        }

        /// <summary>
        /// Treats the query as a unique lookup: no rows and more than one row both log a debug line
        /// and return null, so the caller cannot tell an ambiguous match from a missing item. Any
        /// exception is logged with the query XML and also gives null.
        /// </summary>
        private static ContentNode getContentNodeByQuery(SPLibrary library, Folder parent,
            XmlNode listQuery, XmlNode queryOptions, params SortingField[] orderBy)
        {
            try
            {
                var items = getListItems(library, parent, listQuery, queryOptions, orderBy);
                if (items == null || items.Length == 0)
                {
                    Logger.Debug("SPUtils.getContentNodeByQuery({0}, {1}, {2}) - no items detected", library.getName(), listQuery.OuterXml, queryOptions.OuterXml);
                    return null;
                }
                if (items.Length > 1)
                {
                    Logger.Debug("SPUtils.getContentNodeByQuery({0}, {1}, {2}) - too many items({3}) detected", library.getName(), listQuery.OuterXml, queryOptions.OuterXml, items.Length);
                    return null;
                }
                return items[0];
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SPUtils.getContentNodeByQuery({0}, {1}, {2}) failed", library.getName(), listQuery.OuterXml, queryOptions.OuterXml);
            }
            return null;
        }

        /// <summary>
        /// Splits the IDs into batches of ItemsPerPage and appends each batch's results to one
        /// list. For 3200 IDs the slices are [0,1500), [1500,3000) and [3000,3200); count is the
        /// end index, not a length. When all IDs fit in one batch the input array is passed on
        /// without a copy. An empty array yields an empty result without any request.
        /// </summary>
        internal static ContentNode[] getContentNodesByIds(SPLibrary library, long[] ids)
        {
            var documents = new ArrayList();
            for (int offset = 0; offset < ids.Length; offset += ItemsPerPage)
            {
                var part = ids;
                var count = Math.Min(ids.Length, offset + ItemsPerPage);
                if (offset > 0 || count < ids.Length)
                {
                    part = new long[count - offset];
                    Array.Copy(ids, offset, part, 0, count - offset);
                }
                getContentNodesByIds(library, part, documents);
            }
            return (ContentNode[])documents.ToArray(typeof(ContentNode));
        }

        /// <summary>
        /// Queries one batch of IDs across all folders, choosing the CAML form by whether the site
        /// reports SharePoint 2007. No field list is passed and hidden fields are filtered, so with
        /// StrictViewFields off a single non-lookup ViewFields node is used. A null result adds
        /// nothing.
        /// </summary>
        internal static void getContentNodesByIds(SPLibrary library, long[] ids, ArrayList res)
        {
            Logger.Debug("SPUtils.getDocumentsByIds({0}, {1})", library.getName(), ids);

            var queryOptions = SPXmlUtils.getOptionsRecursiveAllXml();
            bool use2005Mode = !((SPSite)library.getSite()).IsSharePoint2007;
            var documentIdsQuery = SPXmlUtils.GetCAMLQuery(ids, use2005Mode);

            var items = getListItems(library, library, documentIdsQuery, queryOptions, SplitLookupFields(library, null, true, true, SortingField.Id));
            if (items == null)
                return;

            res.AddRange(items);
        }

        /// <summary>
        /// Batches exactly like getContentNodesByIds so a refresh never asks for more than
        /// ItemsPerPage IDs at once; results come back in batch order.
        /// </summary>
        internal static ContentNode[] getRefreshedContentNodes(SPLibrary library, ContentNode[] nodes)
        {
            var documents = new ArrayList();
            for (int offset = 0; offset < nodes.Length; offset += ItemsPerPage)
            {
                var part = nodes;
                var count = Math.Min(nodes.Length, offset + ItemsPerPage);
                if (offset > 0 || count < nodes.Length)
                {
                    part = new ContentNode[count - offset];
                    Array.Copy(nodes, offset, part, 0, count - offset);
                }

                getRefreshedContentNodes(library, part, documents);
            }

            return (ContentNode[])documents.ToArray(typeof(ContentNode));
        }

        /// <summary>
        /// Only the first node's parent is examined, so all nodes are taken to share it. A lazy
        /// folder is turned into its real folder through getRealFolder(false); a parent that is
        /// neither lazy nor an SPFolder gives null, as does a null or empty array.
        /// </summary>
        private static Folder getResolvedFolder(ContentNode[] nodes)
        {
            if (Coll.isEmptyOrNull(nodes))
                return null;

            Folder parent = (Folder)nodes[0].getParent();
            if (parent is SPLazyFolder)
                return ((SPLazyFolder)parent).getRealFolder(false);
            return parent as SPFolder;
        }

        /// <summary>
        /// Re-reads the given nodes by their IDs, which must parse as longs. Fields are the
        /// library's non-excluded fields that are explicitly included in queries, widened to all
        /// non-excluded library fields when any node has metadata without a content type, plus
        /// every field of each distinct content type seen. Nodes with no metadata at all add no
        /// content type and do not widen the list. Duplicate fields do no harm because
        /// SplitLookupFields skips names already added.
        /// </summary>
        internal static void getRefreshedContentNodes(SPLibrary library, ContentNode[] origNodes, ArrayList res)
        {
            var folder = getResolvedFolder(origNodes) ?? library;

            var ids = new long[origNodes.Length];
            for (int i = 0; i < origNodes.Length; i++)
                ids[i] = CultureUtils.InvParseLong(origNodes[i].getId());
            Logger.Debug("SPUtils.getRefreshedContentNodes({0}: {1} items)", library.getName(), origNodes.Length);

            var queryOptions = SPXmlUtils.getOptionsRecursiveAllXml();
            bool use2005Mode = !((SPSite)library.getSite()).IsSharePoint2007;
            var documentIdsQuery = SPXmlUtils.GetCAMLQuery(ids, use2005Mode);
            bool hasMetadatalessItems = false;
            // Used as a set so each content type's fields are added once however many nodes share
            // it.
            var cts = new Dictionary<ContentType, bool>();
            foreach (var item in origNodes)
            {
                if (item.getMetadata() != null)
                {
                    if (item.getMetadata().getContentType() != null)
                        cts[item.getMetadata().getContentType()] = true;
                    else
                        hasMetadatalessItems = true;
                }
            }

            var fields = new List<FieldDefinition>();
            foreach (var fieldDef in library.getFieldsDefinition())
            {
                if (library.isExcludedFromQuery(fieldDef))
                    continue;
                if (hasMetadatalessItems || library.isIncludedInQuery(fieldDef))
                    fields.Add(fieldDef);
            }

            foreach (var ct in cts.Keys)
                foreach (var fieldDef in ct.getFieldsDefinition())
                    fields.Add(fieldDef);

            // The collected fields are split into ViewFields nodes and read under the resolved
            // folder, or under the library when no folder was found.
            var items = getListItems(library, folder, documentIdsQuery, queryOptions,
                                     SplitLookupFields(library, fields.ToArray(), SortingField.Id));
            if (items != null)
                res.AddRange(items);
        }

        /// <summary>
        /// The unique-ID CAML string is parsed into its own XmlDocument; a matching item that is
        /// not a Document gives null through the as cast, just like a missing or ambiguous match.
        /// </summary>
        internal static Document getDocumentByUniqueId(SPLibrary library, Folder folder, string id)
        {
            Logger.Debug("SPUtils.getDocumentByUniqueId({0}, {1})", library.getName(), id);

            XmlNode queryOptions = SPXmlUtils.getOptionsXml(ContentNodePathHelper.getPathEscapedSpecial(folder));

            var doc = new XmlDocument();
            doc.LoadXml(SPXmlUtils.GetCAMLUniqueIdQuery(id));

            return getContentNodeByQuery(library, folder, doc, queryOptions, SortingField.Id) as Document;
        }

        /// <summary>
        /// Queries the user list with a CAML condition built around the &lt;UserID/&gt; element and
        /// no row limit (-1), then wraps the first row; no rows or an error give null.
        /// resolveUserInfos also stores the row in SPCache.
        /// </summary>
        internal static UserInfo getLoggedInUser(SPSite site)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(SPXmlUtils.GetCAMLIdQuery("<UserID/>", true));

                var list = resolveUserInfos(site, "UserInfo", new List<string>(), doc, -1);

                if (list.Count > 0)
                    return SPUserInfo.create(site, list[0]);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Getting user name failed.");
            }
            return null;
        }

        /// <summary>
        /// Reads every item under the folder with an empty query and no sort fields.
        /// </summary>
        internal static ContentNode[] getListItems(Folder parent, XmlNode optionsXml)
        {
            var query = SPXmlUtils.CreateEmptyQuery();
            return getListItems(parent, query, optionsXml, new SortingField[0]);
        }

        /// <summary>
        /// Uses the parent folder's library, which must be an SPLibrary.
        /// </summary>
        internal static ContentNode[] getListItems(Folder parent, XmlNode query, XmlNode optionsXml,
            params SortingField[] orderBy)
        {
            return getListItems((SPLibrary)parent.getLibrary(), parent, query, optionsXml, orderBy);
        }

        /// <summary>
        /// With no explicit fields, SplitLookupFields decides the ViewFields nodes from the library
        /// settings; sort fields that are lookups count toward each node's lookup threshold.
        /// </summary>
        internal static ContentNode[] getListItems(SPLibrary library, Folder parent, XmlNode query,
            XmlNode optionsXml, params SortingField[] orderBy)
        {
            return getListItems(library, parent, query, optionsXml, SplitLookupFields(library, null, orderBy));
        }

        /// <summary>
        /// Reads items changed since combinedToken, one ViewFields node at a time. The first node
        /// creates the nodes and parses the change XML; later nodes only add their columns to nodes
        /// already created. Each Lists request carries the current change token, and while the
        /// response reports more changes the token advances and the read repeats, up to
        /// MaxGetMoreChangesCalls times. If the change set ends up invalid the library schema is
        /// reset and, when withRetry is set, the whole read runs once more with no token.
        /// </summary>
        internal static SPContentChanges getListItemsChanges(SPLibrary library, Folder parent,
            XmlNode query, XmlNode optionsXml, XmlNode[] fieldsNodes, int baseRowLimit,
            string combinedToken, bool withRetry, bool getNextPage)
        {
            SPLibrary library1 = library;
            XmlNode query1 = query;
            optionsXml = SPXmlUtils.FinalizeQueryOptions(optionsXml);
            var conn = library1.getConnection(true);
            var changes = new SPContentChanges(combinedToken);
            var fetcher = new PagedItemsFetcher(parent, library1);
            string changesToken = null;
            // In paging mode the row limit comes from the view page size and no change token is
            // sent; otherwise the stored change token drives the read.
            if (getNextPage)
                baseRowLimit = ViewConfiguration.ViewPageSize.getInt();
            else
                changesToken = changes.getChangesToken();
            // False only for the first fields node; after it each node's rows merge into nodes the
            // first node created, and change XML is no longer parsed.
            bool updateOnly = false;
            foreach (var item in fieldsNodes)
            {
                XmlNode fields = item;
                // Every fields node restarts from the same page position: the stored page token
                // when paging, otherwise the first page.
                fetcher.PageToken = getNextPage ? changes.getPageToken() : null;
                int rowLimit = baseRowLimit;
                // An empty stored token is sent as null. Each fields node restarts from the stored
                // change token, so later passes request the same changed items as the first.
                string currentToken = changesToken != String.Empty ? changesToken : null;
                bool moreChanges = false;
                // Budget of follow-up change reads for this fields node; reaching zero while more
                // changes remain marks the whole change set invalid.
                int allowedMoreChangesReads = SPSiteConfiguration.MaxGetMoreChangesCalls.getInt();
                // Called by ReadItems once per page; returning null ends the page loop for this
                // pass.
                readerFunc func = newOptions =>
                {
                    // Either the row budget for this pass is spent or no follow-up change reads
                    // are left.
                    if (rowLimit == 0 || allowedMoreChangesReads == 0)
                    {
                        moreChanges = false;
                        if (allowedMoreChangesReads == 0)
                            changes.setNotValid(); // if there are more changes to reflect, lets do a full update.
                        return null;
                    }
                    // Each request asks for at most ItemsPerPage rows, and the limit is charged
                    // against rowLimit only when the response reports no further changes: with
                    // baseRowLimit 3000 two pages of 1500 are requested, rowLimit reaches 0 and
                    // the next call returns null.
                    int limit = Math.Min(rowLimit, ItemsPerPage);
                    // create reader
                    var reader = conn.Lists.ExecuteReader(library1.getId(), null, query1, fields, limit, newOptions, null, currentToken);
                    var node = (XmlElement)reader.ChangesNode;
                    if (!updateOnly)
                        changes.ParseXmlChanges(node, currentToken);
                    // When more changes are reported, the token from the response is used for the
                    // next request and one follow-up read is used up; the do-while loop below
                    // calls ReadItems again for it.
                    moreChanges = changes.readMoreChanges(node);
                    if (moreChanges)
                    {
                        currentToken = changes.readChangesToken(node);
                        allowedMoreChangesReads--;
                    }
                    else rowLimit -= limit;

                    return reader;
                };
                // ReadItems itself follows paging bookmarks; this outer loop repeats only while
                // the last request reported more changes.
                do
                    fetcher.ReadItems(updateOnly, optionsXml, func);
                while (moreChanges);
                updateOnly = true;
                // If the first fields node produced no nodes, the other nodes have nothing to add
                // columns to.
                if (fetcher.IsEmpty)
                {
                    break;
                }
            }
            // The fetcher's nodes replace whatever set of modified items the change set held.
            changes.SetModifiedAndNewItems(fetcher.ContentNodes);
            // A non-empty last bookmark is kept, so a read cut short by the row limit can continue
            // from it later; in paging mode the bookmark is written even when empty.
            if (CultureUtils.NotEmpty(fetcher.PageToken) || getNextPage)
                changes.setPageToken(fetcher.PageToken);
            // An invalid change set, e.g. after exhausting MaxGetMoreChangesCalls, resets the
            // cached schema; the retry passes a null token and false for both withRetry and
            // getNextPage, so it recurses at most once.
            if (!changes.isValid())
            {
                library1.ResetSchema();
                if  (withRetry) 
                    changes = getListItemsChanges(library1, parent, query1, optionsXml, fieldsNodes, baseRowLimit, null, false, false);
            }
            // The extra membership check runs only when a change token was used and the
            // configuration value, evaluated against the site's PropIsOffice365 flag, is true.
            var verifyChangesFiltering = NavigationConfiguration.GetChangesByTokenFix.getBooleanValue();
            if (CultureUtils.NotEmpty(changesToken) && verifyChangesFiltering.isTrue(library1.getSite().isTrue("PropIsOffice365")))
            {
                // in Office365, the change token does not verify authentication... go figure
                verifyChanges(changes, library1, parent, query1, optionsXml);
            }
            return changes;
        }
        /// <summary>
        /// Decides whether a changed node belongs to the requested scope. An empty path or a null
        /// parent always matches. With a Scope attribute starting with "Recursive" any node under
        /// the parent path matches; otherwise the node's path without its last segment must equal
        /// the parent path ignoring case, e.g. "Docs/F/a.doc" matches parent "Docs/F" but not
        /// "Docs". A path without '/' is compared as the empty string.
        /// </summary>
        private static bool matchesFolder(ContentNode n, Folder parent, XmlNode options)
        {
            string scope = SPXmlUtils.GetAttributeValue(SPXmlUtils.GetElementValue(options, "ViewAttributes"), "Scope");
            string path = com.daltedor.utils.Utils.removeTrailingSlash(n.getPath());
            if (String.IsNullOrEmpty(path) || parent == null)
                return true;
            if (scope.StartsWithIgnoreCase("Recursive"))
                return WebHelpers.urlStartsWith(path, parent.getPath());
            // we do not want to use n.getParent().getPath() below because it uses lazy folder
            // we are trying to prevent the creation of a new Folder here
            return com.daltedor.utils.Utils.removeTrailingSlash(parent.getPath()).EqualsIgnoreCase(
                path.Substring(0, Math.Max(path.LastIndexOf('/'), 0))
            );
        }

        /// <summary>
        /// Drops from the change set updated nodes outside the folder scope and, when the original
        /// query has a Where clause, nodes that fail it: surviving IDs are re-queried with the
        /// original Where text plus the ID list, and only nodes returned again are kept. The
        /// finally block runs on every path, including the early return without a Where clause and
        /// on errors, and turns every dropped node into a deleted ID. On error res holds whatever
        /// filtering had completed.
        /// </summary>
        private static void verifyChanges(SPContentChanges changes, SPLibrary library,
            Folder parent, XmlNode origQuery, XmlNode optionsXml)
        {
            var res = changes.getUpdatedNodes();
            try
            {
                res = Array.FindAll(res, n => matchesFolder(n, parent, optionsXml));
                // no where clause - all result should be filter properly
                var fields = new FieldsRefCreator(library, true, null).Start().Finish(false);
                var whereNode = SPXmlUtils.GetElementValue(origQuery, "Where");
                if (whereNode == null || String.IsNullOrEmpty(whereNode.InnerXml))
                    return;

                // Maps each node by its numeric ID so that IDs read back from the server can be
                // turned into the original nodes.
                var true_res = new ClosedDictionary<long, ContentNode>(
                    res, n => CultureUtils.InvParseLong(n.getId()));
                var ids = true_res.getKeys();
                // where clause - let's assume we have OR and verify the updated nodes accordingly
                const int pageSize = 500;
                var new_res = new List<ContentNode>(res.Length);
                for (int offset = 0; offset < res.Length; offset += pageSize)
                {
                    var part = new long[Math.Min(ids.Length - offset, pageSize)];
                    Array.Copy(ids, offset, part, 0, part.Length);

                    var idsQuery = SPXmlUtils.GetCAMLQuery(null, new string[0], part, false, whereNode.InnerXml);
                    var reader = library.getConnection(true).Lists.ExecuteReader(library.getId(), null, idsQuery, fields, ItemsPerPage, optionsXml, null);
                    var dreader = new DocumentListReader(reader, library.SitePrefix);
                    while (dreader.read())
                        if (true_res[dreader.Id] != null)
                            new_res.Add(true_res[dreader.Id]);
                }
                res = new_res.ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to verify changes", ex);
                // With GetChangesByTokenThrowOnError set the exception is rethrown, but only after
                // finally has applied the partial filtering.
                if (NavigationConfiguration.GetChangesByTokenThrowOnError.isTrue())
                    throw;
            }
            finally
            {
                // Every node from the original updated list that is missing from res is appended
                // after the IDs already marked deleted.
                var updatedNodes = new ClosedDictionary<string, ContentNode>(res, n => n.getId());
                var deletedNodes = new List<string>(changes.getDeletedNodeIds());
                foreach (var node in changes.getUpdatedNodes())
                {
                    if (updatedNodes[node.getId()] == null)
                        deletedNodes.Add(node.getId());
                }
                changes.SetModifiedAndNewItems(res);
                changes.setDeletedNodeIds(deletedNodes.ToArray());
            }
        }

        /// <summary>
        /// Hands the request to the library, with the parent defaulting to the library itself and
        /// an unlimited row limit.
        /// </summary>
        internal static ContentNode[] getListItems(SPLibrary library, Folder parent, XmlNode query,
                                                    XmlNode optionsXml, XmlNode[] fields)
        {
            return library.getListItems(new SimpleRequestBuilder(library, parent ?? library,
                query, fields, optionsXml, int.MaxValue));
        }

        /// <summary>
        /// Reads all pages for each ViewFields node straight from the Lists service: the first node
        /// creates the nodes and later ones only add columns to them. A MeetingInstanceID element
        /// with the library's meeting instance is appended to the finalized options. The lambda
        /// reads fields[i] while the loop is still on that index, since ReadItems calls it
        /// synchronously before i changes.
        /// </summary>
        internal static ContentNode[] directGetListItems(SPLibrary library, Folder parent,
            XmlNode query, XmlNode optionsXml, XmlNode[] fields)
        {
            optionsXml = SPXmlUtils.FinalizeQueryOptions(optionsXml);
            XmlElement meetingInstElem = optionsXml.OwnerDocument.CreateElement("MeetingInstanceID");
            meetingInstElem.InnerText = library.getMeetingInstanceID().ToString(CultureInfo.InvariantCulture);
            optionsXml.AppendChild(meetingInstElem);

            var fetcher = new PagedItemsFetcher(parent, library);

            for (int i = 0; i < fields.Length; i++)
            {
                // Each fields node restarts paging from the first page.
                fetcher.PageToken = null;
                readerFunc func = newOptions => 
                {
                    return library.getConnection(true).Lists.ExecuteReader(library.getId(), null, query, fields[i], ItemsPerPage, newOptions, null);
                };
                fetcher.ReadItems(i != 0, optionsXml, func);
            }
            return fetcher.ContentNodes;
        }

        /// <summary>
        /// Keeps hidden fields and uses the stream-render form of ViewFields.
        /// </summary>
        internal static XmlNode[] SplitLookupFields(SPLibrary library, FieldDefinition[] fields, params SortingField[] orderBy)
        {
            return SplitLookupFields(library, fields, false, true, orderBy);
        }

        /// <summary>
        /// Collects library fields that are included and not excluded, the view's visible, group-by
        /// and order-by fields (names without a definition are skipped) and the text companion of
        /// each taxonomy field, then removes duplicates by name. A null view gives null rather than
        /// an empty array.
        /// </summary>
        internal static FieldDefinition[] getViewFields(VFContentLibrary library, LibraryView view)
        {
            if (view == null)
                return null;

            var fields = new List<FieldDefinition>();
            foreach (var def in ((ContentLibrary)library).getFieldsDefinition(false))
            {
                if (!library.isExcludedFromQuery(def) && library.isIncludedInQuery(def))
                    AddField(library, fields, def);
            }
            foreach (var def in view.getVisibleFields())
                AddField(library, fields, def);
            if (view.getGroupByInfo() != null)
            {
                foreach (var groupBy in view.getGroupByInfo().groupByFields)
                    AddField(library, fields, groupBy.fieldName);
            }
            if (view.getOrderByFields() != null)
            {
                foreach (var orderBy in view.getOrderByFields())
                    AddField(library, fields, orderBy.fieldName);
            }
            return Coll.getValues<string, FieldDefinition>(
                new StringClosedDictionary<FieldDefinition>(fields, f => f.getName()));
        }

        private static void AddField(VFContentLibrary library, List<FieldDefinition> fields, string fieldName)
        {
            var def = ((ContentLibrary)library).getFieldDefinition(fieldName, false);
            if (def != null)
                AddField(library, fields, def);
        }

        /// <summary>
        /// A taxonomy field is followed by its text field whenever the library can find it by
        /// TextFieldId, so both are requested together.
        /// </summary>
        private static void AddField(VFContentLibrary library, List<FieldDefinition> fields, FieldDefinition def)
        {
            fields.Add(def);
            if (def is SPFieldInfoTaxonomy)
            {
                var textField = library.getFieldDefinitionById(((SPFieldInfoTaxonomy)def).TextFieldId);
                if (textField != null)
                    fields.Add(textField);
            }
        }

        /// <summary>
        /// Moves non-lookup fields and lookups flagged query-first ahead of the other lookups,
        /// keeping the existing order inside each group. Example: [L1, T, L2] where L1 and L2 are
        /// lookups and only L2 is query-first becomes [T, L2, L1]. Fields placed earlier land in
        /// the first ViewFields node before the lookup threshold splits it.
        /// </summary>
        private static FieldDefinition[] ensureQueryFirstFields(FieldDefinition[] fields)
        {
            var res = new List<FieldDefinition>(fields.Length);
            foreach (var def in fields)
            {
                if (!isLookupType(def) || Settings.Default.IsFieldQueryFirst(def.getName()))
                    res.Add(def);
            }
            foreach (var def in fields)
            {
                if (isLookupType(def) && !Settings.Default.IsFieldQueryFirst(def.getName()))
                    res.Add(def);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Splits fields into ViewFields nodes that each hold at most LookupThreshold (default 8)
        /// distinct lookup keys, counting sort fields that are lookups. With no fields and
        /// StrictViewFields false, one node of non-lookup fields is returned. Every node starts
        /// with ID, and a field name appears in only one node because the creator remembers added
        /// names across nodes. Example: threshold 8, no sort lookups, ten lookup fields: the ninth
        /// registration returns 9, so the first node closes with eight lookups and the ninth and
        /// tenth go to a second node.
        /// </summary>
        internal static XmlNode[] SplitLookupFields(SPLibrary library, FieldDefinition[] fields,
            bool filterHidden, bool forStreamRender, params SortingField[] orderBy)
        {
            if (fields == null && library.isFalse("library.settings.StrictViewFields"))
                return new XmlNode[] { CreateNonLookupFieldsNode(library) };

            fields = fields ?? library.getFieldsDefinition();
            var res = new List<XmlNode>();
            int lookupThreshold = PropsExt.getIntProperty(library, "library.settings.LookupThreshold", 8);
            var creator = new FieldsRefCreator(library, forStreamRender, orderBy);
            creator.Start();
            // Array.Sort reorders the given array in place, by lookup-count key for lookups and
            // field ID for the rest; ensureQueryFirstFields then regroups while keeping that order
            // inside each group.
            Array.Sort(fields, new LookupComparer());
            fields = ensureQueryFirstFields(fields);
            foreach (var def in fields)
            {
                // Skips null definitions, hidden ones when filterHidden is set, and any field the
                // inclusion rules reject; lookups are allowed here.
                if (def == null || filterHidden && def.isHidden() || !shouldIncludFieldInQuery(library, def, true))
                    continue;

                var current = def;
                do
                {
                    FieldDefinition field = current;
                    // A lookup with an alternate field is requested through that field instead.
                    if (current is SPFieldInfoLookup)
                        field = ((SPFieldInfoLookup)current).getAlternateField() ?? current;
                    if (!creator.Contains(field.getName()))
                    {
                        // Registering may push the current node over the threshold; the node is
                        // then closed, a new one started, and the lookup registered again so it
                        // counts in the new node.
                        if (creator.registerLookup(field) > lookupThreshold)
                        {
                            res.Add(creator.Finish());
                            creator.Start();
                            creator.registerLookup(field);
                        }
                        creator.Add(field.getName());
                    }
                    // A taxonomy field pulls in its text field on the next pass of the loop; the
                    // loop stops when the chain ends or reaches a name already added.
                    if (current is SPFieldInfoTaxonomy)
                        current = library.getFieldDefinitionById(((SPFieldInfoTaxonomy)current).TextFieldId);
                    else
                        current = null;
                } while (current != null && !creator.Contains(current.getName()));
            }
            // The last, possibly only, node is always closed, so at least one node is returned.
            res.Add(creator.Finish());
            return res.ToArray();
        }

        /// <summary>
        /// ViewFields with MetaInfo first, then every library field that passes the inclusion rules
        /// with lookups refused; properties are not switched off, so Finish adds no MetaInfo
        /// property references.
        /// </summary>
        internal static XmlNode CreateNonLookupFieldsNode(SPLibrary library)
        {
            var creator = new FieldsRefCreator(library, false, null);
            creator.Start();
            creator.Add("MetaInfo");
            foreach (var def in library.getFieldsDefinition())
            {
                if (shouldIncludFieldInQuery(library, def, false))
                    creator.Add(def.getName());
            }
            return creator.Finish();
        }

        /// <summary>
        /// A field counts as a lookup when the name of its type is listed in
        /// Settings.Default.TypesToBeExcluded.
        /// </summary>
        private static bool isLookupType(FieldDefinition def)
        {
            return Settings.Default.TypesToBeExcluded.Contains(def.getFieldType().ToString());
        }

        /// <summary>
        /// Rules in order: MetaInfo is never included; explicit exclusion beats explicit inclusion;
        /// explicit inclusion beats the hidden-type rule; hidden fields whose type is in
        /// HiddenTypesToBeExcluded are dropped; any other field is included unless it is a lookup
        /// and allowLookup is false.
        /// </summary>
        private static bool shouldIncludFieldInQuery(SPLibrary library, FieldDefinition def, bool allowLookup)
        {
            if (def.hasName("MetaInfo"))
                return false;
            string fieldType = def.getFieldType().ToString();
            if (library.isExcludedFromQuery(def))
                return false;
            if (library.isIncludedInQuery(def))
                return true;
            if (def.isHidden() && Settings.Default.HiddenTypesToBeExcluded.Contains(fieldType))
                return false;
            return allowLookup || !isLookupType(def);
        }

        /// <summary>
        /// Derives the encoding from the Locale regional setting of the library schema, read as a
        /// decimal LCID. A missing locale, an LCID of zero or less, or any parse or culture error
        /// gives UTF-8, with errors logged. Otherwise the result is the encoding of that culture's
        /// ANSI code page, e.g. the code page of en-US for "1033".
        /// </summary>
        internal static Encoding getLibraryEncoding(SPLibrary library)
        {
            string locale = library.getLibrarySchema().RegionalSettings["Locale"];
            if (String.IsNullOrEmpty(locale))
                return Encoding.UTF8;
            try
            {
                int lcid = Convert.ToInt32(locale, CultureInfo.InvariantCulture);
                if (lcid > 0)
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo(lcid);
                    return Encoding.GetEncoding(culture.TextInfo.ANSICodePage);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot create encoding from locale {0}", locale);
            }
            return Encoding.UTF8;
        }

        /// <summary>
        /// Collects nodes across pages and across ViewFields passes. Nodes are indexed by reader ID
        /// so a later pass can find the node it adds columns to, and a row whose ID was already
        /// fetched is skipped, so the first row for an ID wins. All nodes share one lazy parent
        /// provider built from the ancestor folder.
        /// </summary>
        internal class BaseItemsFetcher
        {
            private readonly List<ContentNode> _nodesList = new List<ContentNode>();
            private readonly Hashtable _nodesByIds = new Hashtable();
            private readonly SPLazyFolderProvider _parentProvider;
            protected readonly SPLibrary _library;

            public BaseItemsFetcher(Folder ancestor, SPLibrary lib)
            {
                _parentProvider = new SPLazyFolderProvider(lib, ancestor);
                _library = lib;
            }

            /// <summary>
            /// Paging bookmark for the next request; ReadItems updates it after each page and
            /// leaves the last value behind when it stops.
            /// </summary>
            public string PageToken { get; set; }

            public bool IsEmpty
            {
                get { return _nodesList.Count == 0; }
            }

            public ContentNode[] ContentNodes
            {
                get { return _nodesList.ToArray(); }
            }

            /// <summary>
            /// Adds the reader's columns to the metadata of nodes already fetched with the same ID.
            /// </summary>
            public void updateItems(IDocumentReader documentReader)
            {
                while (documentReader.read())
                {
                    ContentNode item = (ContentNode)_nodesByIds[documentReader.Id];
                    MetadataItemImpl meta = item != null ? item.getMetadata() as MetadataItemImpl : null;
                    if (meta == null)
                        return;
                    meta.addMetadata(documentReader);
                }
            }

            /// <summary>
            /// First pass: creates one node per new ID, in reader order.
            /// </summary>
            public void fetchItems(IDocumentReader documentReader)
            {
                while (documentReader.read())
                {
                    if (_nodesByIds.ContainsKey(documentReader.Id))
                        continue;
                    ContentNode item = createNodeFromReader(documentReader);
                    _nodesByIds[documentReader.Id] = item;
                    _nodesList.Add(item);
                }
            }

            /// <summary>
            /// Chooses the node class in this order: document set by content type ID, folder,
            /// calendar item for a CalendarLibrary, list item for a CustomList, document link for
            /// content type IDs starting with "0x01010A", and SPDocument otherwise. So a folder in
            /// a calendar library still becomes an SPFolder.
            /// </summary>
            private ContentNode createNodeFromReader(IDocumentReader documentReader)
            {
                if (IsDocumentSet(documentReader.ContentTypeId))
                    return new SPDocumentSet(_library, documentReader, _parentProvider);
                if (documentReader.IsDirectory)
                    return new SPFolder(_library, documentReader, _parentProvider);
                if (_library is CalendarLibrary)
                    return new SPCalendarItem(_library, _parentProvider, documentReader, documentReader.GetMetadata());
                if (_library is CustomList)
                    return new SPCustomListItem(_library, _parentProvider, documentReader, documentReader.GetMetadata());
                if (documentReader.ContentTypeId != null && documentReader.ContentTypeId.StartsWith("0x01010A"))
                    return new SPDocumentLink(_library, _parentProvider, documentReader, documentReader.GetMetadata());

                return new SPDocument(_library, _parentProvider, documentReader, documentReader.GetMetadata());
            }
        }

        private class PagedItemsFetcher : BaseItemsFetcher
        {
            public PagedItemsFetcher(Folder ancestor, SPLibrary lib)
                : base(ancestor, lib) { }

            /// <summary>
            /// Reads pages until the callback returns null or the response has no paging bookmark.
            /// Each request gets a fresh deep copy of the options; when PageToken is non-empty the
            /// shared Paging element, carrying the token in ListItemCollectionPositionNext, is
            /// appended to that copy, and AppendChild moves it out of the previous copy. updateOnly
            /// chooses between adding columns to known nodes and creating nodes.
            /// </summary>
            public void ReadItems(bool updateOnly, XmlNode optionsXml, readerFunc func)
            {
                var partialQueryXML = optionsXml.OwnerDocument;
                var pagingNode = optionsXml.OwnerDocument.CreateElement("Paging");
                pagingNode.Attributes.Append(partialQueryXML.CreateAttribute("ListItemCollectionPositionNext"));
                while (true)
                {
                    var newOptions = optionsXml.CloneNode(true);
                    pagingNode.Attributes["ListItemCollectionPositionNext"].Value = PageToken;
                    if (CultureUtils.NotEmpty(PageToken))
                        newOptions.AppendChild(pagingNode);
                    var reader = func(newOptions);
                    if (reader == null)
                        return;
                    var documentReader = new DocumentListReader(reader, _library.SitePrefix);
                    if (updateOnly)
                        updateItems(documentReader);
                    else
                        fetchItems(documentReader);
                    // An empty bookmark marks the last page; PageToken keeps it, so after a
                    // complete read the token is empty.
                    PageToken = reader.PagingBookmark;
                    if (String.IsNullOrEmpty(PageToken))
                        return;
                }
            }
        }

        /// <summary>
        /// Lists the attachment entries of one item; only element children with non-empty text
        /// become attachments, paired with the item ID.
        /// </summary>
        internal static SPAttachment[] getItemAttachments(SPLibrary library, string itemID)
        {
            var conn = library.getConnection(true);
            var attachmentCollection = conn.Lists.GetAttachmentCollection(library.getId(), itemID);
            XmlNodeList attachments = attachmentCollection.ChildNodes;
            List<SPAttachment> documents = new List<SPAttachment>();
            foreach (XmlNode node in attachments)
            {
                if (node.NodeType == XmlNodeType.Element && CultureUtils.NotEmpty(node.InnerText))
                    documents.Add(new SPAttachment(itemID, node.InnerText));
            }
            return documents.ToArray();
        }



        /// <summary>
        /// Renames by moving the resource within the same folder through the FrontPage helper, each
        /// path being folder path plus '/' plus name. A failed status is logged and thrown as
        /// ApplicationException carrying the status message.
        /// </summary>
        internal static void RenameItem(Folder parentFolder, string oldName, string newName)
        {
            FrontPageHelper helper = new FrontPageHelper(((SPLibrary)parentFolder.getLibrary()).getConnection(true), Encoding.UTF8);
            FrontPageStatus status = helper.MoveResource(GetRelativeUrl(parentFolder, oldName),
                                                         GetRelativeUrl(parentFolder, newName),
                                                         false);
            if (status.IsError)
            {
                Logger.Error("SPUtils..MoveDocument({0}, {1}, {2}) failed", parentFolder.getName(), oldName, newName);
                throw new ApplicationException(status.getMessage());
            }
        }

        /// <summary>
        /// Reads the ErrorCode text under the "Demi" prefix as hexadecimal; Convert.ToInt32 with
        /// base 16 accepts an optional 0x prefix. Zero gives null, "0x80070005" in any case gives
        /// the localized access-denied text, and any other code gives the ErrorText node. A missing
        /// node or an unparsable code is logged and gives null.
        /// </summary>
        internal static string GetErrorText(XmlNode retValNd)
        {
            try
            {
                XmlNode errCodeNd = SPXmlUtils.SelectSingleNode(retValNd, "//Demi:ErrorCode/text()", "Demi");
                if ((Convert.ToInt32(errCodeNd.Value, 16)) == 0)
                {
                    return null;
                }
                switch (errCodeNd.Value.ToUpperInvariant().Trim())
                {
                    case ("0X80070005"):
                        return ErrorMessages.Error_AccessDenied;
                    default:
                        return SPXmlUtils.SelectSingleNode(retValNd, "//Demi:ErrorText/text()", "Demi").Value;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetErrorText failed");
            }
            return null;

        }

        /// <summary>
        /// Only for forms authentication: a 403 response triggers a new forms login, and true means
        /// that login succeeded so the failed call can be repeated. Any other status, a non-HTTP
        /// response or a failed login gives false.
        /// </summary>
        internal static bool CheckFormsTimeout(WebException ex, SharePointConnection conn)
        {
            if (conn.SharePointAuthenticationMode != SharePointAuthenticationMode.Forms)
                return false;
            HttpWebResponse response = ex.Response as HttpWebResponse;
            if (response != null && response.StatusCode == HttpStatusCode.Forbidden)
            {
                Logger.Debug("Forms authentication timeout, procesing relogin.");
                LoginResult lr = conn.FormsAuthenticationLogin();
                if (lr.ErrorCode == LoginErrorCode.NoError)
                    return true;
            }
            return false;
        }

        internal static string GetTemplateDocumentUrl(XmlNode contentTypeNd, ContentLibrary library)
        {
            string contentTypeID = SPXmlUtils.GetAttributeValue(contentTypeNd, "ID");

            // NOTE: UA provided documents for Documents content types only
            if (contentTypeID == null || !IsDocument(contentTypeID))
            {
                return null;
            }

            XmlNode targetNameNd = SPXmlUtils.SelectSingleNode2(contentTypeNd,
                "Demi:DocumentTemplate/@TargetName", "Demi");

            string templateDocPath = null;
            if (targetNameNd != null)
                templateDocPath = targetNameNd.Value;

            if (String.IsNullOrEmpty(templateDocPath))
                templateDocPath = library.getString("library.schema.DocTemplateUrl");
            
            if (String.IsNullOrEmpty(templateDocPath))
                return String.Empty;

            if (templateDocPath.StartsWithIgnoreCase("http"))
                return templateDocPath;
            if (templateDocPath[0] == '/')
                return new Uri(library.getAccessUrl()).GetLeftPart(UriPartial.Authority) + templateDocPath;
            
            string ctFolder = ExtractContentTypeFolder(contentTypeNd);
	        if (ctFolder != null && ! templateDocPath.StartsWithIgnoreCase(ctFolder))
	            templateDocPath = ctFolder + '/' + templateDocPath;
	        return library.getAccessUrl() + '/' + templateDocPath;
        }

        /// <summary>
        /// Null when the content type has no Folder TargetName attribute.
        /// </summary>
        internal static string ExtractContentTypeFolder(XmlNode contentTypeNd)
        {
            XmlNode ctFolderNd = SPXmlUtils.SelectSingleNode2(contentTypeNd, "Demi:Folder/@TargetName", "Demi");
            if (ctFolderNd == null)
            {
                return null;
            }
            return ctFolderNd.Value;
        }

        /// <summary>
        /// Accepts only the extensions ".xls" and ".doc" exactly as returned by Utils.GetExtension,
        /// so ".docx" fails; null or blank paths fail too.
        /// </summary>
        internal static bool IsValidTemplateDocumentPath(string templateDocumentPath)
        {
            if (templateDocumentPath == null || (templateDocumentPath.Trim().Equals(string.Empty)))
            {
                return false;
            }

            string ext = com.daltedor.utils.Utils.GetExtension(templateDocumentPath);
            if (ext == null || !ext.Equals(".xls") && !ext.Equals(".doc"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both checks are case-insensitive prefix tests on the content type ID, so any longer ID
        /// that begins with the prefix also matches.
        /// </summary>
        internal static bool IsDocument(string contentTypeId)
        {
            return contentTypeId.StartsWithIgnoreCase("0x0101");
        }

        internal static bool IsDocumentSet(string contentTypeId)
        {
            return contentTypeId.StartsWithIgnoreCase("0x0120D520");
        }

        /// <summary>
        /// Builds one field per schema row through SPFieldInfoFactory, skipping rows the factory
        /// returns null for; a null table gives an empty array.
        /// </summary>
        internal static SPFieldDefinition[] getContentTypeFields(SharePointListSchemaTable tbl,
                VFContentLibrary library, SPContentType contentType)
        {
            if (tbl == null)
                return new SPFieldDefinition[0];
            var res = new List<SPFieldDefinition>();
            foreach (DataRow row in tbl.Rows)
            {
                SPFieldDefinition field = CreateFieldFromRow(tbl, row, library, contentType);
                if (field == null)
                    continue;
                res.Add(field);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Resolves the user stored in a person field value. The numeric ID comes from the combined
        /// value, and -1 gives null. The field must be a PersonOrGroup field, otherwise a
        /// ContentLibraryException naming its display name is thrown. On a cache miss the field's
        /// user list is queried for that ID and the cache read again.
        /// </summary>
        internal static UserInfo getUserInfo(SPLibrary library, string fieldName, string user)
        {
            var id = DocumentListReader.GetSPCombinedId(user);
            if (id == -1)
                return null;
            var fd = library.getFieldDefinition(fieldName);
            if (fd.getFieldType() != FieldTypeEnum.PersonOrGroup)
                throw new ContentLibraryException(String.Format(ErrorMessages.FieldIsNotUserFieldType, fd.getDisplayName()));
            string List = ((SPFieldPersonOrGroup)fd).getList();
            

            var userData = SPCache.GetUserInfo(library.getSite(), id.ToString());
            if (userData == null)
            {
                resolveUserInfos(library.getSite(), List, new string[0], id);
                userData = SPCache.GetUserInfo(library.getSite(), id.ToString());
            }
            return SPUserInfo.create(library.getSite(), userData);
        }

        /// <summary>
        /// Overload that requests no extra user fields.
        /// </summary>
        internal static void resolveUserInfos(ContentSite site, string userListName, string[] accountNames, params long[] userIds)
        {
            resolveUserInfos(site, userListName, accountNames, new List<string>(), userIds);
        }
        /// <summary>
        /// Queries only the user IDs and account names missing from the cache. An ID that is cached
        /// but lacks any requested extra field is queried again.
        /// </summary>
        internal static void resolveUserInfos(ContentSite site, string userListName, string[] accountNames, List<string> fieldDefs, params long[] userIds)
        {
            // Only SharePoint sites are handled; other sites return without touching the cache.
            if (!(site is SPSite))
            {
                return;
            }
            using (var op = new BlockBorderLog("GetUserInfo with account names ({0}, {1})",
                site.getUrl(), userListName))
            {
                List<long> filteredUserIds = new List<long>(userIds.Length);
                foreach (var userId in userIds)
                {
                    var userInfo = SPCache.GetUserInfo(site, userId.ToString());
                    if (userInfo == null)
                    {
                        filteredUserIds.Add(userId);
                    }
                    else if (Coll.notEmpty(fieldDefs))
                    {
                        var dictionary = SPCache.GetUserFields(site, userId.ToString());
                        if (dictionary == null || !fieldDefs.TrueForAll(field => dictionary.ContainsKey(field)))
                            filteredUserIds.Add(userId);
                    }
                }
                // Account names go into a dictionary so duplicates are queried once; keys compare
                // with the default, case-sensitive comparer.
                Dictionary<string, bool> filteredAccountNames = new Dictionary<string, bool>(accountNames.Length);
                foreach (var name in accountNames)
                {
                    var userInfo = SPCache.GetUserInfo(site, name);
                    if (userInfo == null)
                    {
                        filteredAccountNames[name] = true;
                    }
                }

                var filteredNames = new List<string>(filteredAccountNames.Keys);
                // Nothing is queried when every ID and name is already cached with the requested
                // fields.
                if (filteredNames.Count == 0 && filteredUserIds.Count == 0)
                    return;

                // One CAML query matches the names on the Name field together with the listed IDs;
                // the row limit is the number of names plus IDs.
                var query = SPXmlUtils.GetCAMLQuery("Name", filteredNames.ToArray(), filteredUserIds.ToArray(), false);

                resolveUserInfos(site, userListName, fieldDefs, query, filteredUserIds.Count + filteredNames.Count);
                // Names the list query did not put in the cache are passed to principal resolution
                // for users, distribution lists and security groups.
                filteredNames.RemoveAll(name => SPCache.GetUserInfo(site, name) != null);

                try
                {
                    if (filteredNames.Count > 0)
                    {
                        PrincipalInfo[] principals =
                            ((SPSite)site).getConnection(true).People.ResolvePrincipals(
                                filteredNames.ToArray(),
                                SPPrincipalType.User | SPPrincipalType.DistributionList |
                                    SPPrincipalType.SecurityGroup,
                                true
                            );

                        foreach (PrincipalInfo info in principals)
                        {
                            CreateUserInfoData(site, info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A resolution failure is only logged; the loops below still run.
                    Logger.Error(ex, "Failed to resolve principals");
                }

                // Whatever is still missing is stored in the cache as a placeholder of type Person
                // with the last constructor flag false: names with index -1, and IDs with no name.
                foreach (var name in filteredNames)
                {
                    if (SPCache.GetUserInfo(site, name) == null)
                        SPCache.SetUserInfo(site, name, new UserInfoData(name, null, null, null, null, null, null, -1, SPUserInfoType.Person, false));
                }
                foreach (var id in filteredUserIds)
                {
                    if (SPCache.GetUserInfo(site, id.ToString()) == null)
                        SPCache.SetUserInfo(site, id.ToString(), new UserInfoData(null, null, null, null, null, null, null, id, SPUserInfoType.Person, false));
                }
            }
        }

        private static string[] ToString(List<long> items)
        {
            var res = new string[items.Count];
            for (int i = 0; i < items.Count; i++)
                res[i] = items[i].ToString();
            return res;
        }

        /// <summary>
        /// Caches the principal under its user index when that is not negative and under its
        /// account name, leaving existing cache entries untouched.
        /// </summary>
        private static UserInfoData CreateUserInfoData(ContentSite site, PrincipalInfo info)
        {
            var data = new UserInfoData(info.AccountName, null, info.DisplayName,
                info.Title, info.Email, null, info.Department, info.UserInfoID, info.PrincipalType, true);
            if (data.userIndex >= 0 && SPCache.GetUserInfo(site, data.userIndex.ToString()) == null)
                SPCache.SetUserInfo(site, data.userIndex.ToString(), data);
            if (SPCache.GetUserInfo(site, data.accountName) == null)
                SPCache.SetUserInfo(site, data.accountName, data);
            return data;
        }

        /// <summary>
        /// Runs one query against the user list (UserInfo when no name is given) with the default
        /// user fields plus any requested extras, up to maxRows rows. Each row becomes a
        /// UserInfoData cached under its ID and account name, overwriting earlier entries, and its
        /// extra field values are cached separately. A ContentType value that Enum.Parse does not
        /// accept is logged and the user stays a Person.
        /// </summary>
        internal static List<UserInfoData> resolveUserInfos(ContentSite site, string userListName, List<string> fieldDefs, XmlDocument query, int maxRows)
        {
            using (var op = new BlockBorderLog("GetUserInfo({0}, {1})", site.getUrl(), userListName))
            {
                var res = new List<UserInfoData>();

                var viewFields = new XmlDocument();
                var builder = new StringBuilder();
                // Each FieldRef is written once: extras already among the default fields are not
                // repeated.
                foreach (var defaultField in Settings.Default.UserInfoFields)
                    builder.Append(string.Format("<FieldRef Name=\"{0}\" />", defaultField));
                foreach (var aliasField in fieldDefs)
                {
                    if (!Settings.Default.UserInfoFields.Contains(aliasField))
                        builder.Append(string.Format("<FieldRef Name=\"{0}\" />", aliasField));
                }
                viewFields.LoadXml(string.Format("<ViewFields>{0}</ViewFields>", builder));

                userListName = String.IsNullOrEmpty(userListName) ? "UserInfo" : userListName;

                var reader = ((SPSite)site).getConnection(true).Lists.ExecuteReader(userListName,
                    null, query, viewFields, maxRows, null, null);

                while (reader.Read())
                {
                    Int32 ID = reader.GetInt32(reader.GetOrdinal("ID"));
                    string accountName = GetString(reader, "Name");
                    string MetaInfo = GetString(reader, "MetaInfo");
                    string Title = GetString(reader, "Title");
                    string JobTitle = GetString(reader, "JobTitle");
                    string Email = GetString(reader, "EMail");
                    string SipAddress = GetString(reader, "SipAddress");
                    string Department = GetString(reader, "Department");
                    string strType = GetString(reader, "ContentType");
                    SPUserInfoType type = SPUserInfoType.Person;
                    try
                    {
                        if (CultureUtils.NotEmpty(strType))
                            type = (SPUserInfoType)Enum.Parse(typeof(SPUserInfoType), strType);
                    }
                    catch (Exception)
                    {
                        Logger.Error("Unexpected content type from UserInfo: '{0}'", strType);
                    }

                    var data = new UserInfoData(accountName, MetaInfo, Title,
                        JobTitle, Email, SipAddress, Department, ID, type, true);
                    res.Add(data);
                    SPCache.SetUserInfo(site, ID.ToString(), data);
                    SPCache.SetUserInfo(site, accountName, data);

                    //Fill additional requested fields from the reader
                    AddAdditionalFields(site, fieldDefs, reader, ID, userListName);
                }
                return res;
            }
        }

        /// <summary>
        /// Gives null when the ordinal is negative or not below FieldCount.
        /// </summary>
        private static String GetString(SharePointDataReader reader, string field)
        {
            int ordinal = reader.GetOrdinal(field);
            return ordinal >= 0 && ordinal < reader.FieldCount ? reader.GetString(ordinal) : null;
        }

        /// <summary>
        /// Stores the requested extra fields of one user in the cache under the user ID; a null
        /// value is stored as an empty string and a field listed twice is read once.
        /// </summary>
        private static void AddAdditionalFields(ContentSite site, IEnumerable<string> fieldDefs, SharePointListDataReader reader, long id, string userListName)
        {
            var userFields = new Dictionary<string, object>();
            foreach (var aliasField in fieldDefs)
            {
                if (userFields.ContainsKey(aliasField))
                    continue;
                var value = reader.GetValue(reader.GetOrdinal(aliasField)) ?? string.Empty;
                userFields.Add(aliasField, value);
            }
            SPCache.AddUserFields(site, id.ToString(), userFields);
        }

        private static string removeDomain(string withDomain)
        {
            string res = withDomain;
            var parts = res.Split(new[] { '\\' }, 2);
            if (parts.Length == 2)
                res = parts[1];
            return res;
        }

        private static SPFieldDefinition CreateFieldFromRow(SharePointListSchemaTable tbl, DataRow row,
                               VFContentLibrary library, SPContentType contentType)
        {
            return SPFieldInfoFactory.Create(tbl, row, library, contentType);
        }

        /// <summary>
        /// A WebException with a protocol error and status 401 or 403 becomes
        /// UsernameOrPasswordIncorrect; any other WebException is wrapped. A SharePointException
        /// goes to the error-code overload. A ContentLibraryException is logged as unexpected input
        /// and then wrapped like any other exception.
        /// </summary>
        internal static ContentLibraryException createContentLibraryException(Exception ex)
        {
            WebException web = ex as WebException;
            if (web != null)
            {
                if (web.Status == WebExceptionStatus.ProtocolError)
                {
                    switch (((HttpWebResponse)web.Response).StatusCode)
                    {
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.Forbidden:
                            return ContentLibraryError.UsernameOrPasswordIncorrect.create(web);
                    }
                }
            }
            else
            {
                var sex = ex as SharePointException;
                if (sex != null)
                {
                    return createContentLibraryException(sex);
                }
                else
                {
                    var cle = ex as ContentLibraryException;
                    if (cle != null)
                    {
                        Logger.Error(ex, "Error: createContentLibraryException called with ContentLibraryException");
                    }
                }
            }
            return new ContentLibraryException(ex);
        }

        /// <summary>
        /// -2130575162 maps to ListDataValidationFailed, -2113929207 to
        /// MustFillOutRequiredProperties, 401 to UsernameOrPasswordIncorrect and 499 to
        /// CannotUseIntegratedSecurity; any other code is wrapped.
        /// </summary>
        internal static ContentLibraryException createContentLibraryException(SharePointException ex)
        {
            switch (ex.ErrorCode)
            {
                case -2130575162: // (0x810200C6)
                    return ContentLibraryError.ListDataValidationFailed.create(ex);
                case -2113929207: // (0x82000009)
                    return ContentLibraryError.MustFillOutRequiredProperties.create(ex);
                case 401:
                    return ContentLibraryError.UsernameOrPasswordIncorrect.create(ex);
                case 499:
                    return ContentLibraryError.CannotUseIntegratedSecurity.create(ex);
            }
            return new ContentLibraryException(ex);
        }

        public static string EscapeUriString(string url)
        {
            return EscapeUriString(url, false);
        }

        /// <summary>
        /// Null and empty strings come back unchanged; after WebHelpers.partialEscapeUrl, '$' is
        /// additionally escaped to "%24".
        /// </summary>
        public static string EscapeUriString(string url, bool escapeSpecialCharacters)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            string r = WebHelpers.partialEscapeUrl(url, escapeSpecialCharacters);
            return r.Replace("$", "%24");
            
        }

        /// <summary>
        /// Walks the ancestors starting at the node's parent, so a site passed in is not returned
        /// itself; null when no ancestor is a ContentSite.
        /// </summary>
        public static ContentSite getSite(ContentNode node)
        {
            if (node == null)
                return null;

            ContentNode parent = node.getParent();
            for (; parent != null; parent = parent.getParent())
                if (parent is ContentSite)
                {
                    break;
                }
            if (parent == null)
                return null;
            return (ContentSite)parent;
        }

        /// <summary>
        /// An empty status maps to ordinal -1; otherwise the text is parsed as an invariant integer
        /// and mapped by ordinal.
        /// </summary>
        public static ApprovalStatus getApprovalStatus(string moderationStatus)
        {
            int val = -1;
            if (CultureUtils.NotEmpty(moderationStatus))
                val = CultureUtils.InvParseInt(moderationStatus);
            return BaseHarmonyEnum<ApprovalStatus>.FromOrdinal(val);
        }

        /// <summary>
        /// Null and empty count as equal to each other; otherwise case is ignored, so ("", null) is
        /// true and ("a", "") is false.
        /// </summary>
        public static bool OrdinalNoCaseEquals(string s1, string s2)
        {
            if (String.IsNullOrEmpty(s1))
                return String.IsNullOrEmpty(s2);
            return CultureUtils.NotEmpty(s2) && CultureUtils.EqualsIgnoreCase(s1, s2);
        }

        /// <summary>
        /// True for "true" in any case; null, empty and other text give false.
        /// </summary>
        public static bool IsTrue(string s1)
        {
            return OrdinalNoCaseEquals(s1, "true");
        }

        /// <summary>
        /// Unpacks the request builder into getListItemsChanges, taking its fields nodes from
        /// GetFieldsNodes(false).
        /// </summary>
        public static SPContentChanges directGetChanges(IRequestBuilder requestBuilder,
            string token, bool withRetry, bool getNextPage)
        {
            return getListItemsChanges(requestBuilder.Library, requestBuilder.Folder,
                requestBuilder.GetQuery(), requestBuilder.GetQueryOptions(),
                requestBuilder.GetFieldsNodes(false), requestBuilder.RowLimit, token,
                withRetry, getNextPage);
        }

        public static string GetCurrentVersionFileUrl(string versionFileUrl)
        {
            return VersionUrlPart.IsMatch(versionFileUrl) ? VersionUrlPart.Replace(versionFileUrl, String.Empty) : null;
        }

        public static string GetUnderlyningId(ContentNode node)
        {
            return node.getId();
        }

        /// <summary>
        /// Keeps the last non-empty segment after splitting on '|', so "a|b|c" gives "c" and "a|b|"
        /// gives "b"; a name without '|' is returned as is.
        /// </summary>
        public static string GetCleanAccountName(string accountName)
        {
            if (accountName.Contains("|"))
            {
                var nameParts = accountName.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                return nameParts[nameParts.Length - 1];
            }
            return accountName;
        }

        /// <summary>
        /// With an empty folder name every type is kept; otherwise isFilteredCT decides on the
        /// '/'-split path. The template base is the first default type that creates new documents,
        /// else the first such type, searched over all given types. Only when
        /// library.ImplicitNewTemplates is set and that base is an SPContentType are templates
        /// added: from the first view's NewTemplates if any, else the implicit list when
        /// hasImplicitNewTemplates agrees. Null or empty input gives null.
        /// </summary>
        public static ContentType[] completeAndFilterAllowed(SPLibrary lib, ContentType[] cts, string folderName)
        {
            if (cts == null || cts.Length == 0)
                return null;

            var folderParts = (folderName ?? String.Empty).Split('/');

            var res = new List<ContentType>(cts).FindAll(ct => CultureUtils.isEmpty(folderName) || isFilteredCT(ct, folderParts));

            // Look for new template: 
            // default and new or just any new and use it as template for implicit templates.
            var templateDocumentCT = Array.Find(cts, ct => ct.isDefault() && ct.isNewDocument()) ??
                Array.Find(cts, ct => ct.isNewDocument());
            var templateDocumentSpCT = templateDocumentCT as SPContentType;

            if (lib.isTrue("library.ImplicitNewTemplates") && templateDocumentSpCT != null)
            {
                SharepointViewDescription[] vds = lib.getViewDescriptions();
                var v1Vi = Coll.notEmpty(vds) ? vds[0] as SharepointViewInfo : null;
                // The first view description is used only when it is a SharepointViewInfo.
                if (v1Vi != null && Coll.notEmpty(v1Vi.NewTemplates))
                    CreateFromNewTemplates(lib, templateDocumentSpCT, res, v1Vi.NewTemplates);
                else if (hasImplicitNewTemplates(res))
                    CreateImplicitNewTemplates(lib, templateDocumentSpCT, res);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Ignores document links, virtual types and folders, and returns true only when exactly
        /// one content type remains: the first sets res to true, a second sets it to false, and
        /// later ones keep it false. With none remaining the result is false.
        /// </summary>
        private static bool hasImplicitNewTemplates(List<ContentType> ctInfos)
        {
            // Exclude documents from decision
            bool? res = null;
            ctInfos.ForEach(delegate(ContentType ct)
            {
                if (ct.isTrue("com.daltedor.contentlibrary.ContentType.IsDocumentLink") ||
                    ct.isTrue("com.daltedor.contentlibrary.ContentType.IsVirtualContentType")) return;
                if (!ct.isFolder())
                    res = !res.HasValue;
            });
            return res.GetValueOrDefault(false);
        }

        /// <summary>
        /// Each entry must be a dictionary with templateId, visible and title; visible entries
        /// whose templateId parses to a valid template type become WOPI content types, with
        /// createNew taken from parseAppName.
        /// </summary>
        private static void CreateFromNewTemplates(SPLibrary lib, SPContentType defCT, List<ContentType> res, object[] newTemplates)
        {
            foreach (var entry in newTemplates)
            {
                var tmpl = (IDictionary<string, object>)entry;
                bool createNew;
                var templateId = DocumentTemplateTypeExt.parseAppName(tmpl.getString("templateId"), out createNew);
                if (tmpl.getBool("visible") && templateId != DocumentTemplateType.Invalid)
                    res.Add(new SPWOPIContentType(lib, defCT, templateId, 
                        tmpl.getString("title"), createNew));
            }
        }

        /// <summary>
        /// Template types come from the comma-separated ImplicitDocTemplates setting; names
        /// Enum.Parse rejects are logged and skipped. An empty setting, or one with no valid names,
        /// falls back to Word, Excel and PowerPoint. Only ExcelForms is created with the create-new
        /// flag set.
        /// </summary>
        private static void CreateImplicitNewTemplates(SPLibrary lib, SPContentType defCT, List<ContentType> res)
        {
            DocumentTemplateType[] templates = null;
            var configVal = SidebarConfiguration.ImplicitDocTemplates.getValue(string.Empty);
            var configTemplates = configVal.Split(',');

            // Splitting an empty setting yields one empty entry, so the IsNullOrEmpty test is what
            // keeps an empty setting from reaching Enum.Parse.
            if (!String.IsNullOrEmpty(configVal) && configTemplates != null && configTemplates.Length > 0)
            {
                var items = new List<DocumentTemplateType>();

                foreach (var strTemplateType in configTemplates)
                {
                    try
                    {
                        items.Add((DocumentTemplateType)Enum.Parse(typeof(DocumentTemplateType), strTemplateType));
                    }
                    catch
                    {
                        Logger.Warn("Invalid value {0} in registry.", strTemplateType);
                    }
                }
                templates = items.ToArray();
            }

            if (templates == null || templates.Length == 0)
            {
                templates = DefaultImplicitTemplates;
            }

            foreach (var templateId in templates)
                res.Add(new SPWOPIContentType(lib, defCT, templateId, 
                    DocumentTemplateTypeExt.getName(templateId),
                    templateId == DocumentTemplateType.ExcelForms));
        }

        private static bool isFilteredCT(ContentType ct, string[] folderParts)
        {
            if (ct.isTrue("ObvaroUIHidden") || ct.isTrue("com.daltedor.contentlibrary.ContentType.IsVirtualContentType"))
                return false;

            bool isAllowed = true;

            foreach (var field in ct.getFieldsDefinition())
            {
                if (!field.getInternalName().StartsWith(ALLOWED_IN_FOLDERS))
                    continue;

                // A restricting field whose default is not a string leaves the type disallowed
                // unless another restricting field allows it.
                isAllowed = false;
                var strFoldersString = field.getDefaultValue() as string;
                if (strFoldersString == null)
                    continue;
                var strFolders = strFoldersString.Split(ALLOWED_IN_FOLDERS_SEPARATOR);
                foreach (var strFolderName in strFolders)
                {
                    if (strFolderName.EndsWith(CHECK_SUBFOLDERS))
                    {
                        var strName = strFolderName.Remove(strFolderName.IndexOf(CHECK_SUBFOLDERS)).Trim();

                        foreach (var folderName in folderParts)
                        {
                            if (CultureUtils.EqualsIgnoreCase(strName, folderName))
                            {
                                isAllowed = true;
                                break;
                            }
                        }
                    }
                    else if (CultureUtils.EqualsIgnoreCase(strFolderName.Trim(), folderParts[folderParts.Length - 1]))
                    {
                        isAllowed = true;
                        break;
                    }
                }
                if (isAllowed)
                    break;
            }

            // The deny pass runs only for types still allowed, and one matching entry is enough to
            // deny.
            if (isAllowed)
            {
                foreach (var field in ct.getFieldsDefinition())
                {
                    if (!field.getInternalName().StartsWith(NOT_ALLOWED_IN_FOLDERS))
                        continue;

                    var strFoldersString = field.getDefaultValue() as string;
                    if (strFoldersString == null)
                        continue;
                    var strFolders = strFoldersString.Split(ALLOWED_IN_FOLDERS_SEPARATOR);
                    foreach (var strFolderName in strFolders)
                    {
                        if (strFolderName.EndsWith(CHECK_SUBFOLDERS))
                        {
                            var strName = strFolderName.Remove(strFolderName.IndexOf(CHECK_SUBFOLDERS)).Trim();
                            foreach (var folderName in folderParts)
                            {
                                if (CultureUtils.EqualsIgnoreCase(strName, folderName))
                                {
                                    isAllowed = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (CultureUtils.EqualsIgnoreCase(strFolderName.Trim(), folderParts[folderParts.Length - 1]))
                            {
                                isAllowed = false;
                                break;
                            }
                        }
                    }
                    if (!isAllowed)
                        break;
                }
            }
            return isAllowed;
        }

        /// <summary>
        /// Fallback for CreateImplicitNewTemplates when the setting yields no template types.
        /// </summary>
        private readonly static DocumentTemplateType[] DefaultImplicitTemplates = new[]
                {
                    DocumentTemplateType.Word, DocumentTemplateType.Excel, DocumentTemplateType.PowerPoint
                };

        /// <summary>
        /// Builds ViewFields XML incrementally. The set of added names survives Start calls, so a
        /// name added to one node is not written into a later node except by a forced add. The
        /// lookup set is cleared by each Start and counts distinct lookup keys per node, seeded
        /// with the sort fields that are lookups. With noProps the element carries
        /// Properties="False" and Finish() appends MetaInfo property references.
        /// </summary>
        internal class FieldsRefCreator
        {
            private readonly StringBuilder buf;
            private readonly Hashtable addedFields;
            private readonly Hashtable lookupFields;
            private readonly bool noProps;
            private readonly FieldDefinition[] orderBy;

            public FieldsRefCreator(ContentLibrary lib, bool noProps, SortingField[] orderBy)
            {
                buf = new StringBuilder(2000);
                addedFields = new Hashtable();
                lookupFields = new Hashtable(new LookupComparer());
                this.noProps = noProps;
                // Sort field names are resolved to definitions, null when the library has no such
                // field; registerLookup ignores nulls.
                this.orderBy = Array.ConvertAll(
                    orderBy ?? new SortingField[0],
                    of => lib.getFieldDefinition(of.fieldName, false)
                );
            }

            /// <summary>
            /// Resets the buffer and lookup set and writes ID with force, so every node that Finish
            /// returns includes ID even though ID is already in the added set.
            /// </summary>
            public FieldsRefCreator Start()
            {
                buf.Length = 0;
                buf.Append(noProps ? "<ViewFields Properties=\"False\">" : "<ViewFields>");
                lookupFields.Clear();
                foreach (var def in orderBy)
                    registerLookup(def);
                Add("ID", true, string.Empty);
                return this;
            }

            /// <summary>
            /// Counts the field only when it is a lookup type; the table uses LookupComparer, so
            /// two lookups sharing a lookup-count key count once. Returns the node's current lookup
            /// count either way.
            /// </summary>
            public int registerLookup(FieldDefinition def)
            {
                if (def != null && isLookupType(def))
                    lookupFields[def] = true;
                return lookupFields.Count;
            }

            public bool Contains(string field)
            {
                return addedFields.ContainsKey(field);
            }

            public void Add(string field)
            {
                Add(field, false, string.Empty);
            }

            /// <summary>
            /// Without force, a name already added, in this node or an earlier one, writes nothing;
            /// the name is recorded in both cases.
            /// </summary>
            public void Add(string field, bool force, string extra)
            {
                if (force || !Contains(field))
                    buf.AppendFormat("<FieldRef Name=\"{0}\" {1}/>", field, extra);
                addedFields[field] = true;
            }

            public XmlDocument Finish()
            {
                return Finish(noProps);
            }

            /// <summary>
            /// The three MetaInfo property references are forced, so they are written even when
            /// MetaInfo is already recorded; after the closing tag the buffer is parsed and stays
            /// closed until the next Start resets it.
            /// </summary>
            public XmlDocument Finish(bool addMetaInfoProps)
            {
                if (addMetaInfoProps)
                {
                    Add("MetaInfo", true, "Property=\"vti_contenttypeorder\"");
                    Add("MetaInfo", true, "Property=\"ecm_RecordRestrictions\"");
                    //Properties that indicate if item is on hold or has expiration date
                    Add("MetaInfo", true, "Property=\"_vti_ItemHoldRecordStatus\"");
                }
                buf.Append("</ViewFields>");

                var doc = new XmlDocument();
                doc.LoadXml(buf.ToString());
                return doc;
            }
        }

        /// <summary>
        /// Keys a lookup field by its lookup-count key and any other field by its ID; Compare
        /// orders keys ordinally, and Equals and GetHashCode let a Hashtable treat fields with the
        /// same key as one entry. Every argument must be a FieldDefinition.
        /// </summary>
        public class LookupComparer : IEqualityComparer, IComparer
        {
            private string getFieldKey(object def)
            {
                return def is SPFieldInfoLookup ? ((SPFieldInfoLookup)def).getLookupCountKey() : ((metadata.FieldDefinition)def).getID();
            }

            public int Compare(object x, object y)
            {
                return StringComparer.Ordinal.Compare(getFieldKey(x), getFieldKey(y));
            }

            public bool Equals(object x, object y)
            {
                return getFieldKey(x) == getFieldKey(y);
            }

            public int GetHashCode(object x)
            {
                return getFieldKey(x).GetHashCode();
            }
        }
    }
}
