/*
 * Turns a drag of an Outlook folder into upload entries, one per item in the folder.
 * createFilesUploadData checks the dragged name, gets the folder's content from OutlookConnector
 * as a flat list, and wraps each item in a file provider and upload data for the drop target.
 * Items whose names end in .msg go through UploadMsgData, and all others through UploadFileData.
 * Errors are logged to the shared logger and return whatever list has been built so far.
 */
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	public class UploadFolderDataProvider : Object, IFileUploadDataProvider
	{
		private const string OutlookMailFileExtension = ".msg";

		public UploadFolderDataProvider()
		{
		}

		static UploadFolderDataProvider()
		{
			UploadFolderDataProvider.Log = Logger.getLogger(ClassLiteral<UploadFolderDataProvider>.Value.getName());
		}

		/// <summary>
		/// Returns null when the drag is not one this class handles; otherwise it returns a list,
		/// which is empty or partial if reading the folder fails.
		/// </summary>
		public virtual List createFilesUploadData(DnDFileProvider dndProvider, ViewItem target, UploadMethod uploadMethod)
		{
			OutlookItemDnDFileProvider outlookItemDnDFileProvider;
			ArrayList uploadItems = new ArrayList(1);
			string dragFolder = "";
			string fileName = "";
			string itemId = "";
			string itemName = "";
			try
			{
				fileName = dndProvider.fileName;
				// Null, unlike the empty list returned on failure, means this is no Outlook folder
				// (no "Outlook:\\" name) or internal data is present.
				if (JTextUtil.IsNullOrEmpty(fileName) || !fileName.StartsWith(com.daltedor.common.dnd.DNDUtils.OUTLOOK_DRAG_FOLDER_PREFIX, global::System.StringComparison.Ordinal) || dndProvider.internalData != null)
				{
					return null;
				}
			}
			catch (System.Exception exception)
			{
				string message = JTextUtil.format("UploadMsgData failed for folder {0}, item {1} dragfolder {2}", new object[] { fileName, itemName, dragFolder });
				UploadFolderDataProvider.Log.log(Level.SEVERE, message, exception);
				return uploadItems;
			}
			try
			{
				int prefixLength = String.instancehelper_length("Outlook:\\");
				// This is the offset cut from each item's folder path. With the 9-character prefix
				// and the last backslash at index 10, it is 10 - 9 + 2 = 3.
				int pathStart = String.instancehelper_lastIndexOf(fileName, "\\") - prefixLength + 2;
				List folderContent = OutlookConnector.getInstance().getFolderContent(fileName);
				if (folderContent == null || folderContent.size() <= 0)
				{
					return uploadItems;
				}
				// The content comes in triples of id, name and folder path. If the list ends with
				// an incomplete triple, get throws and the catch below handles it.
				for (int i = 0; i < folderContent.size(); i += 3)
				{
					itemId = (string)folderContent.get(i);
					// The name is made legal for the target library and trimmed before the .msg
					// test, so the test checks the final name.
					itemName = String.instancehelper_trim(((Folder)target.getContentNode().getLibrary()).createLegalName((string)folderContent.get(i + 1)));
					dragFolder = String.instancehelper_substring((string)folderContent.get(i + 2), pathStart);
					bool isMail = String.instancehelper_endsWith(itemName, OutlookMailFileExtension);
					outlookItemDnDFileProvider = new OutlookItemDnDFileProvider(itemId, isMail, itemName, dragFolder);
					UploadFileData uploadData = (isMail ? new UploadMsgData(outlookItemDnDFileProvider, target, itemId, uploadMethod) : new UploadFileData(outlookItemDnDFileProvider, OverwriteAction.Choose, uploadMethod));
					uploadItems.add(uploadData);
				}
				return uploadItems;
			}
			catch (System.Exception exception)
			{
				string message = JTextUtil.format("UploadMsgData failed for folder {0}, item {1} dragfolder {2}", new object[] { fileName, itemName, dragFolder });
				UploadFolderDataProvider.Log.log(Level.SEVERE, message, exception);
			}
			return uploadItems;
		}

		private static Logger Log;
	}
}
