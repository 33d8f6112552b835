/*
 * Extends ViewItemsList with an index that maps each lowercased parent folder path to the ids of
 * the items added under it. With this index, removing a folder item also removes the items beneath
 * it, level by level. addItemById fills the index as items arrive, and removeItemById walks it
 * recursively after the base removal. The index is created on the first item that has a parent
 * path, and its id lists are only ever appended to.
 */
namespace com.daltedor.sharepoint.sidebar.model.content {
    public class RecursiveViewItemsList : global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList {
        /// <summary>
        /// Values list child ids in the order they were added.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;>;")]
        private global::java.util.Map _childrenByFolderPath;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 138, 162, 110})]
        public RecursiveViewItemsList(INavigationData ctx, global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList startVal, global::com.daltedor.contentlibrary.ContentChanges changes, global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key) : base(ctx, startVal, changes, key) {
        }
        
        /// <summary>
        /// An id that itemsById does not hold ends the call before the base removal, which also
        /// stops recursion on ids already gone. After the base removal, the item's own lowercased
        /// path is looked up as a folder key, and every id under it is removed the same way.
        /// Removing /Docs/A thus removes /Docs/A/B, registered under /docs/a, and then
        /// /Docs/A/B/f.txt, registered under /docs/a/b.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/view/ViewItem;>;Ljava/lang/String;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 136, 66, 110, 100,
                    130, 105, 113, 130, 109, 111,
                    130, 115, 119, 42, 169})]
        protected internal override void removeItemById(global::java.util.Map itemsById, global::System.String id) {
            global::com.daltedor.sharepoint.view.ViewItem viewItem = (global::com.daltedor.sharepoint.view.ViewItem)(object)itemsById.get((global::System.Object)id);
            if (viewItem == null) {
                return;
            }
            base.removeItemById(itemsById, id);
            // An item without a path cannot be a folder key, so nothing below it is removed.
            if (this._childrenByFolderPath == null || viewItem.getPath() == null) {
                return;
            }
            global::System.String key = global::com.daltedor.common.JTextUtil.toLower(viewItem.getPath());
            if (!this._childrenByFolderPath.containsKey((global::System.Object)key)) {
                return;
            }
            global::java.util.List list = (global::java.util.List)this._childrenByFolderPath.get((global::System.Object)key);
            // Child lists are never pruned, so stale ids remain here. A stale id is skipped by the
            // null check at the top when itemsById no longer holds it.
            global::java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext()) {
                global::System.String id2 = (global::System.String)iterator.next();
                this.removeItemById(itemsById, id2);
            }
        }
        
        /// <summary>
        /// Returns the lowercased text before the last slash, or null when the item has no path or
        /// the last slash is missing or first. For example, /Sites/Docs/File.txt gives /sites/docs,
        /// while /File.txt and File.txt give null, so such items are never registered as children.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 127, 130, 105, 99,
                    109, 109})]
        private static global::System.String getParentPath(global::com.daltedor.sharepoint.view.ViewItem item) {
            if (item.getPath() == null) {
                return null;
            }
            global::System.String path = global::com.daltedor.common.JTextUtil.toLower(item.getPath());
            int num = global::java.lang.String.instancehelper_lastIndexOf(path, "/");
            if (num <= 0) {
                return null;
            }
            return global::java.lang.String.instancehelper_substring(path, 0, num);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 131, 66, 136, 104,
                    104, 100, 130, 105, 108, 111,
                    147, 115, 105})]
        protected internal override void addItemById(global::com.daltedor.sharepoint.view.ViewItem item) {
            // The base add runs first, so the item is stored even when it has no parent path to
            // index.
            base.addItemById(item);
            global::System.String id = item.getId();
            global::System.String parentPath = global::com.daltedor.sharepoint.sidebar.model.content.RecursiveViewItemsList.getParentPath(item);
            if (parentPath == null) {
                return;
            }
            if (this._childrenByFolderPath == null) {
                this._childrenByFolderPath = (global::java.util.Map)new global::java.util.HashMap();
            }
            if (!this._childrenByFolderPath.containsKey((global::System.Object)parentPath)) {
                this._childrenByFolderPath.put((global::System.Object)parentPath, (global::System.Object)new global::java.util.ArrayList());
            }
            global::java.util.List list = (global::java.util.List)this._childrenByFolderPath.get((global::System.Object)parentPath);
            // Ids are appended with no duplicate check, so adding the same item twice lists its id
            // twice under the parent.
            list.add((global::System.Object)id);
        }
    }
}
