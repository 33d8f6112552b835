/*
 * Publishes selected documents as major versions with one shared comment. When no comment is
 * given, onUIStart first asks for one in a check-in dialog, and cancelling stops the operation.
 * run then calls publishToMajor on each item's content node in order. The class also serves as a
 * context-menu entry, enabled by what ActionCapability reports for the items.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using System;
	using actions;
	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.dialogs;
	using com.daltedor.sharepoint.view;

	[ActionInformation(complextName = ActionInformation.ComplexName.__Enum.ComplexDocumentAction, type = ActionInformation.ActionType.__Enum.Update, item = ActionInformation.ItemType.__Enum.Document, marketing = true)]
	public class PublishToMajorOperation : SidebarItemsOperation, OperationMenuAction.ContextMenuOperation
	{
		private ViewItem[] _items;

		private string _publishComments;

		/// <summary>
		/// Passing null comments makes onUIStart open the check-in dialog.
		/// </summary>
		public PublishToMajorOperation(SideBarViewPart sidebar, ViewItem[] items) : this(sidebar, items, null)
		{
		}

		public virtual ContextMenuAction createAction()
		{
			return new OperationMenuAction(this, "checkIn", SideBarMessages.MenuPublishMajorVersion,com.daltedor.common.FabricImages.PageCheckedin);
		}

		public PublishToMajorOperation(SideBarViewPart sidebar, ViewItem[] items, string publishComments) : base(SideBarMessages.PublishToMajorDocument, sidebar, 256)
		{
			_items = items;
			_publishComments = publishComments;
		}

		protected internal override bool onUIStart()
		{
			if (_publishComments == null)
			{
				CheckInDialog dialog = new CheckInDialog(2, false, false, "", "", "", "", getDialogsShell());
				// On cancel, false is returned before base.onUIStart, so the operation never
				// starts.
				if (DialogHelper.openReparentedDialog(dialog, null,getDialogsShell()) == org.eclipse.jface.window.Window.CANCEL)
					return false;
				_publishComments = dialog.getVersionComments();
			}
			return base.onUIStart();
		}

		protected internal override void run()
		{
			for (int i = 0; i < _items.Length; i++)
			{
				// The cast requires every item's content node to be a Document; any other type
				// throws, and the items after it are skipped.
				com.daltedor.contentlibrary.Document d = (com.daltedor.contentlibrary.Document) _items[i].getContentNode();
				d.publishToMajor(_publishComments);
			}
		}

		protected internal override void onUIError(System.Exception e)
		{
			_sidebar.informOnFailure(e, "");
		}

		public virtual bool isEnabled()
		{
			// A new ActionCapability is built on every call, so the result follows the current
			// items.
			return new ActionCapability(_sidebar, _items).canPublishMajor();
		}
	}
}
