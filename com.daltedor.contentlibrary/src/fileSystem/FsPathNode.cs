/*
 * Models a file or folder on the file system as a ContentNode. List metadata is layered over
 * file-system facts. Each property (title, created, modified, author, editor, approval) is first
 * looked up in the optional FsMetadata attached by setMetadata. Only when that has no value does
 * the code fall back to the file name, file timestamps or the file's creator. The file-system
 * fallbacks and the online URL are computed once and cached in private fields, so later changes on
 * disk are not seen by the same instance. The node id starts as the library-relative path and is
 * replaced by the metadata "ID" value when one is present.
 */
using com.daltedor.contentlibrary.fileSystem.Metadata;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.daltedor.contentlibrary.fileSystem {

    /// <summary>
    /// Subclasses supply accept and may override getPath, setMetadata and getString.
    /// </summary>
    public abstract class FsPathNode : ContentNode, IPropertiesBase {
        #region Data Members ( Protected )
        protected readonly FsPath _path;

        /// <summary>
        /// Never an FsRootFolder: the constructor substitutes the library, so walking up from a
        /// top-level item reaches the library directly.
        /// </summary>
        protected readonly Folder/*!*/ _parent;

        protected readonly FsLibrary/*!*/ _library;
        #endregion

        #region Data Member
        /// <summary>
        /// DateTime.MinValue marks "not yet read from disk" for the two cached timestamps.
        /// </summary>
        private DateTime _fsCreated = DateTime.MinValue;
        private DateTime _fsModified = DateTime.MinValue;

        private String _id;

        private String _onlineAccessUrl;

        private FsMetadata _metadata;

        private String _fsCreatedBy;
        #endregion

        #region c'tor
        /// <summary>
        /// Order matters here. _path and _library must be set before getPath runs, because getPath
        /// reads getLibrary() and getUrl(). Because getPath is virtual, an override runs before the
        /// derived constructor body and must not rely on derived fields.
        /// </summary>
        public FsPathNode(String path, Folder parent, FsLibrary library)/*!*/ {
            _path = new FsPath(path);
            _parent = parent is FsRootFolder ? library : parent;
            _library = library;

            _id = getPath();
        }
        #endregion

        public abstract void accept(ContentNodeVisitor visitor);

        #region Public Methods
        /// <summary>
        /// Metadata is only created when the library supports it; otherwise any previous metadata
        /// is dropped and _id keeps its current value.
        /// </summary>
        public virtual void setMetadata(Dictionary<String, Object> fieldValues, Boolean useDBOnly) {
            _metadata = _library.supportsMetadata() ? new FsMetadata(_library, this, fieldValues) : null;

            Object id = _metadata != null ? _metadata.getValue("ID") : null;
            // The metadata "ID" value replaces the path-based id, so getId can change after
            // setMetadata is called.
            if (id != null) _id = id.ToString();
        }

        public String getTitle() {
            String title = getStringValue("Title");
            // An empty title counts as missing. For example, a metadata Title of "" on the path
            // "docs/report.txt" yields "report.txt".
            if (title == null || title.Length == 0) title = Path.GetFileName(_path.PathWithoutSchema);
            return title;
        }

        /// <summary>
        /// Returns null unless metadata exists, the field is of type T and it reports a value, so
        /// callers get one null check for all three cases.
        /// </summary>
        protected T getFieldValue<T>(String field) where T : class, FieldValue {
            if (_metadata == null) return null;

            FieldValue fval = _metadata.getFieldValue(field);
            return (fval is T && fval.hasValue()) ? (T)fval : null;
        }

        protected Object getDateTimeFValue(String field) {
            DateTimeValue dtval = getFieldValue<DateTimeValue>(field);
            return dtval != null ? dtval.getValue() : null;
        }

        protected String getPersonFValue(String field) {
            PersonOrGroupValue porguval = getFieldValue<PersonOrGroupValue>(field);
            // Only the first user name is returned when the field holds several.
            return porguval != null && porguval.hasValue() ? porguval.getUserNames()[0] : null;
        }

        public String getOnlineAccessUrl() {
            // An empty result is also cached, because String.Empty is non-null; the library prefix
            // is read only on the first call.
            if (_onlineAccessUrl != null) return _onlineAccessUrl; // not empty

            String onLinePrefix = _library.getOnlineAccessUrl();
            // Swaps the library's access URL inside the node's access URL for the online prefix.
            // For example, with library "L" and prefix "O", the URL "L/a/b.txt" becomes
            // "O/a/b.txt".
            return _onlineAccessUrl = CultureUtils.NotEmpty(onLinePrefix) ?
                getAccessUrl().Replace(_library.getAccessUrl(), onLinePrefix) : String.Empty;
        }

        public Object getCreated() {
            Object result = getDateTimeFValue("Created");
            if (result != null) return result;

            // The creation time is read once from disk, converted to UTC and kept in _fsCreated;
            // the metadata value, when present, always wins.
            return _fsCreated != DateTime.MinValue ? _fsCreated : /* just optimization, do not call asUTC() */
              (_fsCreated = File.GetCreationTime(_path.PathWithoutSchema).ToUniversalTime());
        }

        public String getCreatedBy() {
            String result = getPersonFValue("Author");
            // Falls back from the metadata Author to a cached creator read from the file system
            // through FsUtil.GetCreator.
            return result ?? _fsCreatedBy ?? (_fsCreatedBy = FsUtil.GetCreator(_path.PathWithoutSchema));
        }

        public UserInfo getCreatedByInfo() {
            return new FsUserInfo(_parent.getSite(), getCreatedBy());
        }

        public Object getModified() {
            Object result = getDateTimeFValue("Modified");
            // Once _fsModified is cached, the disk is not read again, but a metadata Modified
            // value still takes precedence.
            if (result != null || _fsModified != DateTime.MinValue) return result ?? _fsModified; // not null, do not ask the WFS

            // The kind is forced to Utc so that later comparisons and serialization treat the
            // value as UTC.
            return _fsModified =
                DateTime.SpecifyKind(File.GetLastWriteTime(_path.PathWithoutSchema).ToUniversalTime(), DateTimeKind.Utc);
        }

        public String getModifiedBy() {
            // With no metadata Editor, the modifier is reported as the creator.
            return getPersonFValue("Editor") ?? getCreatedBy();
        }

        public UserInfo getModifiedByInfo() {
            return new FsUserInfo(_parent.getSite(), getModifiedBy());
        }

        public MetadataItem getMetadata() {
            return _metadata;
        }

        protected String getStringValue(String key) {
            return _metadata != null ? _metadata.getStringValue(key) : null;
        }

        public ApprovalStatus getApprovalStatus() {
            // Reads the moderation status string and maps it through SPUtils, the same as for list
            // items.
            return SPUtils.getApprovalStatus(getStringValue("_ModerationStatus"));
        }

        public String getApprovalComments() {
            // Returns an empty string rather than null when there are no comments.
            return getStringValue("_ModerationComments") ?? String.Empty;
        }

        /// <summary>
        /// A file counts as visible only when neither the System attribute nor the Hidden attribute
        /// is set.
        /// </summary>
        public static Boolean isVisible(FileInfo fileInfo) {
            return (fileInfo.Attributes & FileAttributes.System) == 0 &&
                (fileInfo.Attributes & FileAttributes.Hidden) == 0;
        }

        public static Boolean isVisible(String path) {
            return isVisible(new FileInfo(path));
        }

        public RatedSocialData getRatedSocialData()
        {
            NumberValue nval = getFieldValue<NumberValue>("AverageRating");
            // A missing or empty AverageRating field becomes a rating of 0.
            Double avgRating = nval != null ? nval.getValue() : 0;

            // No likes, just ratings and views
            return new RatedSocialDataItem(/*viewsCount*/null, getAccessUrl(), avgRating);
        }
        #endregion

        #region Overrides of Object
        public override String ToString() {
            return _path.PathWithoutSchema;
        }
        #endregion

        #region Implementation of ContentNode
        public String getName() {
            return System.IO.Path.GetFileName(_path.PathWithoutSchema);
        }

        /// <summary>
        /// Strips the library URL from the start of the node URL, ignoring case. For example,
        /// library "X/Lib" and node "x/lib/docs/a.txt" give "/docs/a.txt". A node URL outside the
        /// library is returned whole.
        /// </summary>
        public virtual String getPath() {
            String libUrl = getLibrary().getUrl();
            String nodUrl = getUrl();
            return CultureUtils.StartsWithIgnoreCase(nodUrl, libUrl) ? nodUrl.Substring(libUrl.Length) : nodUrl;
        }

        public String getId() {
            return _id;
        }

        public String getUrl() {
            return _path.PathUrl;
        }

        public String getAccessUrl() {
            return _path.PathUrl;
        }

        public ContentNode getParent() {
            return _parent;
        }

        public ContentLibrary getLibrary() {
            return _library;
        }

        public ContentSite getSite() {
            return _library.getSite();
        }

        /// <summary>
        /// Only the three keys below are answered; any other property name yields null.
        /// </summary>
        public virtual String getString(String propName) {
            String result = null;
            switch (propName) {
                case "node.NoVersionHistory":
                case "node.NoCut":
                    result = Boolean.TrueString; // constant value
                    break;
                case "node.OnlineAccessUrl":
                    result = getOnlineAccessUrl();
                    break;
            }
            return result;
        }

        public Boolean isTrue(String propertyName) {
            // Returns true only for the two constant keys, or when the online URL text is itself
            // treated as true by Utils.IsTrue.
            return Utils.IsTrue(getString(propertyName));
        }
        #endregion

    }
}
