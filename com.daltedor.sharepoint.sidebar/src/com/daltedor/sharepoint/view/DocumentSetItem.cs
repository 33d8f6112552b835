/*
 * Represents a document set in the view as a special kind of folder. Its URLs and document ID come
 * from the wrapped DocumentSet and its field values.
 */
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using System;

namespace com.daltedor.sharepoint.view
{
	public class DocumentSetItem : FolderItem
	{
		public static bool isDocumentSetContentType(ContentType contentType)
		{
			bool result;
			// This is a prefix match, so content types whose IDs extend this prefix also count as
			// document sets. A null content type yields false.
			if (contentType != null && java.lang.String.instancehelper_startsWith(contentType.getID(), "0x0120D520"))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public DocumentSetItem(DocumentSet folder, ISiteConfiguration configuration) : base(folder, configuration)
		{
		}

		public override string getAccessUrl(bool forOpenInBrowser)
		{
			return getDocumentSet().getAccessUrl(forOpenInBrowser);
		}

		public virtual DocumentSet getDocumentSet()
		{
			// Assumes the content node is a DocumentSet; any other node type makes the cast throw.
			return (DocumentSet)getContentNode();
		}

		public override ViewItemType getType()
		{
			return ViewItemType.TYPE_DOCUMENT_SET;
		}

		public override string getAccessUrl()
		{
			// The PreferDocumentIDs upload setting is passed as the flag to the one-argument
			// overload.
			return getAccessUrl(((BaseConfigurationElement)com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs).isTrue());
		}

		public override bool hasDocumentID()
		{
			return JTextUtil.notEmpty(getValueForField(FieldMap.Map(16), true));
		}
	}
}
