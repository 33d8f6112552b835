/*
 * Records the Outlook items of an upload batch in a temporary text file and afterwards hands that
 * file, with the requested action flags, to the Outlook connector. The first UploadFileData item
 * that asks for marking or deletion opens the session by setting the action bits, the upload
 * method and the temp file writer. Each file or mail item whose upload continued then appends one
 * line. The batch-level onAfterUpload closes the writer and passes the file on, or only ends the
 * drag-and-drop when no writer exists.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	using System;

	public class ProcessItemsAfterUpload : com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter
	{
		private static java.util.logging.Logger Log;

		public const string SerializedFavoritesKey = "SerializedFavorites";

		/// <summary>
		/// Bit flags combined into _actions and passed to the connector; mark and delete together
		/// give 1 | 4 = 5.
		/// </summary>
		public const int PROCESS_ITEM_MARK = 1;

		public const int PROCESS_ITEM_MARK_PARENT = 2;

		public const int PROCESS_ITEM_DELETE = 4;

		private java.io.FileWriter _fileWriter;

		private java.io.File _file;

		private int _actions;

		private bool _sessionInitialized;

		private string _outlookContext;

		private Obvaro.SDK.UploadMethod _uploadMethod;

		public override Obvaro.SDK.UploadAction onBeforeUpload(Obvaro.SDK.IUploadItemData single)
		{
			// Only an UploadFileData item can open the session; other item types pass through
			// untouched.
			if (!_sessionInitialized && single is com.daltedor.sharepoint.sidebar.plugins.UploadFileData)
			{
				com.daltedor.sharepoint.sidebar.plugins.UploadFileData fileData = (com.daltedor.sharepoint.sidebar.plugins.UploadFileData)single;
				// Marking the item itself is turned off for uploads to a channel, and markParent
				// alone does not start a session.
				bool mark = fileData.markItemAsSavedWithObvaro(false) && single.UploadMethod != Obvaro.SDK.UploadMethod.DragDropToChannel;
				bool markParent = fileData.markItemAsSavedWithObvaro(true);
				bool delete = fileData.deleteItemAfterDnD();
				// The context comes from the item's OutlookUploadContext property, falling back to
				// the uploader's property bag, and is kept once it is non-empty.
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(_outlookContext))
				{
					_outlookContext = com.daltedor.common.JTextUtil.nullToEmpty(single["OutlookUploadContext"]);
				}
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(_outlookContext))
				{
					_outlookContext = (string)com.daltedor.common.JTextUtil.nullToEmpty(((com.daltedor.utils.PropertyBag)getFilesUploader()).getProperty("OutlookUploadContext"));
				}
				if (mark || delete)
				{
					try
					{
						// For example, mark and markParent without delete give 1 | 2 = 3.
						_actions = (mark ? PROCESS_ITEM_MARK : 0) | (delete ? PROCESS_ITEM_DELETE : 0) | (markParent ? PROCESS_ITEM_MARK_PARENT : 0);
						_file = java.io.File.createTempFile("obvaro.processitems.", ".txt");
						_fileWriter = new java.io.FileWriter(_file);
					}
					catch (java.io.IOException ex)
					{
						Log.severe("Exception caught in ProcessItemsAfterUpload.onBeforeUpload: " + ex.getMessage());
						// If the writer cannot be created, _fileWriter stays null and the batch
						// ends with finishDnDToObvaro only. The session is still flagged, so
						// later items do not try again.
						if (_file != null)
						{
							_file.delete();
						}
						_file = null;
					}
					// This is reached only when mark or delete applies, so earlier items without
					// them leave the session open for a later item. The first qualifying item's
					// upload method is kept for the whole batch.
					_sessionInitialized = true;
					_uploadMethod = single.UploadMethod;
				}
			}
			return Obvaro.SDK.UploadAction.Continue;
		}

		static ProcessItemsAfterUpload()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ProcessItemsAfterUpload>.Value.getName());
		}

		public ProcessItemsAfterUpload()
		{
		}

		public override int getPriority()
		{
			return -100;
		}

		public override void onAfterUpload(Obvaro.SDK.IUploadItemData single, Obvaro.SDK.UploadAction res)
		{
			if (res == Obvaro.SDK.UploadAction.Continue)
			{
				if (single is Obvaro.SDK.IUploadFileData || single is Obvaro.SDK.IUploadMailData)
				{
					if (_fileWriter != null)
					{
						// Uses the uploaded document when there is one, otherwise the destination
						// folder; either one is treated as a ContentNode.
						object document = (com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDocument(single) == null) ? ((object)com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(single)) : ((object)com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDocument(single));
						com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = getUICtx().getViewPart().getNavigationContent().getSiteConfiguration();
						if (siteConfiguration == null)
						{
							siteConfiguration = com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(((com.daltedor.contentlibrary.ContentNode)document).getUrl());
						}
						// If no site configuration comes from the view or from the node's URL, the
						// item is skipped and no line is written.
						if (siteConfiguration == null)
						{
							return;
						}
						com.daltedor.contentlibrary.ContentNode contentNode = (com.daltedor.contentlibrary.ContentNode)document;
						com.daltedor.sharepoint.view.ViewItem source = com.daltedor.sharepoint.view.ViewItem.createViewItem(contentNode, siteConfiguration);
						string serializedFavorite = ((com.daltedor.utils.IPropertiesBase)single.Properties).getString(SerializedFavoritesKey);
						java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
						try
						{
							// Each line holds the mail UniqueID or the file's local path, a
							// semicolon, and the favorite. The favorite is the serialized one from
							// the item's properties, or one built from the node and
							// Base64-encoded. Message data with an entry id adds a semicolon and
							// that id.
							stringBuilder.append((single is Obvaro.SDK.IUploadMailData) ? ((Obvaro.SDK.IUploadMailData)single).UniqueID : ((Obvaro.SDK.IUploadFileData)single).LocalPath);
							stringBuilder.append(";");
							stringBuilder.append((!com.daltedor.common.JTextUtil.notEmpty(serializedFavorite)) ? com.daltedor.sharepoint.sidebar.SiteHelper.toBase64(com.daltedor.sharepoint.sidebar.favorites.Favorite.create(source, false)) : serializedFavorite);
							if (single is UploadMsgData && com.daltedor.common.JTextUtil.notEmpty(((UploadMsgData)single).get_EntryId()))
							{
								stringBuilder.append(";");
								stringBuilder.append(((UploadMsgData)single).get_EntryId());
							}
							stringBuilder.append(com.daltedor.common.JTextUtil.NewLine);
							_fileWriter.write(stringBuilder.toString());
						}
						catch (Exception ex)
						{
							// A line that fails is logged and dropped, and the rest of the batch
							// still proceeds.
							Log.log(java.util.logging.Level.SEVERE, "ProcessItemsAfterUpload.onAfterUpload: failed to write line " + stringBuilder.toString(), ex);
						}
					}
				}
			}
		}

		public override void onAfterUpload(Obvaro.SDK.IWrappedList items, bool uploadCancelled)
		{
			// With no writer nothing was recorded, so the connector is only told that the
			// drag-and-drop ended.
			if (_fileWriter == null)
			{
				com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().finishDnDToObvaro(_outlookContext);
				return;
			}
			try
			{
				_fileWriter.close();
				_fileWriter = null;
			}
			catch (Exception ex)
			{
				Log.log(java.util.logging.Level.SEVERE, "", ex);
			}
			finally
			{
				// Runs even when closing fails. It hands the connector the file path, the action
				// bits, the context and whether the upload was a folder drag-and-drop.
				com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().processItemsAfterDnDToObvaro(_file.getAbsolutePath(), _actions, _outlookContext, _uploadMethod == Obvaro.SDK.UploadMethod.DragDropFolder);
			}
		}
	}
}
