/*
 * Defines a ContentNode that forwards every call to a real node, which may be supplied up front or
 * created lazily. Each accessor goes through RealNode, which calls initNode the first time _node
 * is null. A subclass can therefore defer building the node until a property is first needed.
 * While no real node exists, getters return a fallback instead of throwing: null for name, path,
 * metadata, parent, library, site and string properties, and an empty string for id, URL and
 * access URL.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;
using System;

namespace com.daltedor.contentlibrary.proxy {

    public abstract class ContentNodeProxy : ContentNode, IPropertiesBase {
        protected ContentNode _node;

        protected ContentNode RealNode {
            get {
                return getRealNode();
            }
        }

        /**
         * Derived classes can use this method for delayed initialization
         * of the Node instance in order to reduce system calls.
         * 
         * @return The new node instance or null
         */
        protected virtual ContentNode initNode() {
            // The base version returns the current (null) _node, so without an override the proxy
            // stays empty and every getter returns its fallback.
            return _node;
        }

        public ContentNodeProxy(ContentNode node) {
            _node = node;
        }

        /// <summary>
        /// When initNode returns null, it is called again on every later access, because _node
        /// stays null.
        /// </summary>
        public ContentNode getRealNode() {
            if (_node == null) {
                _node = initNode();
            }
            return _node;
        }

        /// <summary>
        /// Replaces the wrapped node; setting null lets the next access call initNode again.
        /// </summary>
        public void setRealNode(ContentNode node) {
            _node = node;
        }

        public abstract void accept(ContentNodeVisitor visitor);

        /// <summary>
        /// RealNode is read twice here, so initNode may run on both reads if it keeps returning
        /// null.
        /// </summary>
        public virtual String getName() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getName();
        }

        public virtual String getPath() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getPath();
        }

        public virtual String getId() {
            if (RealNode == null) {
                return String.Empty;
            }
            return RealNode.getId();
        }

        public virtual String getUrl() {
            if (RealNode == null) {
                return String.Empty;
            }
            return RealNode.getUrl();
        }

        public virtual String getAccessUrl() {
            if (RealNode == null) {
                return String.Empty;
            }
            return RealNode.getAccessUrl();
        }

        public virtual MetadataItem getMetadata() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getMetadata();
        }

        public virtual ContentNode getParent() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getParent();
        }

        public virtual ContentLibrary getLibrary() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getLibrary();
        }

        public virtual ContentSite getSite() {
            if (RealNode == null) {
                return null;
            }
            return RealNode.getSite();
        }


        public virtual String getString(String propertyName) {
            return RealNode == null ? null : RealNode.getString(propertyName);
        }

        /// <summary>
        /// Goes through the virtual getString, so an override in a subclass also changes isTrue.
        /// </summary>
        public bool isTrue(String propertyName) {
            return Utils.IsTrue(getString(propertyName));
        }
    }
}
