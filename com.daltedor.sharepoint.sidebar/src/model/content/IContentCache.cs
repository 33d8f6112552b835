/*
 * Declares the cache operations the sidebar model uses, along with the stored entry type: a view
 * item list paired with the ids that invalidation calls have recorded against it.
 */
namespace com.daltedor.sharepoint.sidebar.model.content {
    public interface IContentCache {
        void invalidateItems(global::com.daltedor.sharepoint.view.ViewItem[] viarr, global::System.String str, global::System.Boolean b);

        void invalidateCachedItem(global::com.daltedor.sharepoint.view.ViewItem vi);

        void setInvalidatedParent(global::com.daltedor.sharepoint.view.FolderItem fi);

        void setCachedItemList(global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey cdk, global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList vil);

        /// <summary>
        /// Returns null when no entry matches. In ContentCache the result is the stored entry, not
        /// a copy.
        /// </summary>
        global::com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem getCachedItemList(global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey cdk);

        void invalidateItems(global::com.daltedor.contentlibrary.ContentNode[] cnarr, global::System.String str, global::System.Boolean b);

        void removeMatches(global::com.daltedor.contentlibrary.ContentLibrary cl);

        global::System.Boolean isInvalidatedParent(global::System.String str);

        /// <summary>
        /// Each entry pairs one list with a growable id list that starts empty. ContentCache only
        /// appends to the id list and never clears it.
        /// </summary>
        public class CacheItem : global::java.lang.Object {
            internal global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList _itemsList;
            
            [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
            internal global::java.util.List _invalidatedIds;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(38)]
            public virtual global::System.String[] getInvalidatedIds() {
                // An empty id list yields null rather than an empty array, so callers must check
                // for null before iterating.
                if (!global::com.daltedor.common.collections.JColl.hasElements(_invalidatedIds)) {
                    return null;
                }
                // toArray copies the ids into a new array, so changing the result does not touch
                // the entry.
                return (global::System.String[])(object)_invalidatedIds.toArray((global::System.Object[])new global::System.String[0]);
            }
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] {
                        159, 135, 130, 137, 104,
                        108})]
            public CacheItem(global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList list) {
                // list is stored as given with no null check. ContentCache builds entries only
                // from non-null lists.
                _itemsList = list;
                _invalidatedIds = (global::java.util.List)new global::java.util.ArrayList();
            }
            
            [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public global::com.daltedor.sharepoint.sidebar.model.content.ViewItemsList itemsList {
                [global::IKVM.Attributes.HideFromJava]
                get {
                    return this._itemsList;
                }
                [global::IKVM.Attributes.HideFromJava]
                private set {
                    this._itemsList = value;
                }
            }
            
            /// <summary>
            /// Returns the live id list, not a copy, so additions made through it change what
            /// getInvalidatedIds reports.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public global::java.util.List invalidatedIds {
                [global::IKVM.Attributes.HideFromJava]
                get {
                    return this._invalidatedIds;
                }
                [global::IKVM.Attributes.HideFromJava]
                private set {
                    this._invalidatedIds = value;
                }
            }
        }        
    }
}
