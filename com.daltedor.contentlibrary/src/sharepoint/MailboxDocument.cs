/*
 * Presents an Exchange mail item, identified by its EWS id, as a document in a SharePoint library
 * so library, metadata and visitor code can handle it. Metadata lives in a DescriptiveLabel built
 * in the constructor from the content type and the item's name, and title, created, modified,
 * author and editor are all read from it. Identity, path, URL, version, check-in and approval
 * members return empty, null or fixed values. Only replaceAttachmentsWithLinks reaches Exchange:
 * it updates properties on the mail item by its EWS id and then deletes attachments, and
 * getAttachmentLinks returns the links this instance recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.sharepoint.services.EWS;
using EWSID = com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.settings;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.obvaro.data;

namespace com.daltedor.contentlibrary.sharepoint
{
	/// <summary>
	/// A mail item living in Exchange and presented as a document; most SharePoint document
	/// operations are no-ops or return empty values.
	/// </summary>
	internal class MailboxDocument : com.daltedor.social.MailDocument, Document
	{
		//mail
		private readonly SPLibrary _library;
		private readonly DescriptiveLabel _metaImpl;
		private readonly Folder _parent;
		/// <summary>
		/// Key for every Exchange call made by this document and for its metadata label.
		/// </summary>
		private readonly EWSID _ewsId;
		private readonly String _name;
		/// <summary>
		/// Filled only by replaceAttachmentsWithLinks, so a new instance for the same mail starts
		/// with no links.
		/// </summary>
		private List<AttachmentLink> _replacedAttachments = new List<AttachmentLink>();

		public MailboxDocument(Folder parent, String name, EWSID ewsId, SPContentType ct)
		{
			_parent = parent;
			// The parent's library must be an SPLibrary; any other library makes this cast throw
			// InvalidCastException.
			_library = (SPLibrary)parent.getLibrary();
			_name = name;
			_ewsId = ewsId;
			// The LinkFilename and FileLeafRef properties both carry the name, so name-based
			// metadata lookups resolve.
			Hashtable mailInfo = new Hashtable(1);
			mailInfo["ContentType"] = ct.getName();
			mailInfo["ContentTypeId"] = ct.getID();
			mailInfo["LinkFilename"] = mailInfo["FileLeafRef"] = name;
			_metaImpl = new DescriptiveLabel(_ewsId, this, _library, mailInfo, null, ct.getID(), ct.getName(), true);
			// Content type defaults are applied only after _metaImpl is set, since applying them
			// writes through this document's metadata.
			ct.applyDefaultValues(this);
		}

		public String getString(String propertyName)
		{
			switch (propertyName)
			{
				case "document.IsMailBoxItem": return bool.TrueString;
			}
			// Every property name other than document.IsMailBoxItem yields null.
			return null;
		}

		public bool isTrue(string propertyName)
		{
			return SPUtils.IsTrue(getString(propertyName));
		}

		public String getName()
		{
			return _name;
		}

		public String getPath()
		{
			return String.Empty;
		}

		public String getId()
		{
			return String.Empty;
		}

		public String getUrl()
		{
			return String.Empty;
		}

		public String getAccessUrl()
		{
			return String.Empty;
		}
		/// <summary>
		/// Returns the label built in the constructor, so metadata edits go to that same object and
		/// are what the getters below read.
		/// </summary>
		public com.daltedor.contentlibrary.metadata.MetadataItem getMetadata()
		{
			return _metaImpl;
		}

		public ContentNode getParent()
		{
			return _parent;
		}

		public ContentLibrary getLibrary()
		{
			return _library;
		}

		public ContentSite getSite()
		{
			return _library.getSite();
		}

		public virtual void accept(ContentNodeVisitor visitor)
		{
			visitor.visitMailboxDocument(this);
		}

		public String getTitle()
		{
			return _metaImpl.getStringValue("Title");
		}

		public String getVersion()
		{
			return String.Empty;
		}

		public String getIcon()
		{
			return "msg";
		}
		public long getFileSize()
		{
			return 0;
		}
		public String getOwner()
		{
			return String.Empty;
		}

		public UserInfo getOwnerInfo()
		{
			return null;
		}
		public Object getCreated()
		{
			return _metaImpl.getValue("Created");
		}
		public String getCreatedBy()
		{
			UserInfo createdByInfo = getCreatedByInfo();
			// Falls back to an empty string when the label holds no Author value.
			return createdByInfo != null ? createdByInfo.getDisplayName() : String.Empty;
		}
		public UserInfo getCreatedByInfo()
		{
			// The Author value must be a UserInfo or null; any other type makes the cast throw.
			return (UserInfo)_metaImpl.getValue("Author");
		}
		public Object getModified()
		{
			return _metaImpl.getValue("Modified");
		}

		public String getModifiedBy()
		{
			UserInfo modifiedByInfo = getModifiedByInfo();
			return modifiedByInfo != null ? modifiedByInfo.getDisplayName() : String.Empty;
		}
		public UserInfo getModifiedByInfo()
		{
			return (UserInfo)_metaImpl.getValue("Editor");
		}
		public bool allowsCheckIn()
		{
			return false;
		}
		public String getCheckinComment()
		{
			return String.Empty;
		}
		public bool isCheckedoutToLocal()
		{
			return false;
		}
		public void checkInFile(String comment, String checkInType)
		{
		}
		public void checkOutFile(bool toLocal)
		{
		}
		public void undoCheckOut()
		{
		}
		public void publishToMajor(String comment)
		{
		}
		public String getAccessUrl(bool useDocumentId, bool forLink)
		{
			return String.Empty;
		}
		public String getApprovalComments()
		{
			return String.Empty;
		}
		public ApprovalStatus getApprovalStatus()
		{
			return null;
		}
		public bool approveReject(ApprovalStatus approveStatus, String comment)
		{
			return true;
		}
		public String getWopiFrameURL(bool previewMode)
		{
			return null;
		}
		//versions
		public VersionInfo[] getVersions()
		{
			return new VersionInfo[0];
		}
		public void restoreVersion(String version)
		{
		}
		public VersionInfo[] deleteVersion(String version, bool deleteAllEarlierVersions)
		{
			return new VersionInfo[0];
		}

		public Document getRefreshedDocument()
		{
			// Returns this same instance; nothing is re-read from Exchange.
			return this;
		}

		public RecordDeclerationSettings getRecordDeclerationSettings()
		{
			return null;
		}

		public RatedSocialData getRatedSocialData()
		{
			return null;
		}

		public EWSID getEWSId()
		{
			return _ewsId;
		}

		/// <summary>
		/// The body and the link list are written before the attachments are deleted, so a failed
		/// update leaves the attachments in place.
		/// </summary>
		public void replaceAttachmentsWithLinks(AttachmentLink[] links, String newBody, bool isHtml)
		{
			// Links accumulate over repeated calls and are held only in memory.
			_replacedAttachments.AddRange(links);
			List<MailProperty> updatedProps = new List<MailProperty>();
			// Maps the flag to the EWS body type, e.g. isHtml true gives "HTML"; the attribute is
			// used only when a body is added.
			MailProperty.Attribute attribute = new MailProperty.Attribute() { Name = "BodyType", Value = isHtml ? "HTML" : "Text" };
			// An empty body leaves the existing mail body unchanged; only the link property is
			// updated.
			if (CultureUtils.NotEmpty(newBody))
				updatedProps.Add(new MailProperty() { Name = "Body", Attributes = new MailProperty.Attribute[] { attribute }, Value = newBody, Type = "String" });
			// The stored property holds only the links passed to this call, serialized as JSON,
			// not the accumulated in-memory list.
			updatedProps.Add(EWSProperties.CreateProperty(EWSProperties.AttachmentLinks, ExtJson.toJsonString(MailExtentions.toSimpleJson(links))));
			// One update carries both the body and the link property.
			ExchangeWebServices.updateProperties(_ewsId, updatedProps.ToArray());

			// Attachments are matched by their original file names.
			ExchangeWebServices.deleteAttachments(_ewsId, Coll.ConvertAll(links, (l) => l.OrigName));
		}

		public AttachmentLink[] getAttachmentLinks()
		{
			// ToArray returns a new array, so callers cannot change the recorded list.
			return _replacedAttachments.ToArray();
		}
	}
}
