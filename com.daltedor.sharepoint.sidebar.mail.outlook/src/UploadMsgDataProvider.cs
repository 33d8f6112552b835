using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	/// <summary>
	/// Makes the upload item of a single Outlook message (a ".msg" file that is not an item of
	/// the sidebar itself), so the mail handlers see it as mail. Any other file gets null and goes
	/// to the next provider.
	/// </summary>
	public class UploadMsgDataProvider : Object, IFileUploadDataProvider
	{
		public virtual List createFilesUploadData(DnDFileProvider dndProvider, ViewItem target, UploadMethod uploadMethod)
		{
			string fileName = dndProvider.fileName;
			if (dndProvider.internalData != null || JTextUtil.IsNullOrEmpty(fileName) || !fileName.EndsWith(com.daltedor.common.win32.mapi.Message.MESSAGE_FILE_EXTENSION, global::System.StringComparison.Ordinal))
			{
				return null;
			}
			ArrayList uploadItems = new ArrayList(1);
			// Outlook's entry id is not known from the file; the item asks Outlook for it.
			uploadItems.add(new UploadMsgData(dndProvider, target, null, uploadMethod));
			return uploadItems;
		}
	}
}
