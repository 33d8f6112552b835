/*
 * Base for downloading one item to a local path. The path comes from createDownloadPath, which
 * returns null here, and is cached the first time it is asked for. run resolves the underlying
 * downloadable item and downloads it. When an error occurred, a refresh of the items follows as
 * the next operation.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;


namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class FileDownloadBaseOperation : SidebarOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		protected internal IDownloadableItem _item;

		private string _targetPath;

		protected internal virtual string createDownloadPath()
		{
			return null;
		}

		protected internal virtual string getDownloadPath()
		{
			// The cache is kept only if the path is not null. A null result calls
			// createDownloadPath again on the next request.
			if (_targetPath == null)
			{
				_targetPath = createDownloadPath();
			}
			return _targetPath;
		}

		public FileDownloadBaseOperation(SideBarViewPart sidebar, IDownloadableItem item) : base(SideBarMessages.FileDownload, sidebar, 0, false, true)
		{
			this._item = item;
		}

		protected internal override void onUIError(Exception e)
		{
			_sidebar.informOnItemFailure(e, SideBarMessages.FailedToDownload, _item.getName());
		}

		protected internal override void run()
		{
			base.run();
			// _item is replaced here, so a later failure message shows the name of the underlying
			// item.
			_item = _item.getUnderlyingDownloadable(getMonitor());
			// The path is read before this assignment. The path returned by the download then
			// replaces the cached one.
			_targetPath = SharepointServices.downloadDocument(_item, _item.getAccessUrl(false), getDownloadPath(), getMonitor());
		}

		protected internal override OperationBase onGetNextOperation()
		{
			if (hasErrorOccurred())
			{
				return new RefreshOperation(_sidebar, RefreshLevel.ItemsRefresh);
			}
			return base.onGetNextOperation();
		}
	}
}
