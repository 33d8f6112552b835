/*
 * Presents one file on disk as a library document, built by FsFolder when it lists or looks up
 * files. Metadata passed to setMetadata can supply the file size; otherwise the size is read from
 * disk on first request and cached in _fileSize. Server-side features such as check-in,
 * publishing, approval and versions return empty results. getString reports these features as
 * unavailable through property flags before falling back to the base class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Channels;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.fileSystem
{
	public class FsDocument : FsPathNode, Document
	{
		/// <summary>
		/// -1 means the size is not yet known; getFileSize then reads the length from disk and
		/// stores it here.
		/// </summary>
		private long _fileSize = -1;

		public FsDocument(string path, Folder parent, FsLibrary library)
		:base(path, parent, library)
		{
		}

		public override void setMetadata(Dictionary<string, object> fieldValues, bool useDBOnly)
		{
			base.setMetadata(fieldValues, useDBOnly);

			// With database-only metadata the size comes from the FileSizeDisplay field, and a
			// missing value is read as "0". Otherwise the cache is reset to -1 so the next
			// getFileSize reads the file on disk.
			if (useDBOnly) {
				CultureUtils.InvTryParse(this.getStringValue("FileSizeDisplay") ?? "0", out _fileSize);
			} else {
				_fileSize = -1;
			}
		}

		public String getVersion()
		{
			return getStringValue("_UIVersionString");
		}

		public string getIcon()
		{
			string ext = Utils.GetExtension(_path.PathWithoutSchema);
			// Drops the first character of the extension and lowercases the rest, so a name ending
			// ".PDF" gives "pdf"; a name without an extension gives an empty string.
			return ext.NotEmpty() ? ext.Substring(1).ToLowerInvariant():string.Empty;
		}

		public long getFileSize()
		{
			// Reads the file length only while the cache holds -1 and then keeps it, so later
			// calls return the cached size even if the file changes on disk.
			return _fileSize==-1? _fileSize= new FileInfo(_path.PathWithoutSchema).Length:_fileSize;
		}

		public String getOwner()
		{
			return this.getPersonFValue("CheckoutUser");
		}

		public UserInfo getOwnerInfo()
		{
			return null;
		}

		public bool allowsCheckIn()
		{
			return false;
		}

		public String getCheckinComment()
		{
			LookupValue checkinValue = this.getFieldValue<LookupValue>("_CheckinComment");

			// Returns the first entry of the lookup value, or null when the field is absent or has
			// no value.
			return (checkinValue != null && checkinValue.hasValue()) ? (string)checkinValue.getValue()[0] : null;
		}

		/**
		 * needed only for Version Server
		 */
		public bool isCheckedoutToLocal()
		{
			return false;
		}

		public Document getRefreshedDocument()
		{
			// Asks the parent folder to look the file up again by name instead of returning this
			// instance.
			return _parent.getDocument(this.getName());
		}

		public String getAccessUrl(Boolean useDocumentId, Boolean forLink)
		{
			// Both flags are ignored; a disk file has a single access URL.
			return getAccessUrl();
		}

		public RecordDeclerationSettings getRecordDeclerationSettings()
		{
			// Without metadata there are no record settings to read, so None is returned.
			return this.getMetadata() != null ? SPDocument.getRecordDeclerationSettings(this) : RecordDeclerationSettings.None;
		}

		public override void accept(ContentNodeVisitor visitor) {
			visitor.visitDocument(this);
		}

		// A file on disk has no check-in, publishing, approval, versions or web viewer; the
		// document.NoCheckInOut, document.NoPublish and node.NoVersionHistory flags say so.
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

		public bool approveReject(ApprovalStatus approveStatus, String comment)
		{
			return false;
		}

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

		public String getWopiFrameURL(bool previewMode)
		{
			return null;
		}

		public override string getString(string propName)
		{
			switch (propName)
			{
				case "document.IsLockedVirtually":
					// True only when virtual rights-management support is not disabled and the
					// item is marked as a record; bool.ToString yields "True" or "False".
					return (SPSiteConfiguration.DisableVirtualRMSSupport.isFalse() && Utils.IsTrue(getStringValue("_col_IsRecord"))).ToString();
				case "document.NoCheckInOut":
				case "document.NoPublish":
				case "node.NoVersionHistory":
					return true.ToString();
				case "node.NoDelete":
					// A document whose record declaration settings are anything other than None is
					// reported as not deletable.
					return (!(this.getRecordDeclerationSettings() == RecordDeclerationSettings.None)).ToString();
				case "document.OpenDocumentUrl":
					// Returns null directly, without consulting the base class.
					return null;
			}

			return base.getString(propName);
		} 
	}
}
