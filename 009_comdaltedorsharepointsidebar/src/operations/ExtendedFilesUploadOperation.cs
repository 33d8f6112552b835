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

		protected internal override List getFilesToUpload()
		{
			return _filesToUpload;
		}

		protected internal override bool ignoreSelection(ViewItem[] items)
		{
			return BaseFilesUploadOperation.areSameItems(items, _filesToUpload) || base.ignoreSelection(items);
		}

		protected internal override void onChainFinally()
		{
			// Set before the base call so pollers see the chain as finished even if the base
			// finally logic throws.
			_chainFinishRed = true;
			base.onChainFinally();
		}

		public virtual bool operationChainFinished()
		{
			return _chainFinishRed;
		}

		/// <summary>
		/// True for an empty file list; any single file not yet uploaded makes it false.
		/// </summary>
		public virtual bool uploadAllSucceeded()
		{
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
			// Restores the selection to the original target unless the user cancelled, since the
			// upload may have moved the selection.
			if (!_isCancelled && _originalTargetItem != null)
			{
				sidebar.getSharepointExplorer().select(new BaseViewItem[]
				{
					_originalTargetItem
				}, true);
			}
			// The item page opens only for exactly one uploaded item landing in a folder, and only
			// when the drag-drop setting is on.
			if (JColl.hasSingleElement(_uploadedItems) && getTargetLocation().getContentNode() is Folder && ((BaseConfigurationElement)GlobalSitesConfiguration.UseOpenApplicationPageOnDragDrop).isTrue())
			{
				sidebar.openApplicationPage(_uploadedItems[0]);
			}
		}
	}
}
