using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Approves or rejects a document in a library with content approval: the moderation dialog
	/// asks for the new status and comments, which are then set on the document.
	/// </summary>
	public class ApproveRejectOperation : SidebarItemsOperation.ContextMenu
	{
		private ApprovalStatus _status;

		private string _comments;

		public ApproveRejectOperation(SideBarViewPart sidebar, ViewItem item)
			: base(SideBarMessages.MenuApproveReject, sidebar, 256, item)
		{
		}

		public override ContextMenuAction createAction()
		{
			return new OperationMenuAction(this, "edit", SideBarMessages.MenuApproveReject);
		}

		/// <summary>
		/// Only a single document that can be edited, in a library with content approval.
		/// </summary>
		public override bool isEnabled()
		{
			ViewItem item = _items.Length == 1 ? _items[0] : null;
			return item is DocumentItem && item.isContentApprovalEnabled() && item.canEdit();
		}

		protected internal override bool onUIStart()
		{
			DocumentItem item = (DocumentItem)_items[0];
			ModerationStatusDialog dialog = new ModerationStatusDialog(getDialogsShell(), SideBarMessages.ApprovalStatus, item.getApprovalStatus(), item.getApproverComments());
			if (getDialogHandler().showDialog(dialog) != org.eclipse.jface.window.Window.OK)
			{
				return false;
			}
			_status = dialog.getStatus();
			_comments = dialog.getComments();
			return base.onUIStart();
		}

		protected internal override void run()
		{
			base.run();
			((Document)_items[0].getContentNode()).approveReject(_status, _comments);
		}

		protected internal override void onUIError(System.Exception e)
		{
			_sidebar.informOnFailure(e, SideBarMessages.FailedToApproveReject);
		}
	}
}
