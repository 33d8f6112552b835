/*
 * Attaches selected documents to an Outlook message as files: each document is downloaded to a
 * temporary file, then the sidebar's message listener asks Outlook to attach it. run first calls
 * the base run, then hands every item to a nested error adapter that does the per-item work.
 * Outlook answers with a separated string, and a false first field is turned into an exception so
 * the adapter's error handling sees it.
 */
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.view;
using java.io;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.operations
{
	[ActionInformation(type = ActionInformation.ActionType.__Enum.Read, item = ActionInformation.ItemType.__Enum.Document, marketing = true)]
	public class AttachDocumentOperation : BaseAttachOperation
	{
		public AttachDocumentOperation(SideBarViewPart sidebar, params ViewItem[] items)
			: base(sidebar, SideBarMessages.AddAsAttachmentContextMenu, items)
		{
		}

		public override ContextMenuAction createAction()
		{
			return new OperationMenuAction(this, "copy", SideBarMessages.AddAsAttachmentContextMenu, com.daltedor.common.FabricImages.Attach);
		}

		protected internal override void run()
		{
			base.run();
			// The adapter receives the documents dialog title, the continue prompt and the failure
			// title, which are used when one item throws.
			applyForAll(_items, new AnonymousAskContinueOnErrorImplementation1(this, this, _sidebar.getDocumentsDialogTitle(), SideBarMessages.DoYouWantToContinue, SideBarMessages.FailedToAddAttachment));
		}

		internal class AnonymousAskContinueOnErrorImplementation1 : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			internal AnonymousAskContinueOnErrorImplementation1(AttachDocumentOperation outerInstance, SidebarItemsOperation operation, string title, string message, string moreDetailsTitle) : base(operation, title, message, moreDetailsTitle)
			{
				this.outerInstance = outerInstance;
			}

			internal AttachDocumentOperation outerInstance;

			protected internal virtual void run(ViewItem item)
			{
				string path = JFileUtil.getTempFileName(item.getName());
				// The whole download is written and its stream closed before Outlook is contacted,
				// so Outlook gets a complete file.
				JFileUtil.writeAndCloseStreamToFile(new File(path), new ContentStreamToInputStreamAdapter(item.getLibrary().getDownloadStream(item.getAccessUrl(false))));
				// A split limit of -1 keeps trailing empty fields, so a reply such as "false" plus
				// separator plus nothing still yields returnVal[1] as an empty message.
				string[] returnVal = java.lang.String.instancehelper_split(outerInstance._sidebar.getMessageListener().sendToOutlook("AddAttachment", path, JFileUtil.getFileNameWithoutExtension(item.getName())), IMessage.SeparatorStr, -1);
				if (JTextUtil.isFalse(returnVal[0]))
				{
					string returnValMessage = returnVal[1];
					// Throwing hands the Outlook-side failure text to the adapter as a per-item
					// error.
					throw new RuntimeException(returnValMessage);
				}
			}

			protected internal override void run(object obj)
			{
				// Items given to the adapter must be ViewItem instances, or this cast fails.
				run((ViewItem)obj);
			}
		}
	}
}
