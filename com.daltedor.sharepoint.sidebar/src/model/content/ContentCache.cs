/*
 * Keeps a newest-first list of cached view item lists, each keyed by a ContentDataKey, and trims
 * the list by the total number of items it holds. setCachedItemList both stores and evicts. It
 * drops any entry with an equal key, cuts the tail once the running item count passes the
 * configured maximum, and puts the new list at the front. invalidateCachedItem reuses it with a
 * null list so that it only evicts. The invalidateItems overloads do not evict; they record item
 * ids on matching entries, and getCachedItemList hands those ids back with the entry. A separate
 * list of folder items holds one-shot marks that isInvalidatedParent consumes, and every method
 * that reads or changes either list is synchronized on the instance.
 */
namespace com.daltedor.sharepoint.sidebar.model.content {
    public class ContentCache : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.model.content.IContentCache {
        /// <summary>
        /// Cache entries, newest at index 0. This order decides which entries survive trimming in
        /// setCachedItemList.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/model/content/IContentCache$CacheItem;>;")]
        internal global::java.util.List _cache;
        
        /// <summary>
        /// Folder items registered by setInvalidatedParent. Each is removed by the first
        /// isInvalidatedParent call whose URL matches its access URL.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/daltedor/sharepoint/view/FolderItem;>;")]
        internal global::java.util.List _invalidateFolders;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 137, 130, 137, 110,
                    238, 61})]
        public ContentCache() {
            // The 20 is only an initial capacity and bounds neither list. The item-count check in
            // setCachedItemList is what limits _cache.
            this._cache = (global::java.util.List)new global::java.util.ArrayList(20);
            this._invalidateFolders = (global::java.util.List)new global::java.util.ArrayList(20);
        }
        
        /// <summary>
        /// Stores val under key, replaces any entry with an equal key, and evicts older entries so
        /// the total item count stays within MaxCachedItems. That total includes val itself, and a
        /// null val only evicts. Entries are counted newest first. The entry that takes the running
        /// total above the limit is removed along with every older one, while a total exactly at
        /// the limit is kept. Example with a limit of 100, a val of 30 items and entries of 40, 20
        /// and 50: the totals run 70, 90, then 140, so the 50-item entry goes and the cache becomes
        /// val, 40, 20.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 128, 162, 110, 99,
                    108, 104, 127, 5, 110, 167,
                    127, 0, 101, 227, 56, 246,
                    75, 99, 46, 143, 100, 117})]
        public virtual void setCachedItemList(global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key, global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList val) {
            // The new list's size seeds the running total. If val alone exceeds the limit, the
            // first non-matching entry overflows and every other entry is removed, but val is
            // still stored.
            int itemCount = (val != null ? val.size() : 0);
            int index = 0;
            int maxItems = global::com.daltedor.common.JTextUtil.toInt((global::com.daltedor.settings.ISettingsEnum)global::com.daltedor.configurations.ViewConfiguration.MaxCachedItems);
            for (index = 0; index < ((global::java.util.ArrayList)this._cache).size(); index++) {
                if (((global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem)(object)((global::java.util.ArrayList)this._cache).get(index))._itemsList.getLocationKey().equals((global::System.Object)key)) {
                    ((global::java.util.ArrayList)this._cache).remove(index);
                    // Removing shifts later entries down, so the index steps back to recheck this
                    // slot after the increment. Matching entries add nothing to the total.
                    index--;
                    continue;
                }
                itemCount += ((global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem)(object)((global::java.util.ArrayList)this._cache).get(index))._itemsList.size();
                // On break, index still points at the overflowing entry, so the loop below removes
                // it and everything older, including any later entries with an equal key. If no
                // break happens, index equals the size and nothing is removed.
                if (itemCount > maxItems) {
                    break;
                }
            }
            while (index < ((global::java.util.ArrayList)this._cache).size()) {
                ((global::java.util.ArrayList)this._cache).remove(index);
            }
            // Inserting at the front makes the newest list the first one counted on later calls,
            // and so the last one evicted.
            if (val != null) {
                ((global::java.util.ArrayList)this._cache).add(0, (global::System.Object)new global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem(val));
            }
        }
        
        /// <summary>
        /// Records the given ids on cache entries without evicting them. An entry qualifies when
        /// its key's node is a folder and one of two tests passes. For sites whose
        /// ItemsHaveManyLocations property is true, the folder URL must start with the root site
        /// URL. Otherwise, the folder's library URL must equal library's URL, ignoring case. On a
        /// qualifying entry, every id is recorded when libraryMark names a property set true on the
        /// folder's library. Otherwise an id is recorded only when isAnyUpdateProperty is true and
        /// the entry's list holds an item with that id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 117, 129, 68, 105,
                    98, 109, 126, 105, 111,
                    132, 101, 100, 124, 100,
                    154, 127, 5, 101, 116,
                    115, 15, 237, 51, 236, 81})]
        private void invalidateItems(global::com.daltedor.contentlibrary.ContentSite site, global::com.daltedor.contentlibrary.ContentLibrary library, global::System.String[] itemIds, global::System.String libraryMark, global::System.Boolean isAnyUpdateProperty) {
            if (global::com.daltedor.common.collections.JColl.isNullOrEmpty(itemIds)) {
                return;
            }
            bool manyLocations = ((global::com.daltedor.utils.IPropertiesBase)site).isTrue("site.ItemsHaveManyLocations");
            global::java.util.Iterator iterator = this._cache.iterator();
            while (iterator.hasNext()) {
                global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem cacheItem = (global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem)(object)iterator.next();
                global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList viewItemsList = cacheItem._itemsList;
                global::com.daltedor.contentlibrary.Folder folder = viewItemsList.getLocationKey().getFolder();
                global::System.Boolean flag = false;
                if (folder != null) {
                    if (manyLocations) {
                        flag = global::com.daltedor.common.JFileUtil.urlStartsWith(folder.getUrl(), site.getRootSite().getUrl());
                    }
                    else {
                        // With a null library on a single-location site, no entry qualifies.
                        if (library != null) {
                            flag = global::java.lang.String.instancehelper_equalsIgnoreCase(library.getUrl(), folder.getLibrary().getUrl());
                        }
                    }
                }
                // When flag2 is true, every given id is recorded whether or not the entry's list
                // contains it. It needs a non-empty libraryMark and a folder node.
                global::System.Boolean flag2 = global::com.daltedor.common.JTextUtil.notEmpty(libraryMark) && folder != null && ((global::com.daltedor.utils.IPropertiesBase)folder.getLibrary()).isTrue(libraryMark);
                if (flag) {
                    foreach (global::System.String text in itemIds) {
                        if (flag2 || (isAnyUpdateProperty && viewItemsList.getViewItemById(text) != null)) {
                            // Ids are appended with no duplicate check, so repeated calls can
                            // record the same id more than once until the entry is replaced by a
                            // new one.
                            cacheItem._invalidatedIds.add((global::System.Object)text);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adding the same item twice makes two marks, and isInvalidatedParent consumes each one
        /// separately.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 135, 98, 110})]
        public virtual void setInvalidatedParent(global::com.daltedor.sharepoint.view.FolderItem item) {
            this._invalidateFolders.add((global::System.Object)item);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 134, 130, 155, 143,
                    110, 227, 59, 233, 73})]
        public virtual global::System.Boolean isInvalidatedParent(global::System.String accessUrl) {
            // Access URLs are compared case-sensitively here, unlike the library URL comparison in
            // invalidateItems.
            global::java.util.Iterator iterator = this._invalidateFolders.iterator();
            while (iterator.hasNext()) {
                global::com.daltedor.sharepoint.view.FolderItem folderItem = (global::com.daltedor.sharepoint.view.FolderItem)(object)iterator.next();
                if (global::java.lang.String.instancehelper_equals(((global::com.daltedor.sharepoint.view.ViewItem)folderItem).getAccessUrl(), (global::System.Object)accessUrl)) {
                    // Removing the match makes the mark answer true only once. Returning straight
                    // after the removal keeps the iterator from advancing over the changed list.
                    this._invalidateFolders.remove((global::System.Object)folderItem);
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the newest entry whose key equals key, or null if none does. Entries with no
        /// list or no location key are skipped. The caller gets the stored entry itself, so ids
        /// recorded on it afterwards show through it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 130, 66, 123, 127,
                    10, 3, 169})]
        public virtual global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem getCachedItemList(global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key) {
            global::java.util.Iterator iterator = this._cache.iterator();
            while (iterator.hasNext()) {
                global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem cacheItem = (global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem)(object)iterator.next();
                if (cacheItem._itemsList != null && cacheItem._itemsList.getLocationKey() != null && cacheItem._itemsList.getLocationKey().equals((global::System.Object)key)) {
                    return cacheItem;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Evicts entries for the item's configuration and content node. It builds a key with no
        /// view and passes a null list to setCachedItemList, which also reapplies the size trim.
        /// Which entries match a key without a view follows ContentDataKey.equals, and the locking
        /// happens inside setCachedItemList.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 122, 98, 100, 130,
                    116, 107})]
        public virtual void invalidateCachedItem(global::com.daltedor.sharepoint.view.ViewItem cachedItem) {
            if (cachedItem == null) {
                return;
            }
            global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key = new global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey(cachedItem.getConfiguration(), cachedItem.getContentNode(), null);
            this.setCachedItemList(key, null);
        }
        
        /// <summary>
        /// The site and library come from the first item only and are applied to the ids of all
        /// items. Items from other libraries are therefore matched against the first item's
        /// library.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 120, 129, 67, 105,
                    127, 2})]
        public virtual void invalidateItems(global::com.daltedor.sharepoint.view.ViewItem[] items, global::System.String libraryMark, global::System.Boolean isAnyUpdateProperty) {
            if (global::com.daltedor.common.collections.JColl.hasElements(items)) {
                this.invalidateItems(items[0].getSite(), items[0].getLibrary(), global::com.daltedor.sharepoint.view.ViewItem.toItemIds(items), libraryMark, isAnyUpdateProperty);
            }
        }
        
        /// <summary>
        /// Same as the ViewItem overload, but for content nodes. An array without elements is
        /// ignored.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 118, 65, 67, 105,
                    127, 2})]
        public virtual void invalidateItems(global::com.daltedor.contentlibrary.ContentNode[] items, global::System.String libraryMark, global::System.Boolean isAnyUpdateProperty) {
            if (global::com.daltedor.common.collections.JColl.hasElements(items)) {
                this.invalidateItems(items[0].getSite(), items[0].getLibrary(), global::com.daltedor.sharepoint.view.ViewItem.toItemIds(items), libraryMark, isAnyUpdateProperty);
            }
        }
        
        /// <summary>
        /// Evicts every entry whose key's node is a folder with a URL starting with lib's URL.
        /// Entries with a null list or a non-folder node stay. Removal goes through the iterator,
        /// so entries can be dropped during the walk.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 111, 130, 109, 99,
                    114, 100, 109, 119, 231, 59,
                    233, 72})]
        public virtual void removeMatches(global::com.daltedor.contentlibrary.ContentLibrary lib) {
            global::java.util.Iterator iterator = this._cache.iterator();
            while (iterator.hasNext()) {
                global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList list = ((global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem)(object)iterator.next())._itemsList;
                if (list != null) {
                    global::com.daltedor.contentlibrary.Folder folder = list.getLocationKey().getFolder();
                    if (folder != null && global::com.daltedor.common.JFileUtil.urlStartsWith(folder.getUrl(), lib.getUrl())) {
                        iterator.remove();
                    }
                }
            }
        }
    }
}
