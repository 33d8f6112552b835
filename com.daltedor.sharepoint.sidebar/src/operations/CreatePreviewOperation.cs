/*
 * Downloads a document to a temporary file, derives preview data from it and stores that data in
 * the document's "MailPreviewData" metadata field, then shows the preview. run does the download
 * and the metadata update; onGetNextOperation, only after success, may start a check-in and then
 * opens the preview. The temporary file is deleted in the finally block whenever a download path
 * was obtained.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using IKVM.Attributes;

	using Document = com.daltedor.contentlibrary.Document;
	using ContentNode = com.daltedor.contentlibrary.ContentNode;
	using JFileUtil = com.daltedor.common.JFileUtil;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using ISidebarInternal = com.daltedor.sharepoint.sidebar.extensions.ISidebarInternal;
	using UploadFileData = com.daltedor.sharepoint.sidebar.plugins.UploadFileData;
	using SharepointServices = com.daltedor.sharepoint.sidebar.services.SharepointServices;

	using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;

	using File = java.io.File;
	using HashMap = java.util.HashMap;
	using List = java.util.List;
	using Logger = java.util.logging.Logger;

	using CallerID = ikvm.@internal.CallerID;

	public class CreatePreviewOperation : SidebarItemsOperation
	{
		[LineNumberTable(new byte[]{159, 132, 130, 127, 5, 104})]
		public CreatePreviewOperation(SideBarViewPart sidebar, DocumentItem item) : base(JTextUtil.format(SideBarMessages.CreatingPreviewForDocument, new object[] {item.getName()}), sidebar, 0)
		{
			this._item = item;
		}

		[LineNumberTable(new byte[]{159, 133, 135, 250, 59})]
		static CreatePreviewOperation()
		{
			Log = Logger.getLogger(ikvm.@internal.ClassLiteral<CreatePreviewOperation>.Value.getName(), getCallerID());
		}

		/// <summary>
		/// True only when the refreshed item supports check-out but is not checked out;
		/// onGetNextOperation then starts a check-in with the created-preview comment.
		/// </summary>
		private bool _shouldCheckIn;

		private DocumentItem _item;

		/// <summary>
		/// Holds the document returned by updateMetadataFields; it stays null when no preview data
		/// was produced, which also blocks the check-in.
		/// </summary>
		private ContentNode _refreshedDocument;

		private static Logger Log;

		private static CallerID callerID;

		[Throws(new string[]{"java.lang.Throwable"})]
		[LineNumberTable(new byte[]{159, 130, 66, 135, 135, 123, 145, 108, 63, 14,
			199, 55, 167, 103, 153, 167, 124, 125, 123, 104, 110, 216,
			105, 105, 146, 228, 60, 227, 69})]
		protected internal override void run()
		{
			base.run();
			// Starts empty so the finally block skips deletion when the download throws before
			// assigning a path.
			string path = "";
			try
			{
				// Fails before any download when the item allows neither property editing nor
				// check-out.
				if (!_item.canEditProperties() && !_item.canCheckOut())
				{
					string message = SideBarMessages.SidebarCreatePreviewOperation_CannotEditProperties_Message;
					throw new SideBarException(message);
				}
				path = SharepointServices.downloadFile(_item.getLibrary(), _item.getAccessUrl(false), JFileUtil.getTempFileName(_item.getName()), _item.getSize(), new NullProgressMonitor());

				// A single path is passed, so only the first upload data entry is read below.
				List uploadData = UploadFileData.createUploadFileData(new string[] { path }, _sidebar.getCurrentLocation(), null);
				var props = new HashMap();
				var previewData = _item.getPreviewData((Obvaro.SDK.IUploadItemData)uploadData.get(0));
				// Without preview data the document is left unchanged, but on success the preview
				// is still shown.
				if (previewData != null)
				{
					// Refreshes the document and rebuilds the view item so the check-out test
					// below uses the refreshed item's state rather than the state held at
					// construction.
					_refreshedDocument = ((Document)_item.getContentNode()).getRefreshedDocument();
					_item = (DocumentItem)_item.createViewItem(_refreshedDocument);
					if (_item.canCheckOut() && !_item.isCheckedOut())
					{
						_shouldCheckIn = true;
					}

					props.put("MailPreviewData", previewData);
					_refreshedDocument = SharepointServices.updateMetadataFields(_refreshedDocument, props);
				}
			}
			finally
			{
				// Runs on success and on failure alike.
				if (JTextUtil.notEmpty(path))
				{
					File file = new File(path);
					if (file.exists())
						file.delete();
				}
			}
		}

		[LineNumberTable(new byte[]{159, 121, 98, 127, 0})]
		protected internal override void onUIError(System.Exception e)
		{
			_sidebar.informOnItemFailure(e, SideBarMessages.CreatePreviewError, _item.getName());
		}

		[LineNumberTable(new byte[]{159, 120, 130, 105, 113, 127, 12, 39, 102, 135, 135})]
		protected internal override OperationBase onGetNextOperation()
		{
			// Check-in and preview happen only when run completed without error.
			if (base.isSuccess())
			{
				if (_shouldCheckIn && _refreshedDocument != null)
				{
					new CheckInOperation(_sidebar, _sidebar.getCurrentLocation(), new Document[] {(Document)_refreshedDocument}, true, SideBarMessages.CreatedPreviewCheckinComment).start();
				}
				showPreview();
			}
			// The base next operation is returned whether or not the run succeeded.
			return base.onGetNextOperation();
		}

		[LineNumberTable(new byte[]{159, 117, 130, 114, 110})]
		private void showPreview()
		{
			ISidebarInternal sbInternal = (ISidebarInternal)_sidebar.getISidebarImpl();
			sbInternal.showPreview(_item);
		}

		internal static CallerID getCallerID()
		{
			if (callerID == null)
				callerID = new LoggerCallerID();
			return callerID;
		}

		private sealed class LoggerCallerID : CallerID
		{
			internal LoggerCallerID()
			{
			}
		}
	}
}
