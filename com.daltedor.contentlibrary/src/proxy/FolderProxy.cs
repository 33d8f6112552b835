/*
 * Forwards Folder operations to the folder held by the base proxy, so a proxy can be passed
 * wherever a Folder is expected. Every member but accept reads RealFolder, which casts RealNode to
 * Folder, and calls the same member with the same arguments. When there is no real node, reference
 * results come back null and approveReject returns false. accept does not delegate; it reports the
 * proxy itself to the visitor, and subclasses override it to report their own type.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.proxy
{
	public class FolderProxy : ContentNodeProxy, Folder
	{
		/// <summary>
		/// Casting a null RealNode gives null, which is what the null checks in each member test; a
		/// non-null RealNode that is not a Folder makes the cast throw InvalidCastException.
		/// </summary>
		protected Folder RealFolder
		{
			get { return (Folder)RealNode; }
		}

		public FolderProxy(Folder folder)
			: base(folder)
		{
		}

		public virtual String getTitle()
		{
			return RealFolder != null ? RealFolder.getTitle() : null;
		}

		/// <summary>
		/// Not virtual, unlike most members here, so a derived proxy cannot override it.
		/// </summary>
		public String getModifiedBy()
		{
			return RealFolder != null ? RealFolder.getModifiedBy() : null;
		}

		public virtual UserInfo getCreatedByInfo()
		{
			return RealFolder != null ? RealFolder.getCreatedByInfo() : null;
		}

		public virtual UserInfo getModifiedByInfo()
		{
			return RealFolder != null ? RealFolder.getModifiedByInfo() : null;
		}

		public virtual Document getDocument(String fileName)
		{
			return RealFolder != null ? RealFolder.getDocument(fileName) : null;
		}

		public virtual Folder getSubFolder(String folderPath)
		{
			return RealFolder != null ? RealFolder.getSubFolder(folderPath) : null;
		}

		public virtual ContentNode getContentNode(String nodePath)
		{
			return RealFolder != null ? RealFolder.getContentNode(nodePath) : null;
		}

		public virtual ContentNode[] getContentNodes(String nodePath, bool checkUploadConflicts)
		{
			return RealFolder != null ? RealFolder.getContentNodes(nodePath, checkUploadConflicts) : null;
		}

		public virtual Folder getRefreshedFolder()
		{
			return RealFolder != null ? RealFolder.getRefreshedFolder() : null;
		}

		public ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
		{
			return RealFolder != null ? RealFolder.getAllowedContentTypes(monitor) : null;
		}

		public virtual Folder createFolder(String folderName, ContentType contentType, IPropertiesBase createOptions)
		{
			return RealFolder != null ? RealFolder.createFolder(folderName, contentType, createOptions) : null;
		}

		public virtual Document createDocumentLink(String docLinkName, String linkDescription, String linkUrl, String parentPath, ContentType contentType)
		{
			return RealFolder != null ? RealFolder.createDocumentLink(docLinkName, linkDescription, linkUrl, parentPath, contentType) : null;
		}

		public virtual ApprovalStatus getApprovalStatus()
		{
			return RealFolder != null ? RealFolder.getApprovalStatus() : null;
		}

		public virtual String getApprovalComments()
		{
			return RealFolder != null ? RealFolder.getApprovalComments() : null;
		}

		/// <summary>
		/// With no real folder the &amp;&amp; short-circuits and the result is false, since a bool
		/// cannot be null.
		/// </summary>
		public virtual bool approveReject(ApprovalStatus approveStatus, String comment)
		{
			return RealFolder != null && RealFolder.approveReject(approveStatus, comment);
		}

		public virtual RatedSocialData getRatedSocialData()
		{
			return RealFolder != null ? RealFolder.getRatedSocialData() : null;
		}

		public virtual String createLegalName(String filename)
		{
			return RealFolder != null ? RealFolder.createLegalName(filename) : null;
		}

		public virtual String createLegalFolderName(String filename)
		{
			return RealFolder != null ? RealFolder.createLegalFolderName(filename) : null;
		}

        /// <summary>
        /// Visitors receive the proxy through visitFolderProxy rather than the wrapped folder;
        /// SearchDocumentSet overrides this to call visitSearchDocumentSet instead.
        /// </summary>
        public override void accept(ContentNodeVisitor visitor)
		{
			visitor.visitFolderProxy(this);
		}

		public virtual ListModifications getLastModifications(int maxNum, String token,
													int rangeInDays, bool recursive)
		{
			// maxNum, token, rangeInDays and recursive are passed through unchanged, so any limits
			// on them are enforced by the real folder.
			return RealFolder != null ? RealFolder.getLastModifications(maxNum, token, rangeInDays, recursive) : null;
		}

		public virtual Object getCreated()
		{
			// Created and modified stamps are returned as Object exactly as the real folder gives
			// them, or null when no real folder is held.
			return RealFolder != null ? RealFolder.getCreated() : null;
		}

		public String getCreatedBy()
		{
			return RealFolder != null ? RealFolder.getCreatedBy() : null;
		}

		public virtual Object getModified()
		{
			return RealFolder != null ? RealFolder.getModified() : null;
		}

		public virtual ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
		{
			return RealFolder != null ? RealFolder.getChildren(args, refresh, monitor) : null;
		}
	}

	
}
