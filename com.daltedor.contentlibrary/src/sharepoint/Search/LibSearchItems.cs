/*
 * Collects the search results that fall under one library and turns them into content nodes. Items
 * are added one by one, and each is kept only if its path lies under the library's access URL.
 * Each kept item is keyed by its ID, or by its normalized path when it has no ID. Produce then
 * asks the library for nodes matching those IDs and paths. It pairs each returned node with its
 * search item and wraps it in a search node type, putting the library's own node first when the
 * library itself was among the results.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.Collections;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
internal class LibSearchItems
{
    private readonly SPLibrary _library;
    /// <summary>
    /// Keys are the ID as a string when the item has one, otherwise the normalized path; a later
    /// item with the same key replaces the earlier one.
    /// </summary>
    private readonly Hashtable _itemsByPathOrID;
    private readonly string _queryUrl;
    /// <summary>
    /// The search item whose normalized path equals the library's access URL; if several match, the
    /// last one added wins.
    /// </summary>
    private SearchItem _libItem;

    internal LibSearchItems(
        string queryUrl,
        SPLibrary library,
        SearchItem[] sitems)
    {
        _library = library;
        _itemsByPathOrID = new Hashtable();
        _queryUrl = queryUrl;

        foreach (SearchItem item in sitems)
            AddSearchItem(item);
    }

    internal void AddSearchItem(SearchItem item)
    {
        if (item == null)
            return;
        
        // Both sides are normalized the same way, so the prefix and equality checks ignore case
        // and escaping.
        string path = Format(item.EncodedAbsUrl);
        string libAccessUrl = Format(_library.getAccessUrl());

        // Items outside the library are only logged at debug level and then dropped.
        if (!com.daltedor.utils.Utils.StartWithEnsureTrailingSlash(path, libAccessUrl))
        {
            Logger.Debug("LibSearchItems.AddSearchItem item: {0}, lib: {1}", item.LinkFileName, _library.getPath());
        }
        else
        {
            if (path.Equals(libAccessUrl))
                _libItem = item;

            // An ID of -1 means the item has none, so it falls back to being keyed by path.
            if (item.ID != -1)
                _itemsByPathOrID[item.ID.ToString()] = item;
            else
                _itemsByPathOrID[path] = item;
        }
    }

    /// <summary>
    /// The checks run in order and the first match wins; a node that matches none of the first
    /// three becomes a search folder, with nd cast to Folder.
    /// </summary>
    private ContentNode Produce(SearchItem searchItm, ContentNode nd)
    {
   	if (nd is CustomListItem) {
            return new SPSearchCustomListItem(_queryUrl, searchItm, _library, (nd as Document));
   	}
   	else if (nd is Document) {
            return new SPSearchDocument(_queryUrl, searchItm, _library, (nd as Document));
   	}
   	else if (nd.isTrue("folder.IsDocumentSet")) {
            return new SPSearchDocumentSet(_queryUrl, searchItm, _library, (nd as DocumentSet));
   	}
    else { 
        return new SPSearchFolder(_queryUrl, searchItm, _library, (nd as Folder));
    }
    }

    private string Format(string path)
    {
        // Trims, unescapes, then lowercases with the invariant culture so keys compare the same
        // regardless of locale; a null path throws.
        return WebHelpers.UnescapeDataStringEx(path.Trim()).ToLowerInvariant();
    }

    internal ContentNode[] Produce()
    {
        string message = "LibSearchItems.Produce() for {0} with {1} items";
        using (PerformanceChecker checker = new PerformanceChecker(message, _library.getName(), _itemsByPathOrID.Count))
        {
            try
            {

                List<ContentNode> result = new List<ContentNode>();

                if (_libItem != null)
                {
                    // The return value is discarded; the call only runs before the library node is
                    // built.
                    _library.getFieldsDefinition();
                    result.Add(new SPSearchLibrary(_queryUrl, _library, _libItem));
                }

                ContentNode[] nodes = _library.getContentNodes(GetItemsUrls(), GetItemsID());

                foreach (ContentNode nd in nodes)
                {
                    // Looks up by node ID first, then by normalized access URL, mirroring the two
                    // ways AddSearchItem builds keys; nodes with no matching search item are left
                    // out.
                    Object searchItm = _itemsByPathOrID[nd.getId()] ?? _itemsByPathOrID[Format(nd.getAccessUrl())];
                    if (searchItm != null)
                        result.Add(Produce((SearchItem)searchItm, nd));
                }

                return result.ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "LibSearchItems.Produce() for site {0} for library {1} failed", getSiteUrl(), _library.getName());
            }

            return new ContentNode[0];
        }
    }


    /// <summary>
    /// Used only for the error log; if the site URL cannot be read, it returns an empty string so
    /// logging itself cannot throw.
    /// </summary>
    private string getSiteUrl()
    {
        try
        {
            return _library.getSite().getAccessUrl();
        }
        catch { }
 
        return string.Empty;
    }

    private string[] GetItemsUrls()
    {
        // Paths go out in subsite-relative form built from the raw EncodedAbsUrl, not from the
        // normalized key.
        ArrayList urls = new ArrayList(_itemsByPathOrID.Count);
        foreach (SearchItem itm in _itemsByPathOrID.Values)
            if (itm.ID == -1)
                urls.Add(SPUtils.GetPathWithSubsite(itm.EncodedAbsUrl));

        return (string[])urls.ToArray(typeof(string));
    }

    private long[] GetItemsID()
    {
        // Collects the IDs of items that have one; path-only items are left to GetItemsUrls.
        ArrayList urls = new ArrayList(_itemsByPathOrID.Count);
        foreach (SearchItem itm in _itemsByPathOrID.Values)
            if (itm.ID != -1)
                urls.Add(itm.ID);

        return (long[])urls.ToArray(typeof(long));
    }
}
}
