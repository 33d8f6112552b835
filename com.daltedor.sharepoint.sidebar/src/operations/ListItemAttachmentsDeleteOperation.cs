/*
 * Deletes attachments that were removed from a custom list item, then hands off to the next step.
 * run walks the original attachment URLs and deletes each one that is missing from the current
 * list, using the item's attachments field value. onGetNextOperation chains to an upload operation
 * when there are items to upload, and otherwise to a sidebar refresh. Failures reach the user
 * through the sidebar with a generic message followed by the error's readable text.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using java.lang;
using java.util;
using Object = System.Object;
using CustomListItemViewItem = com.daltedor.sharepoint.view.CustomListItemViewItem;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class ListItemAttachmentsDeleteOperation : SidebarOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CustomListItemViewItem _targetItem;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List _originalUrls;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List _currUrls;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
		private List _itemsToUpload;

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			159,
			8,
			104,
			104,
			105,
			105
		})]
		[Signature("(Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Lcom/daltedor/sharepoint/view/CustomListItemViewItem;Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<LObvaro/SDK/IUploadItemData;>;)V")]
		public ListItemAttachmentsDeleteOperation(SideBarViewPart sidebar, CustomListItemViewItem targetItem, List originalUrls, List currUrls, List itemsToUpload)
			: base(JTextUtil.format(SideBarMessages.DeletingAttachmentFromItemOperationName, new Object[1] { targetItem.getName() }), sidebar, 32, true, true)
		{
			// The lists are stored by reference, so run and onGetNextOperation see their contents
			// as they are when those methods execute.
			_targetItem = targetItem;
			_originalUrls = originalUrls;
			_currUrls = currUrls;
			_itemsToUpload = itemsToUpload;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			135,
			151,
			123,
			111,
			18,
			169
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			base.run();
			// The attachments field is looked up once. Its value is cast to AttachmentsListValue
			// for each deletion.
			com.daltedor.contentlibrary.metadata.Field field = _targetItem.getMetadata().getField(ListVisibleColumns.ATTACHMENTS_COLUMN);
			Iterator iterator = _originalUrls.iterator();
			while (iterator.hasNext())
			{
				string url = (string)(Object)iterator.next();
				// Only URLs that are gone are deleted. With original [a, b, c] and current [b], a
				// and c are deleted. URLs present only in the current list are ignored here.
				if (!_currUrls.contains(url))
				{
					((AttachmentsListValue)field.getValue()).deleteAttachment(url);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			127,
			25
		})]
		protected internal override void onUIError(System.Exception error)
		{
			// The text is the generic failure message, a single space, and then the error's
			// readable message.
			_sidebar.informOnFailure(error, new StringBuilder(new StringBuilder().append((SideBarMessages.FailedToDeleteAttachmentGeneric)).append(" ").toString()).append(JTextUtil.getReadableMessage(error)).toString());
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			110,
			159,
			1
		})]
		protected internal override OperationBase onGetNextOperation()
		{
			// Pending uploads take precedence. This is checked without regard to whether the
			// deletion succeeded, and in that case no refresh is chained from here.
			if (JColl.hasElements((Collection)_itemsToUpload))
			{
				return new ListItemAttachmentsUploadOperation(_sidebar, _targetItem, _itemsToUpload);
			}
			// A failed deletion leads to an items-level refresh, and a successful one leads to a
			// schema-level refresh.
			return new RefreshOperation(_sidebar, !isSuccess() ? RefreshLevel.ItemsRefresh : RefreshLevel.SchemaRefresh);
		}
	}
}
