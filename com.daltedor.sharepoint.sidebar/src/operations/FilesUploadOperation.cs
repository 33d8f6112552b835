/*
 * Plain file upload: it keeps the list it passes to the base class and returns it from
 * getFilesToUpload.
 */
using java.util;
using com.daltedor.sharepoint.view;


namespace com.daltedor.sharepoint.sidebar.operations
{
	public class FilesUploadOperation : BaseFilesUploadOperation
	{
		private List _filesToUpload;

		public FilesUploadOperation(SideBarViewPart sidebar, ViewItem targetLocation, List filesToUpload, bool isBackgroundUpload)
			: base(sidebar, targetLocation, filesToUpload, isBackgroundUpload)
		{
			_filesToUpload = filesToUpload;
		}

		protected internal override List getFilesToUpload()
		{
			return _filesToUpload;
		}

		protected internal override bool ignoreSelection(ViewItem[] items)
		{
			// A selection that matches the files being uploaded is ignored. Any other selection is
			// left to the base rule.
			return BaseFilesUploadOperation.areSameItems(items, _filesToUpload) || base.ignoreSelection(items);
		}
	}
}
