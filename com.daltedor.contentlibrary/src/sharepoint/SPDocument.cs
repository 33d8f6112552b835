/*
 * Represents one SharePoint item as a Document, built either from a row reader plus its metadata
 * table or as an empty item of a given content type. Most values are captured once into read-only
 * fields, and name overrides, new IDs and field values are delegated to a MetadataItemImpl.
 * Check-in, check-out, approval, URL and version calls go through the owning SPLibrary and its
 * connection. Workflow state is decoded from WorkflowStatus choice fields, record restrictions
 * come from a virtual lock flag and hold-status metadata, and version web service replies are
 * parsed into VersionInfo arrays sorted by version number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPDocument : Document
    {
        /// <summary>
        /// Metadata field whose true value marks the document as virtually locked, read by the
        /// document.IsLockedVirtually property.
        /// </summary>
        public const string VirtualRMSFieldName = "_col_IsRecord";
        protected readonly SPLibrary _library;
        private readonly Folder _parent;
        private readonly String _id;
        private readonly String _name;
        private readonly String _title;
        private readonly String _path;
        private readonly String _icon;
        private readonly String _version;
        private readonly String _owner;
        private readonly long _fileSize;
        private readonly DateTime _created;
        private readonly String _createdBy;
        private readonly DateTime _modified;
        private readonly String _modifiedBy;
        private readonly String _checkinComment;
        /// <summary>
        /// Rating captured from the reader and handed on unchanged to the social data wrapper.
        /// </summary>
        private readonly double _rating;
        private readonly bool _isCheckedoutToLocal;
        private readonly String _moderationStatus;
        private readonly String _moderationComments;
        protected readonly MetadataItemImpl _metaImpl;
        /// <summary>
        /// Holds the workflow summary after its first computation, so getWorkflowsDesc builds it
        /// only once per instance.
        /// </summary>
        private String _cachedWorkflowDesc;
        private readonly string _uniqueId;

        /// <summary>Regular constructor, taking content of table rows.</summary>
        public SPDocument(SPLibrary library, SPLazyFolderProvider parentProvider,
            IDocumentReader reader, Hashtable metadata)
        {
            this._library = library;
            this._id = reader.Id.ToString();
            // A null reader name becomes an empty string, so getName never yields null unless the
            // metadata override does.
            this._name = reader.Name != null ? reader.Name : string.Empty;
            this._title = reader.Title;
            this._path = reader.RelativeUrl;
            this._icon = reader.DocIcon;
            this._created = reader.Created;
            this._createdBy = reader.CreatedBy;
            this._modified = reader.Modified;
            this._modifiedBy = reader.ModifiedBy;
            this._version = reader.Version;
            this._checkinComment = reader.CheckinComment;
            this._rating = reader.Rating;
            this._owner = reader.CheckedOutUser;
            this._fileSize = reader.FileSize;
            this._isCheckedoutToLocal = reader.IsCheckedoutToLocal;
            this._moderationStatus = reader.ModerationStatus;
            this._moderationComments = reader.ModerationComments;
            this._uniqueId = reader.UniqueId;
            
            // getOwner reads _owner, so the owner must be assigned before the metadata item is
            // built here.
            this._metaImpl = new MetadataItemImpl(this, this._library, metadata, getOwner(), reader.ContentTypeId, reader.ContentType);
            // The parent is resolved from the relative path, which has to be set first.
            this._parent = parentProvider.getParent(_path);            
        }

        /// <summary>Alternate constructor for empty document.</summary>
        protected SPDocument(SPLibrary library, Folder parent, SPContentType ct)
        {
            _library = library;

            // The new item starts with only its content type name as metadata and its ID set
            // explicitly afterwards; path, title, dates and sizes keep their default values.
            Hashtable htper = new Hashtable(1);
            htper["ContentType"] = ct.getName();
            _metaImpl = new MetadataItemImpl(this, this._library, htper, null, ct.getID(), ct.getName());
            _metaImpl.setValue("ContentTypeId", ct.getID());

            _parent = parent;
            // An empty item has no ID or name yet; getId then returns the metadata's new ID if one
            // has been assigned, otherwise the empty string.
            _name = _id = String.Empty;
            // The icon comes from the library's item icon property, which for a custom list is the
            // ListItemIcon prefix plus the supported template.
            _icon = library.getString("library.sp.ItemIcon");
            // Defaults are applied last, once the metadata item, parent and icon are in place.
            ct.applyDefaultValues(this);
        }

        #region ContentNode impl.

        public virtual string getName()
        {
            // A name override held by the metadata wins over the name read at construction.
            return _metaImpl.getItemNameOverride() ?? _name;
        }
        public virtual string getPath()
        {
            // The metadata may rewrite the stored path; without metadata or with a null path, the
            // stored value is returned as is.
            if (_metaImpl != null && _path != null) return _metaImpl.getItemPath(this._path);
            return _path;
        }

        public virtual string getIcon()
        {
            return _icon;
        }

        #endregion


        #region Document impl.

        public string getId()
        {
            return _metaImpl.getNewItemID() ?? _id;
        }

        public string getVersion()
        {
            return _version;
        }

        public string getOwner()
        {
            // Owner name and owner ID are both split out of the same stored checked-out user
            // value.
            return DocumentListReader.GetSPCombinedValue(_owner);
        }

        public int getOwnerID()
        {
            return DocumentListReader.GetSPCombinedId(_owner);
        }

        public UserInfo getOwnerInfo()
        {
            // User details are resolved through the CheckoutUser field of the library.
            return SPUtils.getUserInfo(_library, "CheckoutUser", _owner);
        }

        public virtual long getFileSize()
        {
            return _fileSize;
        }

        public Object getCreated()
        {
            return _created;
        }

        public virtual string getCreatedBy()
        {
            return DocumentListReader.GetSPCombinedValue(_createdBy);
        }

        public UserInfo getCreatedByInfo()
        {
            return _metaImpl.getCreatedByInfo(_createdBy);
        }

        public Object getModified()
        {
            return _modified;
        }

        public String getModifiedBy()
        {
            return DocumentListReader.GetSPCombinedValue(_modifiedBy);
        }

        public UserInfo getModifiedByInfo()
        {
            return _metaImpl.getModifiedByInfo(_modifiedBy);
        }

        public String getCheckinComment()
        {
            return _checkinComment;
        }

        public bool isCheckedoutToLocal()
        {
            return _isCheckedoutToLocal;
        }

        public void checkInFile(string comment, string checkInType)
        {
            string url = getAccessUrl();
            // Check-in, check-out and undo all address the item by its escaped access URL.
            _library.checkInFile(url, comment, checkInType, true);
        }
        public void checkOutFile(bool toLocal)
        {
            string url = getAccessUrl();
            _library.checkOutFile(url, toLocal);            
        }
        public void undoCheckOut()
        {
            string url = getAccessUrl();
            _library.undoCheckOut(url);
        }

        public void publishToMajor(string comment)
        {
            // Publishing is a check-out followed by a check-in of type "1" with the given comment.
            checkOutFile(false);
            checkInFile(comment, "1");
        }

        public virtual ContentNode getParent()
        {
            return _parent;
        }

        public virtual string getUrl()
        {
            string itemNameOverride = _metaImpl != null ? this._metaImpl.getItemNameOverride() : null;
            // When the name is overridden, the item is fetched again from the library so the URL
            // is built from the server's current path; this costs a round trip and throws
            // ItemNotFound if the refreshed node is not a document.
            Document doc = itemNameOverride != null ? this.getRefreshedDocument() : this;
            return _library.getUrl(doc.getPath());
        }

        public virtual string getUrlEscapedSpecial()
        {
            var result = getUrl();
            // Special characters are escaped only when the URL is non-empty and this node allows
            // special characters in its path.
            if (CultureUtils.NotEmpty(result) && ContentNodePathHelper.allowSpecialCharacters(this))
                result = WebHelpers.escapeSpecialCharacters(result);

            return result;
        }

        public virtual string getTitle()
        {
            return _title;
        }

        public virtual string getAccessUrl()
        {
            // The same allowance for special characters decides how the URL is escaped.
            return SPUtils.EscapeUriString(getUrl(), ContentNodePathHelper.allowSpecialCharacters(this));
        }

        public virtual string getWopiFrameURL(Boolean previewMode)
        {
            string wopiFrameUrl = null;
            // The site is queried only when the QuerySiteForWOPIFrame setting is on; otherwise, or
            // when no JSON comes back, the result is null.
            if (SPSiteConfiguration.QuerySiteForWOPIFrame.isTrue())
            {
                var urlBuilder = LibraryRestExt.getItemEndpoint(this);
                // Preview mode sends 0 as the argument of getWOPIFrameUrl and any other mode sends
                // 1.
                urlBuilder.addPathSegment(
                    string.Format("getWOPIFrameUrl({0})", previewMode ? 0 : 1)
                );

                var json = LibraryRestExt.sendJsonPost(_library, urlBuilder);
                if (json != null)
                {
                    wopiFrameUrl = ExtJson.getString(json, "GetWOPIFrameUrl");
                }
            }
            return wopiFrameUrl;
        }
        private bool isSupportedOfficeDocument()
        {
            // The icon string serves as the file extension when looking up the document type; an
            // unknown type is never opened in the browser.
            var type = DocumentType.fromExtension(_icon);

            if (type == null)
                return false;

            // Word, Excel and PowerPoint files follow the general open-documents setting, while
            // mail follows the separate OpenEmailsMode setting.
            if (  (type.Group == DocumentGroup.Word)
                    || (type.Group == DocumentGroup.Excel)
                    || (type.Group == DocumentGroup.PowerPoint))
                return com.daltedor.configurations.OpenDocumentsMode.FromSettings() ==
                       OpenDocumentsMode.Browser;

            if (type.Group == DocumentGroup.Mail)
                return
                    OpenDocumentsMode.FromSettings(SidebarConfiguration.OpenEmailsMode) ==
                    OpenDocumentsMode.Browser;

            return false;
        }

        public virtual string getAccessUrl(bool useDocumentId, bool forLink)
        {
            var result = string.Empty;
            // The document ID URL is tried first; if it is empty, the regular access URL is used
            // instead.
            if (useDocumentId)
                result = SPUtils.EscapeUriString(SPUtils.getDocumentIdURL(this));

            if (string.IsNullOrEmpty(result))
                result = getAccessUrl();

            if (forLink)
            {
                if (CultureUtils.NotEmpty(result))
                {
                    // Links to Office documents opened in the browser get web=1 added to their
                    // query, keeping any existing parameters; for example a link to Plan.docx ends
                    // with ?web=1.
                    if (isSupportedOfficeDocument())
                    {
                        var builder = new UriBuilder(result);
                        var ndvCollection = HttpUtility.ParseQueryString(builder.Query);
                        ndvCollection["web"] = "1";
                        builder.Query = ndvCollection.ToString();
                        result = builder.ToString();
                    }
                }
            }

            return result;
        }

        public MetadataItem getMetadata()
        {
            return _metaImpl;
        }

        public bool allowsCheckIn()
        {
            return true;
        }

        public ContentSite getSite()
        {
            return _library.getSite();
        }

        public ContentLibrary getLibrary()
        {
            return this._library;
        }

        public virtual Document getRefreshedDocument()
        {
            ContentNode node = _library.getRefreshedContentNode(this);
            // Anything other than a document, such as a folder at the same place, is reported as
            // ItemNotFound.
            if (!(node is Document)) throw ContentLibraryError.ItemNotFound.create();
            return (node as Document);
        }

        /// <summary>Supported properties :
        /// document.IsLockedVirtually (string)</summary>
        public virtual string getString(string propName)
        {
            switch (propName)
            {
                // These five flags are "True" exactly when the owning library is a custom list.
                case "document.NoCheckInOut":
                case "document.NoPublish":
                case "document.NoEdit":
                case "node.NoVersionHistory":
                case "document.NoFileUpdate":
                    return (this._library is CustomList).ToString();
                case "node.NoDelete":
                    // Deletion is blocked for any record restriction, including a virtual lock.
                    return (this.getRecordDeclerationSettings() != RecordDeclerationSettings.None).ToString();
                case "document.SupportsCheckInComments":
                    return bool.TrueString;
                case "document.PreviousRenamedExtension":
                    return _metaImpl.PreviousExtension;
                case "document.IsLockedVirtually":
                    // The virtual lock counts only while the DisableVirtualRMSSupport setting is
                    // false and the metadata field holds a true value.
                    return (SPSiteConfiguration.DisableVirtualRMSSupport.isFalse() &&
                            com.daltedor.utils.Utils.IsTrue(_metaImpl.getStringValue(VirtualRMSFieldName))).ToString();
                case "document.UnqiueId":
                    return _uniqueId;
                case "document.OpenDocumentUrl":
                    // A URL is returned only when ForceOpenDocumentUrl is true; otherwise the case
                    // breaks out and the method returns null, as it does for every unknown
                    // property.
                    if (isTrue("document.ForceOpenDocumentUrl"))
                        return "{0}/_layouts/Viewer.aspx?SourceDoc={1}".format(getSite().getUrl(), _uniqueId);
                    break;
                case "document.ForceOpenDocumentUrl":
                    // Items whose icon is loop or fluid are forced to open through the viewer
                    // page.
                    return (getIcon() == "loop" || getIcon() == "fluid").ToString();
                case "document.OpenDocumentInBrowserUrl":
                    return getOpenInBrowserUrl();
            }
            return null;
        }

        public bool isTrue(string propertyName)
        {
            // getString is virtual, so subclass answers, such as those of document links, apply
            // here too.
            return SPUtils.IsTrue(getString(propertyName));
        }


        public virtual void accept(ContentNodeVisitor visitor)
        {
            visitor.visitDocument(this);
        }
        #endregion

        #region BasicWorkFlow impl
        public ApprovalStatus getApprovalStatus()
        {
            return SPUtils.getApprovalStatus(_moderationStatus);
        }
        public string getApprovalComments()
        {
            return _moderationComments ?? "";
        }
        public bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            // The item is checked out and back in with its existing comment and check-in type "1"
            // before the approval status is set.
            var checkInComment = getCheckinComment();
            checkOutFile(false);
            checkInFile(checkInComment, "1");
            return _library.approveReject(this, approveStatus, comment);
        }
        public bool isCompletedOK(string workFlowFieldDisplayName)
        {
            bool exists = false;
            // The exists flag is ignored here; a missing field yields NotRunning, which matches
            // neither Completed nor InProgress.
            var state = getWorkflowState(workFlowFieldDisplayName, out exists);
            return state == SPWorkFlowStates.Completed;
        }
        public bool isInProgress(string workFlowFieldDisplayName)
        {
            bool exists = false;
            var state = getWorkflowState(workFlowFieldDisplayName, out exists);
            return state == SPWorkFlowStates.InProgress;
        }
        public string getStateName(string workFlowFieldDisplayName)
        {
            bool exists = false;
            string name;
            getWorkflowStateId(workFlowFieldDisplayName, out exists, out name);
            return name;
        }
        public bool exists(string workFlowFieldDisplayName)
        {
            bool exists = false;
            getWorkflowState(workFlowFieldDisplayName, out exists);
            return exists;
        }

        public string getWorkflowsDesc()
        {
            if (_cachedWorkflowDesc == null)
            {
                StringBuilder workflowBuff = new StringBuilder(30);

                MetadataItem metaItem = getMetadata();
                Field[] fields = metaItem.getFields();
                if (fields != null)
                {
                    foreach (var field in fields)
                    {
                        // Each WorkflowStatus field with a non-empty value adds a line "display
                        // name: choice", where the stored value is an index into the field's
                        // choices; for example "Approval" with value "2" and choices [Start, Run,
                        // Done] adds "Approval: Done".
                        if (field.getDefinition().getFieldType() == FieldTypeEnum.WorkflowStatus)
                        {
                            var choiceVal = (ChoiceValue)field.getValue();
                            string[] val = (string[])(choiceVal.getValue());
                            if (val != null && val.Length > 0 && CultureUtils.NotEmpty(val[0]))
                            {
                                ChoiceFieldDefinition choiceDef = (ChoiceFieldDefinition)field.getDefinition();
                                string[] choiceVals = (string[])choiceDef.getChoices(true);
                                int ndx = CultureUtils.InvParseInt(val[0]);
                                // Indexes outside the choice list, and fields the property filter
                                // does not accept, are left out.
                                if (ndx >= 0 && ndx < choiceVals.Length && ContentSiteConnection.getPropertyFilter().isFiltered(field))
                                    workflowBuff.Append(field.getDefinition().getDisplayName() + ": " + choiceVals[ndx] + "\n");
                            }
                        }
                    }
                }
                // Only the trailing newline of the last line is removed; with no lines the result
                // is an empty string, which is cached too.
                if (workflowBuff.Length > 0)
                    workflowBuff.Remove(workflowBuff.Length - 1, 1);

                _cachedWorkflowDesc = workflowBuff.ToString();
            }

            return _cachedWorkflowDesc;
        }
        internal int getWorkflowStateId(string workFlowFieldDisplayName, out bool bExists, out string stateName)
        {
            bExists = false;
            int iWorkflowStateKey = -1;
            stateName = String.Empty;
            MetadataItem metaItem = this.getMetadata();
            // Only the first field whose display name matches is examined; the loop stops there
            // whether or not it holds a value.
            foreach (Field field in metaItem.getFields())
            {
                if (field.getDefinition().getDisplayName() == workFlowFieldDisplayName)
                {
                    // A field matching the display name but of another type is treated as a caller
                    // error and throws.
                    if (field.getDefinition().getFieldType() != FieldTypeEnum.WorkflowStatus)
                        throw new Exception("Workflow State should be a WorkflowStatus type !!");

                    string[] sState = (string[])((SPChoiceValue)field.getValue()).getValue();
                    // A state counts only when the choice value holds exactly one non-empty entry;
                    // otherwise the result stays -1 with bExists false.
                    if (sState != null && sState.Length == 1)
                    {
                        string sStateKey = sState[0];
                        if (CultureUtils.NotEmpty(sStateKey))
                        {
                            bExists = true;
                            iWorkflowStateKey = CultureUtils.InvParseInt(sStateKey);

                            string[] allChoicesForField =
                                (string[])((ChoiceFieldDefinition)field.getDefinition()).getChoices(true);
                            // A parsed key outside the choices still sets bExists and is returned,
                            // but stateName stays empty; for example "5" with four choices returns
                            // 5 and an empty name.
                            if (iWorkflowStateKey >= 0 && iWorkflowStateKey < allChoicesForField.Length)
                            {
                                stateName = allChoicesForField[iWorkflowStateKey];
                            }
                        }
                    }

                    break;
                }
            }
            return iWorkflowStateKey;
        }
        internal SPWorkFlowStates getWorkflowState(string workFlowFieldDisplayName, out bool bExists)
        {
            bExists = false;
            string dummy;
            int iWorkflowStateKey = getWorkflowStateId(workFlowFieldDisplayName, out bExists, out dummy);
            SPWorkFlowStates retStatus = SPWorkFlowStates.NotRunning;
            // The numeric key is cast straight to the enum only when a state exists; a missing or
            // empty field gives NotRunning.
            if (bExists)
                retStatus = (SPWorkFlowStates)iWorkflowStateKey;

            return retStatus;
        }
        public string getWorkFlowFormUrl()
        {
            // The form URL joins the site URL, the configured form page and the item and library
            // IDs as query parameters.
            string workflowFormUrl = getSite().getUrl() + Properties.Settings.Default.DocumentWorkFlowForm + "?ID=" + getId() + "&List=" + this._library.getId();
            return workflowFormUrl;
        }
        public string getOpenInBrowserUrl()
        {
            // Items are opened in the browser through the library's Forms/DispForm.aspx page with
            // the item ID.
            string openInBrowserUrl = this._library.getUrl() + "/Forms/DispForm.aspx?ID=" + this.getId();
            return openInBrowserUrl;
        }
        public string getContentApprovalSettingsUrl()
        {
            return this._library.getContentApprovalSettingsUrl();
        }
        public string getContentApprovalStatusPageUrl()
        {
            string contentApprovalStatusPageUrl = getSite().getUrl() + Properties.Settings.Default.DocContentApprovalPage + "?List=" + this._library.getId() + "&ID=" + getId();
            return contentApprovalStatusPageUrl;
        }
        #endregion
        public RecordDeclerationSettings getRecordDeclerationSettings()
        {
            return getRecordDeclerationSettings(this);
        }
        public static RecordDeclerationSettings getRecordDeclerationSettings(Document that)
        {
            // A virtual lock blocks both edit and delete before any record metadata is looked at.
            if (that.isTrue("document.IsLockedVirtually")) return RecordDeclerationSettings.BlockEditAndDelete;

            // The metadata must be a VFMetadataItem; any other type makes this cast throw.
            VFMetadataItem metaItem = (VFMetadataItem)that.getMetadata();
            if (!isRecord(metaItem)) return RecordDeclerationSettings.None;
            string rest = metaItem.getStringValue("ecm_RecordRestrictions") ?? "";
            // Restrictions are matched as case-insensitive substrings: "BlockDelete, BlockEdit"
            // gives BlockEditAndDelete, "BlockDelete" gives BlockDelete, and "BlockEdit" alone
            // gives None.
            bool blockDelete = CultureUtils.ContainsIgnoreCase(rest, "blockdelete");
            bool blockEdit = CultureUtils.ContainsIgnoreCase(rest, "blockedit");

            if (blockDelete && blockEdit) return RecordDeclerationSettings.BlockEditAndDelete;
            if (blockDelete) return RecordDeclerationSettings.BlockDelete;

            return RecordDeclerationSettings.None;
        }
        private static bool isRecord(VFMetadataItem that)
        {
            Object objIsRecord = that.getValue("_vti_ItemHoldRecordStatus");
            // The hold status may arrive as an Int32 or as text; any non-zero number marks a
            // record, and null or unparsable text does not.
            if (objIsRecord is Int32) return (int)objIsRecord != 0;
            int intIsRecord = 0;
            return objIsRecord != null &&
                   CultureUtils.InvTryParse(objIsRecord.ToString(), out intIsRecord) &&
                   intIsRecord != 0;
        }

        public RatedSocialData getRatedSocialData()
        {
            ContentType ct = this._metaImpl.getContentType();
            // Social data exists only when the item's content type defines an AverageRating field;
            // otherwise null is returned.
            if (ct == null || ct.getFieldDefinition("AverageRating") == null)
                return null;
            var socialData = _library.getConnection(true).SocialData;
            return new RatedSocialDataItem(socialData, getAccessUrl(), _rating);
        }

        #region public methods
        static String escChars = "#&%";
        /// <summary>
        /// The whole string is escaped only when it holds #, &amp; or %; for example
        /// "docs/a#b.docx" becomes "docs%2Fa%23b.docx", while paths without these characters pass
        /// unchanged.
        /// </summary>
        private String escapeIfNeeded(String str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                bool hasEscChars = false;
                foreach (char ch in escChars.ToCharArray())
                {
                    if (str.IndexOf(ch) != -1)
                    {
                        hasEscChars = true;
                        break;
                    }
                }
                if (hasEscChars) str = Uri.EscapeDataString(str);
            }
            return str;
        }
        public VersionInfo[] getVersions()
        {
            XmlNode xmlNode;

            try
            {
                var docPath = escapeIfNeeded(getPath());
                // Web service failures are rethrown as content library exceptions, and the reply
                // is parsed by Populate.
                xmlNode = _library.getConnection(true).Versions.GetVersions(docPath);
            }
            catch (SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
            return Populate(xmlNode);
        }

        public void restoreVersion(string version)
        {
            try
            {
                var docPath = escapeIfNeeded(getPath());
                _library.getConnection(true).Versions.RestoreVersion(docPath, version);
            }
            catch (SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
        }

        /// <summary>
        /// Deletes the specified version.
        /// </summary>
        /// <param name="version">The version to delete.</param>
        public VersionInfo[] deleteVersion(string version, bool deleteAllEarlierVersions)
        {
            XmlNode xmlNode;

            try
            {
                var docPath = escapeIfNeeded(getPath());
                // Only the given version is passed to the service, and its reply is parsed the
                // same way as for getVersions.
                xmlNode = _library.getConnection(true).Versions.DeleteVersion(docPath, version);
            }
            catch (SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
            return Populate(xmlNode);
        }

        #endregion

        #region private methods
        private VersionInfo[] Populate(XmlNode xmlNode)
        {
            var namespaceManager = new XmlNamespaceManager(xmlNode.OwnerDocument.NameTable);
            // The reply's own namespace is bound to a prefix because XPath cannot match elements
            // in a default namespace without one.
            namespaceManager.AddNamespace("dummy", xmlNode.NamespaceURI);
            XmlNodeList resultsChildNodes = xmlNode.SelectNodes("dummy:result", namespaceManager);

            var verArr = new VersionInfo[resultsChildNodes.Count];
            // User infos are resolved in one batch and line up with the result nodes by index.
            var userInfos = this.resolveCreatedBy(resultsChildNodes);
            for (int j = 0; j < verArr.Length; j++)
            {
                XmlNode node = resultsChildNodes[j];
                // get major version:
                string version = node.Attributes["version"].Value;
                bool isMajor = false;
                // A leading '@' is removed from the version string and sets the flag passed as
                // isMajor.
                if (version[0] == '@')
                {
                    version = version.Substring(1);
                    isMajor = true;
                }
                string accessUrl = SPUtils.EscapeUriString(node.Attributes["url"].Value, ContentNodePathHelper.allowSpecialCharacters(this));
                string created = node.Attributes["created"].Value;
                var createdRaw = node.Attributes["createdRaw"];
                DateTime createdTime;
                // When createdRaw is present and parses, the creation text is replaced by that
                // time in local short "g" format; otherwise the created attribute is kept.
                if (createdRaw != null && CultureUtils.InvTryParse(createdRaw.Value, out createdTime))
                    created = createdTime.ToLocalTime().ToString("g");

                // The version, url, created, size and comments attributes are read without null
                // checks, so a result node lacking one of them throws.
                long size = CultureUtils.InvParseLong(node.Attributes["size"].Value);
                string comments = node.Attributes["comments"].Value;
                var userInfo = userInfos[j];
                // Without resolved user info, the raw createdBy attribute is stored instead.
                if (userInfo != null)
                    verArr[j] = new VersionInfo(version, accessUrl, created, userInfo, size, comments, isMajor);
                else
                    verArr[j] = new VersionInfo(version, accessUrl, created, resultsChildNodes[j].Attributes["createdBy"].Value, size, comments, isMajor);
            }
            // The versions are ordered by ascending version number, whatever order the service
            // returned.
            Array.Sort(verArr, new VersionComparer());
            return verArr;
        }

        private UserInfo[] resolveCreatedBy(XmlNodeList nodeList)
        {
            FieldDefinition authorDef = this._library.getFieldDefinition("Author");
            // The Author field definition must be a person-or-group field; its list is where the
            // user IDs are looked up.
            string source = ((SPFieldPersonOrGroup)authorDef).getList();
            string[] userIds = new string[nodeList.Count];
            for (int i = 0; i < nodeList.Count; i++)
                userIds[i] = nodeList[i].Attributes["createdBy"].Value;
            // All IDs are resolved in one call before each one is read back from the cache, so the
            // cache lookups below depend on this step.
            SPUtils.resolveUserInfos(this.getSite(), source, userIds);
            return Coll.ConvertAll<string, UserInfo>(userIds,
                c => SPUserInfo.create(this.getSite(), SPCache.GetUserInfo(this.getSite(), c)));
        }
        private class VersionComparer : IComparer<VersionInfo>
        {
            public int Compare(VersionInfo left, VersionInfo right)
            {
                if (left.getMajorVersion() == right.getMajorVersion())
                    return left.getMinorVersion() - right.getMinorVersion();
                return left.getMajorVersion() - right.getMajorVersion();
            }
        }
        #endregion

        public override string ToString()
        {
            // The name is used when present, otherwise the URL.
            return getName() ?? getUrl();
        }
    }
}
