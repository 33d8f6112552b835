/*
 * Uploads pasted or dropped files and lets a poller ask whether the operation chain has finished
 * and whether every file was uploaded. onChainFinally sets a flag that operationChainFinished
 * reports, and uploadAllSucceeded checks each upload item. After a successful upload it selects
 * the original target again. For a single uploaded item in a folder it can also open the
 * application page, if a global setting allows it.
 */
using java.util;
using Obvaro.SDK;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.configurations;
using com.daltedor.sharepoint.view;
using com.daltedor.common.collections;


namespace com.daltedor.sharepoint.sidebar.operations
{
	public class ExtendedFilesUploadOperation : BaseFilesUploadOperation, IPollFinish, ISidebarUploadOperation
	{
		protected internal List _filesToUpload;

		private bool _chainFinishRed;

		private BaseViewItem _originalTargetItem;

		/// <summary>
		/// The paste and drop upload: the Outlook context numbers the Outlook items being moved
		/// (0 for none) and originalTarget is selected again once the upload is done.
		/// </summary>
		public ExtendedFilesUploadOperation(SideBarViewPart sidebar, ViewItem targetLocation, List filesToUpload, bool isBackgroundUpload, bool tryToRecoverFromFailures, bool startsInBackground, bool suppressNavigationOnUpload, long outlookContext, BaseViewItem originalTarget)
			: base(sidebar, targetLocation, filesToUpload, isBackgroundUpload || startsInBackground, tryToRecoverFromFailures, suppressNavigationOnUpload, outlookContext == 0L ? null : java.lang.Long.toString(outlookContext))
		{
			_filesToUpload = filesToUpload;
			_originalTargetItem = originalTarget;
		}

		protected internal override List getFilesToUpload()
		{
			return _filesToUpload;
		}

		/// <summary>
		/// A selection made of the files being uploaded is ignored. Any other selection is decided
		/// by the base class.
		/// </summary>
		protected internal override bool ignoreSelection(ViewItem[] items)
		{
			return BaseFilesUploadOperation.areSameItems(items, _filesToUpload) || base.ignoreSelection(items);
		}

		protected internal override void onChainFinally()
		{
			// The flag is set before the base call and is never cleared, so the poller sees true
			// from this point on.
			_chainFinishRed = true;
			base.onChainFinally();
		}

		public virtual bool operationChainFinished()
		{
			return _chainFinishRed;
		}

		public virtual bool uploadAllSucceeded()
		{
			// Returns false at the first item not yet uploaded. An empty list gives true, and each
			// element must be an IUploadItemData or the cast fails.
			Iterator iterator = _filesToUpload.iterator();
			while (iterator.hasNext())
			{
				IUploadItemData iUploadItemData = (IUploadItemData)iterator.next();
				if (!iUploadItemData.IsUploaded)
				{
					return false;
				}
			}
			return true;
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// Reselection is skipped when the upload was canceled or no original target was given.
			if (!isCanceled() && _originalTargetItem != null)
			{
				_sidebar.getSharepointExplorer().select(new BaseViewItem[]
				{
					_originalTargetItem
				}, true);
			}
			// All three must hold: exactly one uploaded item, a Folder as the target's content
			// node, and the drag-and-drop setting turned on.
			if (JColl.hasSingleElement(_uploadedItems) && getTargetLocation().getContentNode() is Folder && ((BaseConfigurationElement)global::com.daltedor.configurations.GlobalSitesConfiguration.UseOpenApplicationPageOnDragDrop).isTrue())
			{
				_sidebar.openApplicationPage(_uploadedItems[0]);
			}
		}
	}
}
