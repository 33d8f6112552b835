/*
 * Removes external sharing from one or more sidebar items once the user confirms. The constructor
 * records whether the items are documents. That one flag picks file or folder wording for the
 * confirmation, error and result texts. onUIStart asks for confirmation in an OK/Cancel warning
 * dialog. run applies the removal to every item through an adapter that reports errors.
 * onUIFinally shows a balloon tip, chosen from the last handler status, but only when a refresh is
 * needed.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using Iterator = java.util.Iterator;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using IResourceProvider = com.daltedor.sharepoint.sidebar.extensions.IResourceProvider;

	public class RemoveExternalShareOperation : SharingOperationBase
	{
		private bool _itemsAreFiles;

		public RemoveExternalShareOperation(SideBarViewPart sidebar, ViewItem[] items, bool syncUI)
			: base(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.RemoveExternalSharingOperation, sidebar, items, syncUI)
		{
			// Computed once for the whole array, so a mixed selection still gets a single wording.
			_itemsAreFiles = ViewItem.itemsAreDocs(items);
		}

		private IResourceProvider.ISharingProvider.Resources BalloonMsg
		{
			get
			{
				// The status is derived from the item count through getLastHandlerStatus.
				SidebarItemsOperation.ItemsRunStatus status = this.getLastHandlerStatus(_items.Length);
				if (status == SidebarItemsOperation.ItemsRunStatus.SingleItemSuccess)
				{
					return _itemsAreFiles ? IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_SUCCESS_SINGLE : IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_SUCCESS_SINGLE_FOLDER;
				}
				// NoItems is grouped with a single-item error, so both show the failure wording.
				if (status == SidebarItemsOperation.ItemsRunStatus.SingleItemError || status == SidebarItemsOperation.ItemsRunStatus.NoItems)
				{
					return _itemsAreFiles ? IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE : IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE_FOLDER;
				}
				// Any other status falls back to the multi-item success text.
				return IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_SUCCESS_MULTY;
			}
		}
		protected internal override bool onUIStart()
		{
			string message;

			// One item gets a plain question. Several items get a format string filled with the
			// count; for example, three folders give the multi-folder question with 3 substituted.
			if (_items.Length == 1)
			{
				message = (_itemsAreFiles ? IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_QUESTION_SINGLE : IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_QUESTION_SINGLE_FOLDER).getString(this);

			}
			else
			{
				message = JTextUtil.format((_itemsAreFiles ? IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_QUESTION_MULTY : IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_QUESTION_MULTY_FOLDER).getString(this), new object[] {java.lang.Integer.valueOf(_items.Length)});

			}
			// Only a return of 0, the first of JUIUtil.OkCancelStrings, lets the operation
			// proceed. Any other result returns false and stops it.
			if (JUIUtil.getMsgDialog(IResourceProvider.ISharingProvider.Resources.DIALOG_TITLE.getString(this), message, org.eclipse.jface.dialogs.MessageDialog.WARNING, JUIUtil.OkCancelStrings, 0, getDialogsShell(), 1).open() == 0)
			{
				return true;
			}
			return false;
		}
		protected internal override void run()
		{
			base.run();
			string externalActionName = IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_FORMAT.getString(this);
			// The test is inverted: folders get the folder format and files get the file format.
			IResourceProvider.ISharingProvider.Resources format = !_itemsAreFiles ? IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_FORMAT_FOLDER : IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_FORMAT_FILE;
			string actionError = format.getString(this);
			string actionCanceled = IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_FORMAT_CANCEL.getString(this);

			// The adapter receives the action name plus the error and cancel texts it uses when an
			// item fails.
			applyForAll(_items, new OnErrorMoreDetailsAdapter(this, this, externalActionName, actionError, actionCanceled));
		}
		/// <summary>
		/// Does the per-item work for applyForAll. run(object) casts each element to ViewItem, so
		/// every element passed must be a ViewItem.
		/// </summary>
		private class OnErrorMoreDetailsAdapter : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			private readonly RemoveExternalShareOperation outerInstance;

			internal OnErrorMoreDetailsAdapter(RemoveExternalShareOperation outerInstance, com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation sio, string a, string b, string c) : base(sio,a,b,c)
			{
				this.outerInstance = outerInstance;
			}

			protected internal virtual void run(ViewItem item)
			{
				// Looks up the full entry for the item's content node, passing false, then removes
				// its external share through the outer operation's share manager.
				outerInstance._fileShareManager.removeExternalShare(outerInstance._fileShareManager.getFullEntry(item.getContentNode(), false));
			}

			protected internal override void run(object obj)
			{
				run((ViewItem)obj);
			}
		}
		protected internal override void onUIFinally()
		{
			base.onUIFinally();
			// The balloon appears only when refreshIsNeeded reports true, with a message picked by
			// BalloonMsg.
			if (refreshIsNeeded())
			{
				this.showRunBalloonTip(IResourceProvider.ISharingProvider.Resources.REMOVE_SHARING_TITLE.getString(this), this.BalloonMsg.getString(this));
			}
		}
		protected internal override RefreshLevel getRefreshLevel()
		{
			return RefreshLevel.ItemsRefresh;
		}
	}
}
