/*
 * Supplies a drag-and-drop file backed by an Outlook item. On first need it asks the Outlook
 * connector to export the item, by entry id, to a local file and then opens streams on that file.
 * getFullPath runs the export once and caches the path. open relies on it and throws an
 * IOException when no path came back. disposeInternal closes the most recently opened stream and
 * tries to remove the exported file.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	using System;

	public class OutlookItemDnDFileProvider : com.daltedor.common.DnDFileProvider
	{
		private static java.util.logging.Logger Log;

		private string _entryID;

		private string _fullPath;

		private bool _initialized;

		private bool _isMessage;

		private com.daltedor.contentlibrary.ContentInputStream _stream;

		/// <summary>
		/// An Outlook item found by its entry id; a message is exported as .msg, any other item as
		/// its file. The drag folder chain is decoded and cleaned of backslashes per folder.
		/// </summary>
		public OutlookItemDnDFileProvider(string entryID, bool isMessage, string fileName, string dragFolder)
			: base(fileName, -1L, getFixedDragFolderChain(dragFolder))
		{
			_entryID = entryID;
			_isMessage = isMessage;
		}

		/// <summary>
		/// The regex pattern matches one backslash, so the path is split into folders. Each folder
		/// is URL-decoded, any backslash the decoding produced becomes a space, and the folders are
		/// joined again with backslashes; for example a%5Cb\c gives "a b\c".
		/// </summary>
		private static string getFixedDragFolderChain(string path)
		{
			string[] folders = java.lang.String.instancehelper_split(path, "\\\\");
			for (int i = 0; i < folders.Length; i++)
			{
				folders[i] = java.lang.String.instancehelper_replaceAll(com.daltedor.common.JFileUtil.decodeUrl(folders[i]), "\\\\", " ");
			}
			return com.daltedor.common.JTextUtil.join("\\", (object[])folders);
		}

		public override string getFullPath()
		{
			lock (this)
			{
				// The export runs at most once per instance. The flag is set even when the
				// connector returns no path, so a failed export is not retried and later calls
				// return an empty string.
				if (!_initialized)
				{
					string fullPath = (!_isMessage) ? com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().getFileAsFile(_entryID) : com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().getMessageAsFile(_entryID);
					_fullPath = fullPath;
					_initialized = true;
				}
			}
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(_fullPath))
			{
				return "";
			}
			return _fullPath;
		}

		static OutlookItemDnDFileProvider()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<OutlookItemDnDFileProvider>.Value.getName());
		}

		protected internal override void disposeInternal()
		{
			if (_stream != null)
			{
				com.daltedor.common.JContentLibraryUtils.closeInputStream(_stream);
				_stream = null;
			}
			com.daltedor.common.JFileUtil.try2RemoveFile(_fullPath);
		}

		public override com.daltedor.contentlibrary.ContentInputStream open()
		{
			try
			{
				// Triggers the export if it has not happened yet.
				getFullPath();
				lock (this)
				{
					if (com.daltedor.common.JTextUtil.IsNullOrEmpty(_fullPath))
						throw new java.io.IOException(com.daltedor.sharepoint.sidebar.SideBarMessages.FileDoesNotExist);
					// Each call returns a new stream; the latest one is kept so that dispose can close it.
					com.daltedor.contentlibrary.ContentInputStream stream = new com.daltedor.common.win32.FileContentInputStream(_fullPath);
					_stream = stream;
					return stream;
				}
			}
			catch (java.io.IOException)
			{
				throw;
			}
			catch (Exception ex)
			{
				string itemName = (!com.daltedor.common.JTextUtil.IsNullOrEmpty(_fullPath)) ? _fullPath : (dragFolderName + "\\" + _entryID);
				Log.severe("exception caught while getting content stream of " + itemName + ". " + java.lang.Throwable.instancehelper_getLocalizedMessage(ex));
				throw new java.io.IOException(com.daltedor.sharepoint.sidebar.SideBarMessages.FileDoesNotExist, ex);
			}
		}
	}
}
