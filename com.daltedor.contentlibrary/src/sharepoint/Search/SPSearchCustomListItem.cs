/*
 * Presents a search hit for a custom list item by reusing the search document behaviour. It adds
 * attachment detection, dispatch to the custom list item visitor and two extra string properties.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
	/// <summary>
	///  CustomListItem wrapper for documents
	/// </summary>
	internal class SPSearchCustomListItem : SPSearchDocument, CustomListItem
	{

		internal SPSearchCustomListItem(String queryUrl, SearchItem item,
						  SPLibrary library, Document realDocument)
			: base(queryUrl, item, library, realDocument) 
		{
		}

		/// <summary>
		///  Get whether item has attachments
		/// </summary>
		public bool hasAttachments()
		{
			// Reads the ATTACHMENTS field from the underlying node's metadata; the null check
			// below means a missing field yields false rather than an exception.
			var attachments = base.getUnderlyingNode().getMetadata().getFieldValue("ATTACHMENTS", true);

			// True only when the library enables attachments and the field is present and holds a
			// value.
			return getLibrary().isTrue("library.schema.EnableAttachments") && attachments != null && attachments.hasValue();
		}

		/// <summary>
		/// Double dispatch visitor method.
		/// </summary>
		/// <param name="visitor"></param>
		public override void accept(ContentNodeVisitor visitor)
		{
			visitor.visitCustomListItem(this);
		}

		public override String getString(String propName)
		{
			// The in-browser URL is the item's own access URL; the display name is the parent's
			// list display name, a space, and the localized Item word.
			if (propName == "document.OpenDocumentInBrowserUrl")
				return this.getAccessUrl();
			if (propName == "listitem.DisplayName")
				return this.getParent().getString("library.ListDisplayName") + " " + DisplayStrings.Item;
			return base.getString(propName);
		}
	}
}
