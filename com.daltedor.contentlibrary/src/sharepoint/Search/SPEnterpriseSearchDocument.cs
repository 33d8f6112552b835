/*
 * Exposes a search result as a Document by mapping the few fields the SearchItem carries: the
 * title comes from LinkFileName, along with icon, size, author and modified time. Most other
 * members return null, false or empty, and the check-in, check-out, publish and approve operations
 * throw NotImplementedException. getString reports the document as not editable, not checkable in
 * or out and not publishable. getString and isTrue depend on each other: isTrue reads its value
 * through getString, and the "document.OpenDocumentUrl" case calls isTrue on
 * "document.ForceOpenDocumentUrl", which getString computes from getIcon. Subclasses override
 * getIcon and getString and fall back to this class.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    ///<summary>
    ///</summary>
    internal class SPEnterpriseSearchDocument: SPEnterpriseSearchItem, Document
    {
        ///<summary>
        ///</summary>
        ///<param name="lib"></param>
        ///<param name="item"></param>
        public SPEnterpriseSearchDocument(SPVirtualBaseLibrary lib, SearchItem item)
            : base(lib, item)
        {

        }

        #region Common Methods

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public String getTitle()
        {
            // The title is the result's link file name; no separate title field is read.
            return this.Item.LinkFileName;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public String getVersion()
        {
            // An empty string, not null, stands for "no version".
            return String.Empty;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public virtual String getIcon()
        {
            // Virtual so subclasses can supply another icon; the force-open test in getString
            // reads this value, so an override also changes that outcome.
            return this.Item.DocIcon;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public long getFileSize()
        {
            // FileSizeDisplay is returned directly as the size in a long.
            return this.Item.FileSizeDisplay;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public String getOwner()
        {
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public UserInfo getOwnerInfo()
        {
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public virtual Object getCreated()
        {
            // Virtual; there is no creation time here, so the result is null unless a subclass
            // supplies one.
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public String getCreatedBy()
        {
            // Only the author name is available; the matching UserInfo methods return null.
            return this.Item.Author;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public UserInfo getCreatedByInfo()
        {
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public Object getModified()
        {
            return this.Item.Modified;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public virtual String getModifiedBy()
        {
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public UserInfo getModifiedByInfo()
        {
            return null;
        }

        #endregion

        #region Checkin-Checkout Methods

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public Boolean allowsCheckIn()
        {
            // Consistent with getString returning "True" for "document.NoCheckInOut".
            return false;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public String getCheckinComment()
        {
            return null;
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public Boolean isCheckedoutToLocal()
        {
            return false;
        }

        ///<summary>
        ///</summary>
        ///<param name="comment"></param>
        ///<param name="checkInType"></param>
        public void checkInFile(String comment, String checkInType)
        {
            // Throws on every call, in line with allowsCheckIn returning false.
            throw new NotImplementedException();
        }

        ///<summary>
        ///</summary>
        ///<param name="toLocal"></param>
        public void checkOutFile(Boolean toLocal)
        {
            throw new NotImplementedException();
        }

        ///<summary>
        ///</summary>
        public void undoCheckOut()
        {
            throw new NotImplementedException();
        }

        ///<summary>
        ///</summary>
        ///<param name="comment"></param>
        public void publishToMajor(String comment)
        {
            throw new NotImplementedException();
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public Document getRefreshedDocument()
        {
            // Nothing is re-queried; the same instance comes back, so its values are unchanged.
            return this;
        }

        ///<summary>
        ///</summary>
        ///<param name="useDocumentId"></param>
        ///<param name="forLink"></param>
        ///<returns></returns>
        public string getAccessUrl(bool useDocumentId, bool forLink)
        {
            // Both flags are ignored and the result is always the base access URL.
            return this.getAccessUrl();
        }

        /// <summary>
        /// Null means no WOPI frame URL is available; virtual for subclasses.
        /// </summary>
        public virtual string getWopiFrameURL(bool previewMode)
        {
            return null;
        }
        /// <summary>
        /// the option to get approve comment.
        /// </summary>
        /// <returns></returns>
        public string getApprovalComments()
        {
            // Throws on every call, while getApprovalStatus returns null instead of throwing.
            throw new NotImplementedException("SPEnterpriseSearchDocument.getApprovalComments");
        }

        /// <summary>
        /// the option to get approve status.
        /// </summary>
        /// <returns></returns>
        public ApprovalStatus getApprovalStatus()
        {
            return null;
        }


        /// <summary>
        /// the option of approve/reject a document.
        /// </summary>
        /// <param name="approveStatus"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public bool approveReject(ApprovalStatus approveStatus, String comment)
        {
            throw new NotImplementedException("SPEnterpriseSearchDocument.approveReject");
        }

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public VersionInfo[] getVersions()
        {
            // Returns null rather than an empty array, so callers must check for null.
            return null;
        }

        ///<summary>
        ///</summary>
        ///<param name="version"></param>
        void Document.restoreVersion(String version)
        {

        }

        ///<summary>
        ///</summary>
        ///<param name="version"></param>
        ///<param name="deleteAllEarlierVersions"></param>
        ///<returns></returns>
        public VersionInfo[] deleteVersion(String version, Boolean deleteAllEarlierVersions)
        {
            // Deletes nothing and returns null.
            return null;
        }
        public RecordDeclerationSettings getRecordDeclerationSettings()
        {
            return null;
        }
        public RatedSocialData getRatedSocialData()
        {
            return null;
        }

        #endregion

        #region ContentNode Members

        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitDocument(this);
        }

        #endregion
        #region IPropertiesBase Members

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                // All three restriction flags are always "True" for search results.
                case "document.NoCheckInOut":
                case "document.NoPublish":
                case "document.NoEdit":
                    return Boolean.TrueString;
                case "document.OpenDocumentUrl":        // OVERRIDE
                    // When forced, builds a viewer URL from the site URL S and the item's UniqueId
                    // U as "S/_layouts/Viewer.aspx?SourceDoc=U".
                    if (isTrue("document.ForceOpenDocumentUrl"))
                        return MiscExts.format("{0}/_layouts/Viewer.aspx?SourceDoc={1}", new Object[] { this.getSiteUrl(), this.Item.UniqueId });
                    
                    // Without the force flag, control falls through to base.getString, which
                    // supplies the normal URL.
                    break;

                case "document.ForceOpenDocumentUrl":   // ADD
                    // True only when the icon equals "loop" or "fluid" exactly, since string == is
                    // case-sensitive; getIcon is called once for each test.
                    Boolean forceOpenInWindow =
                        this.getIcon() == "loop" ||
                        this.getIcon() == "fluid";
                    // Yields "True" or "False", which isTrue then reads through SPUtils.IsTrue.
                    return forceOpenInWindow.ToString();
                // The key is spelled "UnqiueId", and a caller must use exactly that spelling to
                // get the UniqueId.
                case "document.UnqiueId":
                    return this.Item.UniqueId;
            }

            return base.getString(propertyName);
        }

        /// <summary>
        /// Goes through the virtual getString, so overrides in subclasses decide the answer.
        /// </summary>
        public override bool isTrue(string propertyName)
        {
            string str = this.getString(propertyName);
            return SPUtils.IsTrue(str);
        }

        #endregion
    }
}
