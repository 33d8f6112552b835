using com.daltedor.common;
using com.daltedor.contentlibrary;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.services
{
	/// <summary>
	/// Before a file overwrites an existing document, checks that document out (when the
	/// library checks documents in and out), so the upload and its metadata make one version;
	/// the metadata step checks it in again.
	/// </summary>
	public class CheckoutExistingBeforeUpload : UploadFilesAdapter
	{
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(CheckoutExistingBeforeUpload).FullName);

		public CheckoutExistingBeforeUpload()
		{
		}

		public override int getPriority()
		{
			return CheckoutBeforeUploadPriority;
		}

		public override UploadAction onBeforeUpload(IUploadItemData file)
		{
			if (!exists(file) || file.OverwriteAction != OverwriteAction.OverwriteExisting)
			{
				return UploadAction.Continue;
			}
			Document doc = getDocument(file);
			if (doc == null || isCheckedOut(doc) || ((com.daltedor.utils.IPropertiesBase)doc).isTrue("document.NoCheckInOut"))
			{
				return UploadAction.Continue;
			}
			try
			{
				doc.checkOutFile(false);
				refreshDocument(file);
			}
			catch (System.Exception e)
			{
				Log.log(java.util.logging.Level.WARNING, "Check out before upload failed for " + doc.getName(), e);
			}
			return UploadAction.Continue;
		}
	}
}
