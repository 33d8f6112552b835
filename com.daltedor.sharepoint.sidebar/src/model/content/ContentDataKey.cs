/*
 * Identifies one cached listing by its site configuration, content node and optional library view,
 * and supplies the equality the cache uses to find and replace entries.
 */
namespace com.daltedor.sharepoint.sidebar.model.content {
    public class ContentDataKey : global::java.lang.Object {
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _config;
        
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private global::com.daltedor.contentlibrary.ContentNode _node;
        
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private global::com.daltedor.contentlibrary.LibraryView _view;
        
        /// <summary>
        /// The fields are set only here and never reassigned, so a key's hash stays stable while it
        /// sits in a collection.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 138, 66, 137, 104,
                    104, 104})]
        public ContentDataKey(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, global::com.daltedor.contentlibrary.ContentNode node, global::com.daltedor.contentlibrary.LibraryView view) {
            this._config = config;
            this._node = node;
            this._view = view;
        }
        
        /// <summary>
        /// Two keys are equal when their node URLs match ignoring case, their configurations are
        /// equal, their views agree, and their node ids match ignoring case. Views agree when both
        /// are null or when this key's view reports the same query as the other's. If only this key
        /// has no view, the keys are unequal. If only the other has none, the result is whatever
        /// hasSameQuery returns for a null view.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 135, 130, 105, 99,
                    104, 127, 18, 127, 8, 31,
                    2})]
        public override global::System.Boolean equals(global::System.Object other) {
            if (!(other is global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey)) {
                return false;
            }
            global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey contentDataKey = (global::com.daltedor.sharepoint.sidebar.model.content.ContentDataKey)other;
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(contentDataKey._node.getUrl(), this._node.getUrl()) && global::java.lang.Object.instancehelper_equals((global::System.Object)contentDataKey._config, (global::System.Object)this._config) && ((this._view != null && this._view.hasSameQuery(contentDataKey._view, false)) || (this._view == null && contentDataKey._view == null)) && global::java.lang.String.instancehelper_equalsIgnoreCase(contentDataKey._node.getId(), this._node.getId())) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns the node only when it is a Folder, otherwise null. The cache treats a null
        /// folder as matching no site or library.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(25)]
        public virtual global::com.daltedor.contentlibrary.Folder getFolder() {
            return (global::com.daltedor.contentlibrary.Folder)(((!(this._node is global::com.daltedor.contentlibrary.Folder)) ? null : this._node));
        }
        
        /// <summary>
        /// Hashes only the lowercased node URL, which matches the case-insensitive URL test in
        /// equals. Keys that differ in configuration, view or id can share a hash, and equals tells
        /// them apart.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(40)]
        public override global::System.Int32 hashCode() {
            return global::java.lang.String.instancehelper_hashCode(global::com.daltedor.common.JTextUtil.toLower(this._node.getUrl()));
        }
    }
}
