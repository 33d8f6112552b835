/*
 * Presents one library document as a sidebar view item. Most getters delegate to the Document
 * returned by getDocument(), while check-in, check-out and edit-permission checks combine library
 * flags, record settings, local checkout state and who holds the checkout. The checked-out,
 * created-by and modified-by user info is loaded lazily by small jobs that write a shared sentinel
 * when no user exists, so a lookup is not repeated. The class also builds preview, WOPI-frame and
 * alternate access URLs, and supplies column text, sort keys and tooltips for table views. Two
 * items are equal when their id, library id and site URL match, ignoring case.
 */
#pragma warning disable 109
using System;
namespace com.daltedor.sharepoint.view
{
    /// <summary>
    /// Table views use it both as a downloadable item and as an item with access URLs; getOwner
    /// returns the item itself, and getUnderlyingDownloadable resolves through
    /// getUnderlyingDocument.
    /// </summary>
    public class DocumentItem : com.daltedor.sharepoint.view.ViewItem, com.daltedor.sharepoint.view.IDownloadableItem, com.daltedor.sharepoint.view.IAccessibleItem
    {
        /// <summary>
        /// Logger named after this class; only getSourceDocParam writes to it, when it cannot parse
        /// a document URL.
        /// </summary>
        private static readonly global::java.util.logging.Logger Log;
        /// <summary>
        /// Shared sentinel meaning "looked up, no user found", so that a null cached field can only
        /// mean "not looked up yet".
        /// </summary>
        private static com.daltedor.contentlibrary.UserInfo NullUserInfo;
        /// <summary>
        /// Passed as the second and third preview parameters by the no-argument getPreviewUrl.
        /// </summary>
        private const string NOLOGIN = "nologin";
        /// <summary>
        /// Lazily filled by CheckedOutUserInfoJob: null means not fetched yet, NullUserInfo means
        /// fetched with no owner.
        /// </summary>
        private com.daltedor.contentlibrary.UserInfo _checkedOutUserInfo;
        /// <summary>
        /// Lazily filled by CreatedByInfoJob; it uses the same null-versus-sentinel rule as the
        /// checked-out field.
        /// </summary>
        private com.daltedor.contentlibrary.UserInfo _createdByInfo;
        /// <summary>
        /// Lazily filled by ModifiedByInfoJob; it uses the same null-versus-sentinel rule as the
        /// checked-out field.
        /// </summary>
        private com.daltedor.contentlibrary.UserInfo _modifiedByInfo;

        static DocumentItem()
        {
            // The logger name comes from the runtime class name of DocumentItem.
            global::com.daltedor.sharepoint.view.DocumentItem.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.view.DocumentItem>.Value.getName());
            // The sentinel is an adapter around null; it is compared by reference in
            // checkUserInfo, never by value.
            global::com.daltedor.sharepoint.view.DocumentItem.NullUserInfo = new global::com.daltedor.sharepoint.sidebar.UserInfoAdapter(null);
        }

        public DocumentItem(com.daltedor.contentlibrary.Document doc, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration configuration) : base(doc, configuration)
        {
        }
        
        /// <summary>
        /// A document has no children to reload, so refreshing in place is reported as unsupported;
        /// getRefreshedDownloadable builds a new item instead.
        /// </summary>
        public override bool canRefresh()
        {
            return false;
        }
        
        public override bool isContainer()
        {
            return false;
        }

        /// <summary>
        /// Asks the wrapped document for a fresh copy; this item keeps its old node.
        /// </summary>
        public virtual com.daltedor.contentlibrary.Document getRefreshedDocument()
        {
            return this.getDocument().getRefreshedDocument();
        }
        
        public virtual global::com.daltedor.sharepoint.view.IDownloadableItem getRefreshedDownloadable()
        {
            // Wraps the refreshed document in a new view item via createViewItem and casts it back
            // to DocumentItem, so callers get an updated item rather than a mutated one.
            return (global::com.daltedor.sharepoint.view.DocumentItem)this.createViewItem((com.daltedor.contentlibrary.ContentNode)this.getRefreshedDocument());
        }
        
        public override bool hasDocumentID()
        {
            // True only when the field picked by FieldMap.Map(16) has a non-empty value; the
            // second argument is passed straight through to getValueForField.
            return global::com.daltedor.common.JTextUtil.notEmpty(this.getValueForField(global::com.daltedor.contentlibrary.metadata.FieldMap.Map(16), true));
        }
        
        public virtual bool canCheckOut()
        {
            // Passes true, so the library's RequireCheckout flag is not consulted; see
            // canCheckOut(bool).
            return this.canCheckOut(true);
        }
        
        public virtual bool requiresCheckout()
        {
            // The answer comes from the containing library's settings, not from the document.
            return global::com.daltedor.sharepoint.view.LibraryItem.requiresCheckout(this.getLibrary());
        }

        public override bool isCheckedOut()
        {
            // A document counts as checked out whenever its owner string is non-empty, so every
            // check-in and discard check depends on getOwner.
            return global::com.daltedor.common.JTextUtil.notEmpty(this.getCheckedOutUser());
        }
        
        public virtual bool isCheckedoutToByOtherUser()
        {
            // Negates the logged-in-user test on the lazily fetched checked-out user info; the
            // result comes from SiteHelper.isLoggedInUser.
            return !global::com.daltedor.sharepoint.sidebar.SiteHelper.isLoggedInUser(this.getCheckedOutUserInfo(), this.getSite());
        }
        
        public override bool isCheckedoutToLocal()
        {
            return this.getDocument().isCheckedoutToLocal();
        }
        
        public virtual com.daltedor.contentlibrary.Document getDocument()
        {
            // Casts through object because the content node of a DocumentItem is expected to be a
            // Document; every getDocument() caller relies on this cast.
            return (com.daltedor.contentlibrary.Document)(object)this.getContentNode();
        }

        public override bool hasNoVersion()
        {
            // Delegates to the static overload so the same rule can be applied to a bare Document.
            return global::com.daltedor.sharepoint.view.DocumentItem.hasNoVersion(this.getDocument());
        }

        public static bool hasNoVersion(com.daltedor.contentlibrary.Document doc)
        {
            // The version format depends on the document's own library.
            com.daltedor.contentlibrary.ContentLibrary library = ((com.daltedor.contentlibrary.ContentNode)doc).getLibrary();
            // Minor versioning decides which version string marks a first, never-revised save.
            bool minorVersions = global::com.daltedor.sharepoint.view.LibraryItem.areMinorVersionsEnabled(library);
            // Example: with minor versions on, "0.1" gives true and "1.0" gives false; with them
            // off, "1.0" gives true. Any other string gives false in both modes, and the strings
            // are compared exactly.
            return (minorVersions && global::java.lang.String.instancehelper_equals(doc.getVersion(), "0.1")) || (!minorVersions && global::java.lang.String.instancehelper_equals(doc.getVersion(), "1.0"));
        }
        
        public virtual bool isLockedForEditRecord()
        {
            // Only BlockEditAndDelete counts as locked; any other record setting leaves the
            // document editable.
            return this.getRecordDeclerationSettings() == global::com.daltedor.contentlibrary.RecordDeclerationSettings.BlockEditAndDelete;
        }

        public virtual com.daltedor.contentlibrary.RecordDeclerationSettings getRecordDeclerationSettings()
        {
            return this.getDocument().getRecordDeclerationSettings();
        }

        public override bool canCheckInOut()
        {
            // All four conditions must hold: the NoCheckInOut flag is false, the record is not
            // edit-locked, the document is not checked out to the local copy, and it is not a
            // retention-label record. canCheckIn, canDiscardCheckOut and canCheckOut all build on
            // this.
            return this.isFalse("document.NoCheckInOut") && !this.isLockedForEditRecord() && !this.isCheckedoutToLocal() && !this.isRetentionLabelRecord();
        }

        public override com.daltedor.contentlibrary.ApprovalStatus getApprovalStatus()
        {
            return this.getDocument().getApprovalStatus();
        }
        
        public override bool invalidForCheckin()
        {
            // Only a checked-out document is tested against the base rules; a document that is not
            // checked out is never reported invalid.
            return this.isCheckedOut() && base.invalidForCheckin();
        }

        public override int getIdAsInt()
        {
            // Converts the string id using the shared BaseViewItem helper.
            return com.daltedor.sharepoint.view.BaseViewItem.internalGetIdAsInt(this.getId());
        }
        
        private com.daltedor.contentlibrary.UserInfo assignUserInfo(com.daltedor.contentlibrary.UserInfo info)
        {
            // Stores the sentinel in place of null, so the cached field becomes non-null and the
            // fetching job is not started again.
            return info == null ? com.daltedor.sharepoint.view.DocumentItem.NullUserInfo : info;
        }
        
        private com.daltedor.contentlibrary.UserInfo checkUserInfo(com.daltedor.contentlibrary.UserInfo info)
        {
            // Turns the sentinel back into null for callers; a field that is still null also comes
            // out as null.
            return (object)info == (object)com.daltedor.sharepoint.view.DocumentItem.NullUserInfo ? null : info;
        }

        public override bool equals(object obj)
        {
            // False for null, for non-DocumentItem objects, and whenever this item has no content
            // node yet.
            if (obj == null || !(obj is com.daltedor.sharepoint.view.DocumentItem) || this.getContentNode() == null)
            {
                return false;
            }
            com.daltedor.sharepoint.view.DocumentItem file = (com.daltedor.sharepoint.view.DocumentItem)obj;
            // All three keys are compared ignoring case, so ids or site URLs that differ only in
            // letter case are treated as the same document.
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(this.getId(), file.getId()) && global::java.lang.String.instancehelper_equalsIgnoreCase(this.getLibraryId(), file.getLibraryId()) && global::java.lang.String.instancehelper_equalsIgnoreCase(this.getSiteUrl(), file.getSiteUrl()))
            {
                return true;
            }
            return false;
        }
        
        public virtual bool canCheckIn()
        {
            // Check-in needs the general check-in/out permission, the document's own
            // allowsCheckIn, and an existing checkout.
            return this.canCheckInOut() && this.getDocument().allowsCheckIn() && this.isCheckedOut();
        }
        
        public virtual long getSize()
        {
            // Size comes from the document metadata, in whatever units getFileSize returns;
            // getValueForColumn formats it with formatSize.
            return this.getDocument().getFileSize();
        }
        
        public virtual global::Obvaro.SDK.MetaDataValue getPreviewData(global::Obvaro.SDK.IUploadItemData item)
        {
            // Documents contribute no preview metadata for upload items.
            return null;
        }
        
        public virtual bool canDiscardCheckOut()
        {
            // Discarding needs the same permission as check-in/out, plus an existing checkout.
            return this.canCheckInOut() && this.isCheckedOut();
        }

        public virtual com.daltedor.sharepoint.view.DocumentItem getUnderlyingDocument(org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            // The cast assumes that getUnderlyingItem returns a DocumentItem for a document.
            return (com.daltedor.sharepoint.view.DocumentItem)this.getUnderlyingItem(monitor);
        }

        public override string getAccessUrl()
        {
            // Document IDs are used in the URL only when the PreferDocumentIDs upload setting is
            // on; the second argument is false here, unlike getAccessUrl(true).
            return this.getDocument().getAccessUrl(global::com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs.isTrue(), false);
        }

        public virtual bool isOwnedByAnotherUser()
        {
            // Recomputes the owner status from the document on each call, with no caching.
            return getOwnerStatus(this.getDocument()) == com.daltedor.sharepoint.view.DocumentItem.OwnerStatus.OwnedByAnotherUser;
        }

        public virtual bool isOwnedByCurrentUser()
        {
            return getOwnerStatus(this.getDocument()) == com.daltedor.sharepoint.view.DocumentItem.OwnerStatus.OwnedByCurrentUser;
        }

        /// <summary>
        /// Returns the document's WOPI frame URL when it has one; otherwise it builds a frame URL
        /// from the site URL and a sourcedoc parameter.
        /// </summary>
        public virtual string getOWAUrl(bool previewMode)
        {
            string purl = null;
            try
            {
                // Any exception here is swallowed, and purl then stays null so the fallback URL is
                // built.
                purl = this.getDocument().getWopiFrameURL(previewMode);
            }
            catch (global::System.Exception)
            {
            }
            if (purl == null)
            {
                // Normalizes the site URL and drops its trailing slash, then re-encodes the
                // percent sign of already-encoded plus (%2B) and ampersand (%26) characters so
                // they survive as part of the query string.
                string host = global::java.lang.String.instancehelper_replaceAll(global::java.lang.String.instancehelper_replaceAll(global::com.daltedor.common.JFileUtil.removeTrailingSlash(global::com.daltedor.common.JFileUtil.normalizeUrl(this.getSiteUrlFromSP(), true)), "%2B", "%252B"), "%26", "%2526");
                // When the site flag UseIdForDocumentPreview is set, the unique id is sent;
                // otherwise the encoded path of the non-browser access URL is sent.
                string doc = !this.getSite().isTrue("site.UseIdForDocumentPreview") ? com.daltedor.sharepoint.view.DocumentItem.getSourceDocParam(this.getAccessUrl(false)) : this.getString("document.UnqiueId");
                string baseURL = global::com.daltedor.common.JTextUtil.format("{0}/_layouts/15/WopiFrame2.aspx?sourcedoc={1}", new object[] { host, doc });
                // Preview mode uses the bare frame URL; non-preview mode appends action=default.
                purl = previewMode ? baseURL : baseURL + "&action=default";
            }
            return purl;
        }

        public override string getFolderPath()
        {
            // The folder path is the path of the parent node, not of the document itself.
            return this.getParentNode().getPath();
        }

        public static com.daltedor.sharepoint.view.DocumentItem.OwnerStatus getOwnerStatus(com.daltedor.contentlibrary.Document document)
        {
            // The owner info is what decides among the three statuses.
            com.daltedor.contentlibrary.UserInfo ownerInfo = document.getOwnerInfo();
            if (ownerInfo == null)
            {
                // No owner info means nobody holds the document.
                return com.daltedor.sharepoint.view.DocumentItem.OwnerStatus.NotOwned;
            }
            else if (com.daltedor.sharepoint.sidebar.SiteHelper.isLoggedInUser(ownerInfo, ((com.daltedor.contentlibrary.ContentNode)document).getSite()))
            {
                return com.daltedor.sharepoint.view.DocumentItem.OwnerStatus.OwnedByCurrentUser;
            }
            return com.daltedor.sharepoint.view.DocumentItem.OwnerStatus.OwnedByAnotherUser;
        }
        
        /// <summary>
        /// Identifies the item kind; protectedHashCode includes it.
        /// </summary>
        public override com.daltedor.sharepoint.view.ViewItemType getType()
        {
            return com.daltedor.sharepoint.view.ViewItemType.Document;
        }

        public virtual string getPreviewUrl()
        {
            // Requests a preview URL for the item's own preview type, with NOLOGIN in both
            // remaining parameter slots.
            return this.getPreviewUrl(new string[] { this.getPreviewType(), com.daltedor.sharepoint.view.DocumentItem.NOLOGIN, com.daltedor.sharepoint.view.DocumentItem.NOLOGIN });
        }

        public override global::org.eclipse.swt.graphics.Image getImage(com.daltedor.common.ImgType type)
        {
            // The icon name of the document chooses the file-type image at the requested size
            // type.
            return com.daltedor.common.FabricImages.FabricImageType.Filetype.getImage(this.getDocument().getIcon(), type);
        }

        public virtual string getCreatedBy()
        {
            return this.getDocument().getCreatedBy();
        }

        public virtual com.daltedor.contentlibrary.UserInfo getCreatedByInfo()
        {
            // A null field means no lookup has been started, so a job is queued to fetch it. If
            // the job has not filled the field when this returns, null is returned.
            if (this._createdByInfo == null)
            {
                com.daltedor.common.JUIUtil.execJob(new global::com.daltedor.sharepoint.view.DocumentItem.CreatedByInfoJob(this));
            }
            return this.checkUserInfo(this._createdByInfo);
        }

        public virtual com.daltedor.contentlibrary.UserInfo getCheckedOutUserInfo()
        {
            // The same lazy pattern as getCreatedByInfo, using the document's owner info.
            if (this._checkedOutUserInfo == null)
            {
                com.daltedor.common.JUIUtil.execJob(new global::com.daltedor.sharepoint.view.DocumentItem.CheckedOutUserInfoJob(this));
            }
            return this.checkUserInfo(this._checkedOutUserInfo);
        }

        public override string getCheckedOutUser()
        {
            // The document owner is treated as the checked-out user; isCheckedOut tests this
            // string.
            return this.getDocument().getOwner();
        }

        public virtual com.daltedor.contentlibrary.UserInfo getModifiedByInfo()
        {
            // The same lazy pattern as getCreatedByInfo, using the document's modified-by info.
            if (this._modifiedByInfo == null)
            {
                com.daltedor.common.JUIUtil.execJob(new global::com.daltedor.sharepoint.view.DocumentItem.ModifiedByInfoJob(this));
            }
            return this.checkUserInfo(this._modifiedByInfo);
        }

        public virtual string getModifiedBy()
        {
            return this.getDocument().getModifiedBy();
        }
        
        public virtual string getPreviewUrl(string[] refPreviewParams)
        {
            // The empty string, not null, is the result when previews are unsupported.
            string purl = string.Empty;
            // refPreviewParams must have at least one element; its first element is the preview
            // type.
            if (!global::java.lang.String.instancehelper_equals("previewtype_notsupported", refPreviewParams[0]))
            {
                // For supported types, the site's ResourceProvider builds the URL from this item
                // and the full parameter array.
                purl = global::com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance((com.daltedor.contentlibrary.ContentNode)this.getSite()).getPreviewUrl(this, refPreviewParams);
            }
            return purl;
        }
        
        public override bool canPreview()
        {
            // Document links and items whose preview type is the unsupported marker cannot be
            // previewed, even when the base rules allow it.
            return base.canPreview() && this.isFalse("document.IsDocumentLink") && (object)"previewtype_notsupported" != (object)this.getPreviewType();
        }

        public virtual bool canEditProperties()
        {
            // 1 when the library requires checkout before editing, 0 otherwise.
            int requireCheckout = this.getLibrary().isTrue("library.schema.RequireCheckout") ? 1 : 0;
            // Editing requires that the document is not checked out locally and is not
            // record-locked. It also requires either no checkout in a library that does not
            // require one, or a checkout held by the logged-in user. Example: a library that
            // requires checkout, with the document not checked out, gives false.
            return !this.isCheckedoutToLocal() && !this.isLockedForEditRecord() && (requireCheckout == 0 && !this.isCheckedOut() || this.isCheckedOut() && com.daltedor.sharepoint.sidebar.SiteHelper.isLoggedInUser(this.getCheckedOutUserInfo(), this.getSite()));
        }
        
        public virtual bool canCheckOut(bool allLocations)
        {
            // When allLocations is false, checkout is offered only in libraries that require it;
            // in every case the document must not already be checked out.
            return (allLocations || this.getLibrary().isTrue("library.schema.RequireCheckout")) && this.canCheckInOut() && !this.isCheckedOut();
        }

        public override string getAccessUrl(bool forOpenInBrowser)
        {
            // The document-ID form and browser-specific handling apply only when the URL is meant
            // for opening in a browser.
            return this.getDocument().getAccessUrl(forOpenInBrowser && com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs.isTrue(), forOpenInBrowser);
        }

        public virtual string getUniqueId()
        {
            // Reads the unique id from the content node's string properties; getAltAccessUrl and
            // getOWAUrl use it.
            return this.getContentNode().getString("document.UnqiueId");
        }

        public virtual string getWorkflowsDesc()
        {
            // Only content nodes that implement BasicWorkFlow have workflow data; other nodes give
            // null, and the tooltip then omits the workflow line.
            if (this.getContentNode() is com.daltedor.contentlibrary.BasicWorkFlow)
            {
                return ((com.daltedor.contentlibrary.BasicWorkFlow)this.getContentNode()).getWorkflowsDesc();
            }
            return null;
        }

        public virtual string getWorkFlowFormUrl()
        {
            // The workflow form URL is read only for BasicWorkFlow documents; any other document
            // gives an empty string, not null.
            if (this.getDocument() is com.daltedor.contentlibrary.BasicWorkFlow)
            {
                return ((com.daltedor.contentlibrary.BasicWorkFlow)this.getDocument()).getWorkFlowFormUrl();
            }
            return "";
        }

        public virtual object getModified()
        {
            return this.getDocument().getModified();
        }

        public virtual object getCreated()
        {
            return this.getDocument().getCreated();
        }

        public override string getApproverComments()
        {
            return this.getDocument().getApprovalComments();
        }

        public virtual string getCheckinComment()
        {
            return this.getDocument().getCheckinComment();
        }

        public override string getVersion()
        {
            return this.getDocument().getVersion();
        }

        public override com.daltedor.contentlibrary.RatedSocialData getRatedSocialData()
        {
            return this.getDocument().getRatedSocialData();
        }

        public virtual string getContentTypeName()
        {
            com.daltedor.contentlibrary.metadata.MetadataItem metadata = com.daltedor.sharepoint.view.ViewItem.getMetadata((com.daltedor.sharepoint.view.ViewItem)this);
            // No metadata gives an empty content type name, not null.
            return metadata == null ? "" : metadata.getContentTypeName();
        }
        
        public virtual com.daltedor.contentlibrary.ContentType getContentType()
        {
            com.daltedor.contentlibrary.metadata.MetadataItem metadata = com.daltedor.sharepoint.view.ViewItem.getMetadata((com.daltedor.sharepoint.view.ViewItem)this);
            // No metadata gives null, unlike getContentTypeName.
            return metadata == null ? null : metadata.getContentType();
        }
        
        public override string getTitle()
        {
            return this.getDocument().getTitle();
        }

        public override string getAltAccessUrl()
        {
            string filetype = this.getPreviewType();
            // Word, Excel and PowerPoint preview types use Doc.aspx. Any other non-empty preview
            // type that is not the unsupported marker uses Viewer.aspx, and everything else gives
            // null.
            string userType = global::java.lang.String.instancehelper_equals("previewtype_excel", filetype) || global::java.lang.String.instancehelper_equals("previewtype_word", filetype) || global::java.lang.String.instancehelper_equals("previewtype_ppt", filetype) ? "Doc.aspx" : com.daltedor.common.JTextUtil.notEmpty(filetype) && com.daltedor.common.JTextUtil.notEquals("previewtype_notsupported", filetype) ? "Viewer.aspx" : null;
            if (com.daltedor.common.JTextUtil.notEmpty(userType))
            {
                // Builds the layouts URL from the site URL, the chosen page and the unique id as
                // sourceDoc.
                return com.daltedor.common.JTextUtil.format("{0}/_layouts/15/{1}?sourceDoc={2}", new object[] { this.getSiteUrl(), userType, this.getUniqueId() });
            }
            // null means there is no alternate URL for this preview type.
            return null;
        }

        public static string getSourceDocParam(string docUrl)
        {
            try
            {
                // The constructor throws MalformedURLException for unparsable input, so the catch
                // below logs the unchanged docUrl.
                java.net.URL url = new java.net.URL(docUrl);
                docUrl = url.getPath();
                // Keeps only the path part, URL-encodes it, then double-encodes %2B and %26 in the
                // same way as getOWAUrl.
                return docUrl = global::java.lang.String.instancehelper_replaceAll(global::java.lang.String.instancehelper_replaceAll(global::com.daltedor.common.JFileUtil.encodeUrl(docUrl), "%2B", "%252B"), "%26", "%2526");
            }
            catch (global::java.net.MalformedURLException e)
            {
                com.daltedor.sharepoint.view.DocumentItem.Log.log(global::java.util.logging.Level.SEVERE, new global::java.lang.StringBuilder().append("DocumentPreview - failed to parse url of document to perview docUrl=").append(docUrl).toString(), e);
            }
            // Callers get null when the URL could not be parsed.
            return null;
        }
        
        protected internal override string protectedGetTooltipText(bool refresh)
        {
            com.daltedor.contentlibrary.Document file = (com.daltedor.contentlibrary.Document)(object)this.getContentNode();
            string workflowsDesc = this.getWorkflowsDesc();
            string tooltipText = null;
            // Offline items in libraries without metadata support get a short tooltip with only
            // the modified time and size.
            if (this.isOfflineItem() && global::com.daltedor.sharepoint.view.ViewItem.isFalse((com.daltedor.contentlibrary.ContentNode)this.getLibrary(), "library.SupportsMetadata"))
            {
                tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemOfflineToolTipPattern, new object[] { global::com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getModified()), com.daltedor.common.JTextUtil.formatSize(file.getFileSize()) });
            }
            else
            {
                // A non-empty SharedBy value selects the shared pattern, which shows who shared
                // the document, when, and its size.
                if (com.daltedor.common.JTextUtil.notEmpty(this.getValueForField("SharedBy")))
                {
                    tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemItemTooltipPatternShared, new object[] { this.getValueForField("SharedBy"), this.getValueForField("SharedDate"), com.daltedor.common.JTextUtil.formatSize(file.getFileSize()) });
                }
                else if (this.getMetadata() == null)
                {
                    tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemToolTipPatternSlim, new object[] { file.getCreatedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getModified()), com.daltedor.common.JTextUtil.formatSize(file.getFileSize()) });
                }
                else if (file.getCreated() != null && file.getFileSize() > 0L)
                {
                    tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemToolTipPattern, new object[] { this.getContentTypeName(), file.getCreatedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getCreated()), file.getModifiedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getModified()), com.daltedor.common.JTextUtil.formatSize(file.getFileSize()), !com.daltedor.common.JTextUtil.notEmpty(file.getOwner()) ? "" : com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemCheckOutTo + file.getOwner(), !com.daltedor.common.JTextUtil.notEmpty(workflowsDesc) ? "" : "\n" + workflowsDesc });
                }
                else if (file.getCreated() != null)
                {
                    tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemToolTipPatternCreatedModified, new object[] { this.getContentTypeName(), file.getCreatedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getCreated()), file.getModifiedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getModified()) });
                }
                else
                {
                    tooltipText = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemToolTipPatternSearch, new object[] { this.getContentTypeName(), file.getModifiedBy(), com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(file.getModified()) });
                }
            }
            // An approval line is added only when content approval is on and the document has a
            // status.
            if (this.isContentApprovalEnabled() && file.getApprovalStatus() != null)
            {
                tooltipText = tooltipText + "\n" + com.daltedor.sharepoint.sidebar.SideBarMessages.ApprovalStatusToolTip + this.getApprovalStatusAsString();
            }
            // The name line always comes first, followed by the tooltip body chosen above.
            return com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocumentItemTooltipName, new object[] { this.getName() }) + "\n" + tooltipText;
        }
        
        public override bool supportsOWAPreview()
        {
            return true;
        }

        public override com.daltedor.common.TableTooltip.RunnableWithText getTooltipLink(org.eclipse.swt.widgets.Shell previewParent)
        {
            // The tooltip offers a preview link only when canPreview allows it.
            return this.canPreview() ? new com.daltedor.sharepoint.view.DocumentItem.PreviewTooltipLink(this, previewParent) : null;
        }
        
        public override object[] getComparableValuesForColumn(com.daltedor.sharepoint.view.TableVisibleColumn column)
        {
            // Multi-line filterable columns are split into several filter values; whether the node
            // is a search result affects that test.
            if (column.isMultiLineFilterable(this.getContentNode() is com.daltedor.contentlibrary.search.SearchNode))
            {
                string value = this.getValueForColumn(column);
                if (com.daltedor.common.JTextUtil.notEmpty(value))
                {
                    if (global::java.lang.String.instancehelper_equalsIgnoreCase(column.getName(), "CreatedBy"))
                    {
                        // CreatedBy is split using the configured delimiter for that column.
                        return global::java.lang.String.instancehelper_split(value, com.daltedor.common.JTextUtil.getSplitDelimiter(com.daltedor.configurations.ViewConfiguration.CreatedByColumnValuesDelimiter.getValue()));
                    }
                    // Other filterable columns are split on semicolons or commas by splitAndTrim.
                    return com.daltedor.common.JTextUtil.splitAndTrim(value, "[;,]");
                }
            }
            // Columns that are not filterable, or that have empty values, fall back to the base
            // comparison values.
            return base.getComparableValuesForColumn(column);
        }

        public override global::System.IComparable getComparableValueForColumn(string columnName, string fieldName)
        {
            if (global::java.lang.String.instancehelper_equals("FileSize", columnName))
            {
                // The size is boxed as a Long so it sorts numerically, not as formatted text.
                return global::java.lang.Long.valueOf(this.getSize());
            }
            else if (global::java.lang.String.instancehelper_equals("Type", columnName))
            {
                // The type column sorts by the icon name.
                return this.getDocument().getIcon();
            }
            else if (global::java.lang.String.instancehelper_equals("Modified", columnName))
            {
                // Dates are wrapped in DateTimeComparable so they sort by time rather than by
                // display text.
                return new com.daltedor.sharepoint.view.ViewItem.DateTimeComparable(this.getModified());
            }
            else if (global::java.lang.String.instancehelper_equals("Created", columnName))
            {
                return new com.daltedor.sharepoint.view.ViewItem.DateTimeComparable(this.getCreated());
            }
            return base.getComparableValueForColumn(columnName, fieldName);
        }
        
        protected internal override string getValueForColumn(string columnName)
        {
            // A non-empty base value always wins; the document-specific columns below only fill
            // gaps.
            string value = base.getValueForColumn(columnName);
            // Returning early on a null or empty column name also prevents indexing columnName[0]
            // on an empty string.
            if (com.daltedor.common.JTextUtil.notEmpty(value) || com.daltedor.common.JTextUtil.IsNullOrEmpty(columnName))
            {
                return value;
            }
            // Switching on the first character limits how many names each lookup must compare.
            switch (columnName[0])
            {
                case 'M':
                {
                    if (global::java.lang.String.instancehelper_equals("Modified", columnName))
                    {
                        return com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(this.getModified());
                    }
                    else if (global::java.lang.String.instancehelper_equals("ModifiedBy", columnName))
                    {
                        return this.getModifiedBy();
                    }
                    else if (global::java.lang.String.instancehelper_equals("ModerationComments", columnName))
                    {
                        return this.getApproverComments();
                    }
                    else if (global::java.lang.String.instancehelper_equals("ModerationStatus", columnName))
                    {
                        return this.getApprovalStatusAsString();
                    }
                    // An unmatched M-column falls through to the empty string at the end.
                    break;
                }
                
                case 'C':
                {
                    if (global::java.lang.String.instancehelper_equals("Created", columnName))
                    {
                        return com.daltedor.sharepoint.view.ViewItem.getDateTimePresentation(this.getCreated());
                    }
                    else if (global::java.lang.String.instancehelper_equals("CreatedBy", columnName))
                    {
                        return this.getCreatedBy();
                    }
                    else if (global::java.lang.String.instancehelper_equals("CheckedOutTo", columnName))
                    {
                        return this.getCheckedOutUser();
                    }
                    else if (global::java.lang.String.instancehelper_equals("ContentType", columnName))
                    {
                        return this.getContentTypeName();
                    }
                    else if (global::java.lang.String.instancehelper_equals("CheckInComments", columnName))
                    {
                        // Null becomes empty, carriage returns become line feeds, and each run of
                        // line feeds becomes one space. Example: "a\r\nb" becomes "a\n\nb", then
                        // "a b".
                        return global::java.lang.String.instancehelper_replaceAll(global::java.lang.String.instancehelper_replace(com.daltedor.common.JTextUtil.nullToEmpty(this.getCheckinComment()), '\r', '\n'), "\n+", " ");
                    }
                    // An unmatched C-column falls through to the empty string at the end.
                    break;
                }
                                
                default:
                {
                    if (global::java.lang.String.instancehelper_equals("Version", columnName))
                    {
                        return this.getVersion();
                    }
                    else if (global::java.lang.String.instancehelper_equals("FileSize", columnName))
                    {
                        // Shown formatted by formatSize, while getComparableValueForColumn sorts
                        // on the raw number.
                        return com.daltedor.common.JTextUtil.formatSize(this.getSize());
                    }
                    else if (global::java.lang.String.instancehelper_equals("Type", columnName))
                    {
                        return this.getDocument().getIcon();
                    }
                    break;
                }
                
            }
            // Unknown columns give an empty string, never null.
            return "";
        }
        
        public override object getAdapter(java.lang.Class adapter)
        {
            // The item serves as its own workbench adapter; other adapter types are resolved by
            // the base class.
            if (adapter == global::ikvm.@internal.ClassLiteral<org.eclipse.ui.model.IWorkbenchAdapter>.Value)
            {
                return this;
            }
            return base.getAdapter(adapter);
        }

        protected internal override int protectedHashCode()
        {
            // Hashes the type with the lowercased id and library id, so ids that differ only in
            // case, which equals treats as equal, hash alike. Site URL is not included.
            return com.daltedor.common.JTextUtil.getHashCode(new object[] { this.getType(), com.daltedor.common.JTextUtil.toLower(this.getId()), com.daltedor.common.JTextUtil.toLower(this.getLibraryId()) });
        }

        public static bool itemsAreDocuments(com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            // A null or empty array counts as not all documents.
            if (com.daltedor.common.collections.JColl.isNullOrEmpty((object[])items))
            {
                return false;
            }
            foreach (com.daltedor.sharepoint.view.BaseViewItem item in items)
            {
                if (!(item is com.daltedor.sharepoint.view.DocumentItem))
                {
                    return false;
                }
            }
            // Reached only when every element is a DocumentItem.
            return true;
        }

        public static bool itemsAreDocuments(java.lang.Iterable items)
        {
            if (items == null)
            {
                return false;
            }
            // Set to 1 once any element is seen, so an empty iterable gives false just as an empty
            // array does.
            int found = 0;
            global::java.util.Iterator iterator = items.iterator();
            for (; iterator.hasNext();)
            {
                // Each element is cast to BaseViewItem before the type test.
                com.daltedor.sharepoint.view.BaseViewItem item = (com.daltedor.sharepoint.view.BaseViewItem)iterator.next();
                found = 1;
                if (!(item is com.daltedor.sharepoint.view.DocumentItem))
                {
                    return false;
                }
            }
            return found != 0;
        }
        
        public virtual com.daltedor.sharepoint.view.ViewItem getOwner()
        {
            return this;
        }
        
        public virtual com.daltedor.sharepoint.view.IDownloadableItem getUnderlyingDownloadable(org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            return this.getUnderlyingDocument(monitor);
        }
        
        public virtual bool forceOpenLocally()
        {
            return false;
        }

        /// <summary>
        /// A Java-style enum with three ordered constants, used by getOwnerStatus.
        /// </summary>
        [global::System.Serializable]
        public sealed class OwnerStatus : global::java.lang.Enum
        {
            public static readonly OwnerStatus NotOwned = new OwnerStatus("NotOwned", 0);
            public static readonly OwnerStatus OwnedByAnotherUser = new OwnerStatus("OwnedByAnotherUser", 1);
            public static readonly OwnerStatus OwnedByCurrentUser = new OwnerStatus("OwnedByCurrentUser", 2);
            /// <summary>
            /// Holds the constants in ordinal order, NotOwned at 0, OwnedByAnotherUser at 1 and
            /// OwnedByCurrentUser at 2.
            /// </summary>
            private static readonly OwnerStatus[] allValues = new OwnerStatus[] { NotOwned, OwnedByAnotherUser, OwnedByCurrentUser };

            private OwnerStatus(string name, int ordinal) : base(name, ordinal)
            {
            }

            public static OwnerStatus[] values()
            {
                // Returns a copy, so callers cannot change the shared array.
                return (OwnerStatus[])allValues.Clone();
            }

            public static OwnerStatus valueOf(string name)
            {
                // Looks up a constant by exact name through Enum.valueOf.
                return (OwnerStatus)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<OwnerStatus>.Value, name);
            }
        }
        
        /// <summary>
        /// A queued job that fills the item's checked-out user cache.
        /// </summary>
        internal class CheckedOutUserInfoJob : com.daltedor.common.SecondJob
        {
            internal com.daltedor.sharepoint.view.DocumentItem documentItem;
            
            internal CheckedOutUserInfoJob(com.daltedor.sharepoint.view.DocumentItem documentItem)
            {
                this.documentItem = documentItem;
            }
            
            protected internal override void run()
            {
                // The owner info is stored through assignUserInfo, so a missing owner becomes the
                // sentinel rather than null.
                this.documentItem._checkedOutUserInfo = this.documentItem.assignUserInfo(this.documentItem.getDocument().getOwnerInfo());
            }
        }
        
        /// <summary>
        /// A queued job that fills the item's created-by cache.
        /// </summary>
        internal class CreatedByInfoJob : com.daltedor.common.SecondJob
        {
            internal com.daltedor.sharepoint.view.DocumentItem documentItem;
            
            internal CreatedByInfoJob(com.daltedor.sharepoint.view.DocumentItem documentItem)
            {
                this.documentItem = documentItem;
            }
            
            protected internal override void run()
            {
                // A missing creator is stored as the sentinel, so the lookup is not queued again.
                this.documentItem._createdByInfo = this.documentItem.assignUserInfo(this.documentItem.getDocument().getCreatedByInfo());
            }
        }
        
        /// <summary>
        /// A queued job that fills the item's modified-by cache.
        /// </summary>
        internal class ModifiedByInfoJob : com.daltedor.common.SecondJob
        {
            internal com.daltedor.sharepoint.view.DocumentItem documentItem;
            
            internal ModifiedByInfoJob(com.daltedor.sharepoint.view.DocumentItem documentItem)
            {
                this.documentItem = documentItem;
            }
            
            protected internal override void run()
            {
                // A missing modifier is stored as the sentinel, so the lookup is not queued again.
                this.documentItem._modifiedByInfo = this.documentItem.assignUserInfo(this.documentItem.getDocument().getModifiedByInfo());
            }
        }
        
        /// <summary>
        /// The preview action offered as a link in the table tooltip; getTooltipLink creates it
        /// only for previewable items.
        /// </summary>
        internal class PreviewTooltipLink : global::java.lang.Object, com.daltedor.common.TableTooltip.RunnableWithText
        {
            internal com.daltedor.sharepoint.view.DocumentItem documentItem;
            
            /// <summary>
            /// The shell the tooltip belongs to; it locates the sidebar and supplies the native
            /// parent handle.
            /// </summary>
            private readonly org.eclipse.swt.widgets.Shell previewParent = null;
            
            internal PreviewTooltipLink(com.daltedor.sharepoint.view.DocumentItem documentItem, org.eclipse.swt.widgets.Shell s)
            {
                this.documentItem = documentItem;
                this.previewParent = s;
            }
            
            public virtual string getText()
            {
                // The link text is the ShowPreview message with its mnemonic markers removed.
                return com.daltedor.common.JTextUtil.stripMnemonics(com.daltedor.sharepoint.sidebar.SideBarMessages.ShowPreview);
            }
            
            public virtual void run()
            {
                // Records the preview as a file-open action started from the table tooltip, before
                // the preview opens.
                com.daltedor.sharepoint.sidebar.actions.TrackableAction.register(com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.Preview, com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.Open, com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.File, com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.TableTooltip);
                // Opens the preview in the sidebar that owns the shell, using the item's preview
                // type, with the shell's native handle wrapped as the parent.
                com.daltedor.sharepoint.sidebar.@internal.actions.DocumentPreview.open(com.daltedor.sharepoint.sidebar.SideBarViewPart.getSidebarForShell(this.previewParent), this.documentItem, false, this.documentItem.getPreviewType(), new com.daltedor.common.ExtLONG(((org.eclipse.swt.widgets.Control)this.previewParent).handle));
            }
        }
    }
}
#pragma warning restore 109
