/*
 * Adds a link to each selected document as an Outlook attachment instead of the file itself. The
 * menu entry is a sub-entry under an Attach label that tracks the selected items. The operation is
 * enabled only when every item has an online access URL, on top of the base checks. Each item's
 * URL, name without extension and sidebar-formatted URL text are sent straight to the Outlook app;
 * no reply is read, so only exceptions reach the error adapter.
 */
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.operations
{
	[ActionInformation(type = ActionInformation.ActionType.__Enum.Read)]
	public class AttachLinkOperation : BaseAttachOperation
	{
		public AttachLinkOperation(SideBarViewPart sidebar, params ViewItem[] items)
			: base(sidebar, SideBarMessages.CopyLink, items)
		{
		}

		public override ContextMenuAction createAction()
		{
			return new OperationMenuAction.Sub(this, "copy", getName(), SideBarMessages.Attach, com.daltedor.common.FabricImages.Link).trackItem((BaseViewItem[])_items);
		}

		protected internal override bool areItemsAllowed()
		{
			// Overrides the base hook consulted by isEnabled, adding the online-URL requirement.
			return ViewItem.itemsHaveOnlineAccessUrl(_items);
		}

		protected internal override void run()
		{
			base.run();
			applyForAll(_items, new AnonymousAskContinueOnErrorImplementation1(this, this, _sidebar.getDocumentsDialogTitle(), SideBarMessages.DoYouWantToContinue, SideBarMessages.FailedToDownload));
		}

		internal class AnonymousAskContinueOnErrorImplementation1 : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			internal AnonymousAskContinueOnErrorImplementation1(AttachLinkOperation outerInstance, SidebarItemsOperation operation, string title, string message, string moreDetailsTitle) : base(operation, title, message, moreDetailsTitle)
			{
				this.outerInstance = outerInstance;
			}

			internal AttachLinkOperation outerInstance;

			protected internal virtual void run(ViewItem item)
			{
				// Prefers the item's stored node.OnlineAccessUrl value and falls back to the
				// access URL fetched with true.
				string url = JTextUtil.valOrDefault(item.getString("node.OnlineAccessUrl"), item.getAccessUrl(true));
				// The item alone is formatted by the sidebar, with the PreferDocumentIDs setting
				// passed as the third flag, so that option changes the link text sent.
				WindowsMessageListener.sendMessageToOutlookApp("AddLinkAttachment", url, JFileUtil.getFileNameWithoutExtension(item.getName()), outerInstance._sidebar.formatItemURLs((IAccessibleItem[])item.asArray(), true, ((BaseConfigurationElement)UploadConfiguration.PreferDocumentIDs).isTrue(), true));
			}

			protected internal override void run(object obj)
			{
				run((ViewItem)obj);
			}
		}
	}
}
