/*
 * Specialises the SharePoint document node for custom list items, deriving name, icon,
 * display-form URL, attachment flag and string properties from the owning library and the item
 * metadata.
 */
using System;
using System.Collections;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.contentlibrary.Properties;

namespace com.daltedor.contentlibrary.sharepoint {
	class SPCustomListItem : SPDocument, CustomListItem {

		/// <summary>
		/// Metadata key whose string value, read through SPUtils.IsTrue, tells whether this item
		/// has attachments.
		/// </summary>
		internal static readonly String ATTACHMENTS_KEY = "Attachments";

		private String[] _attachments;

		public SPCustomListItem(SPLibrary library, SPLazyFolderProvider parentProvider, IDocumentReader reader, Hashtable metadata) : base(library, parentProvider, reader, metadata) {
		}

		public SPCustomListItem(SPLibrary library, Folder parent, SPContentType ct) : base(library, parent, ct) {

		}
		
		override public String getName() {
			return this.getTitle();
		}

		override public String getTitle() {
			// Untitled items show a localized placeholder instead of null, and getName returns the
			// same value.
			return base.getTitle() ?? DisplayStrings.NoTitle;
		}
		
		override public String getIcon() {
			return _library.getString("library.sp.ItemIcon");
		}

		override public String getAccessUrl() {
			return SPUtils.EscapeUriString(_library.getAccessUrl() + "/DispForm.aspx?ID=" + this.getId());
		}
		
		public bool hasAttachments() {
			// The list schema must enable attachments and the item's own flag must also be true.
			return _library.isTrue("library.schema.EnableAttachments") && SPUtils.IsTrue(_metaImpl.getStringValue(ATTACHMENTS_KEY));
		}
		
		override public void accept(ContentNodeVisitor visitor)
		{
			visitor.visitCustomListItem(this);
		}
		
		override public String getString(String propName) {
			switch (propName) {
			case "document.OpenDocumentInBrowserUrl":
				return this.getAccessUrl();
			case "listitem.DisplayName":
				// Joins the parent list's display name and the localized word for item.
				return getParent().getString("library.ListDisplayName") + " " + DisplayStrings.Item;
			}
			return base.getString(propName);
		}
	}
}
