/*
 * Uploads a batch of local files into a content library folder through a chain of pluggable
 * handlers. Handlers are kept in ascending priority order and get batch hooks first, then before
 * and after hooks around each file, with after hooks called in reverse for only the handlers
 * reached. Each file goes to the first handler that can take it as a custom uploader, or else to
 * this class. This class opens a progress-reporting stream and runs the library upload or update
 * in a child job. Failures become UploadOperationFailedException, and a warning dialog can let the
 * user continue, continue silently for the rest, or stop.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.@internal;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.utils;
using Obvaro.SDK;
using java.io;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.jface.dialogs;
using IKVM.Attributes;
using Logger = java.util.logging.Logger;
using Level = java.util.logging.Level;

namespace com.daltedor.sharepoint.sidebar.services
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UploadFileData$FileUploaderOverride" })]
	public class FilesUploader : PropertyBag, UploadFileData.FileUploaderOverride
	{
		private static Logger Log = Logger.getLogger(typeof(FilesUploader).FullName);
		// Property key set on each uploaded item to "true" for a new document or "false" for an
		// update of an existing one.
		public static string IsNewUpload = "IsNewUpload";
		public static string IsBackgroundUpload = "IsBackgroundUpload";
		private const int YesNoAll = 0;
		private const int OverwriteExistingFile = 1;
		private readonly Folder _folder;
		private readonly com.daltedor.sharepoint.view.ViewItem _folderItem;
		private readonly UIOperationContext _uiOperationCtx;
		// Number of files shown as the total in progress text. It starts as the count given to the
		// constructor and grows when batch handlers add items to the list.
		private int _filesNum;
		// Handlers sorted by ascending priority. Equal priorities keep their registration order.
		private List _handlers;
		// Holds only items whose upload returned a document, in completion order.
		private readonly List _uploadedItemsData;
		// Zero-based count of uploadFile calls over the uploader's whole life, not per batch.
		private int _curFileNumber;
		// Set when the user picks dialog button 0, so later recoverable failures continue without
		// asking again.
		private bool _ignoreFutureFailures;
		// When false, every failure except a pending-approval one is rethrown from
		// uploadFailureHandler instead of offering the dialog.
		private readonly bool _tryToRecoverFromFailures;
		// Stays null until an upload fails with the PendingForApproval error code.
		private Boolean _pendingForApproval;

		/// <exception cref="T:java.lang.Throwable"/>
		[LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			103,
			110
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual bool upload(List fileList, IProgressMonitor progressMonitor)
		{
			// The list is copied into a WrappedList so the batch hooks can add or remove items
			// before the per-file loop reads it.
			WrappedList wrappedList = new WrappedList();
			wrappedList.GetJavaWrappedList().addAll((Collection)fileList);
			return this.upload(wrappedList, progressMonitor);
		}

		[LineNumberTable(216)]
		public virtual Document[] getUploadedItems()
		{
			// Only items that were uploaded successfully are included.
			return UploadFilesAdapter.getDocuments(this.getUploadedItemsData());
		}

		[LineNumberTable(221)]
		public virtual IUploadItemData[] getUploadedItemsData()
		{
			return (IUploadItemData[])(object)(object[])this._uploadedItemsData.toArray((object[])new IUploadItemData[0]);
		}

		[LineNumberTable(431)]
		public virtual Boolean hasFilesPendingForApproval()
		{
			return this._pendingForApproval;
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			161,
			68,
			137,
			104,
			114,
			104,
			120,
			104,
			104,
			108,
			107,
			127,
			7
		})]
		public FilesUploader(
			UIOperationContext ctx,
			com.daltedor.sharepoint.view.ViewItem folder,
			int filesNum,
			bool recover)
		{
			// Handlers are registered last because registerHandler calls init on each handler,
			// which reads the operation context set here.
			this._uiOperationCtx = ctx;
			// The view item's content node must be a Folder, or the cast throws. That folder is
			// the default destination for items that have none.
			this._folder = (Folder)folder.getContentNode();
			this._folderItem = folder;
			// Math.max keeps the initial capacity valid when filesNum is zero or negative.
			this._uploadedItemsData = (List)new ArrayList(Math.max(1, filesNum));
			this._filesNum = filesNum;
			this._tryToRecoverFromFailures = recover;
			this._handlers = (List)new ArrayList();
			// With more than one announced file, handlers are initialised in multi-file mode.
			this.registerHandlers(filesNum > 1);
			Log.fine(JTextUtil.format("Created file uploader for folder", new object[1]
			{
				folder.getFullUrl()
			}));
		}

		public FilesUploader(
			UIOperationContext ctx,
			com.daltedor.sharepoint.view.ViewItem folder,
			int filesNum)
			: this(ctx, folder, filesNum, false)
		{
		}

		public virtual com.daltedor.sharepoint.view.ViewItem getTargetFolder()
		{
			return this._folderItem;
		}

		// Default update path used by UploadJob when an existing document is overwritten. It
		// passes the stream and change comment to the folder's library.
		[LineNumberTable(367)]
		public virtual Document updateDocument(
			UploadFileData fileData,
			Folder folder,
			Document doc,
			ContentInputStream input,
			string comment)
		{
			return ((ContentNode)folder).getLibrary().updateDocument(doc, input, comment);
		}

		// Default creation path used by UploadJob for new documents. createNewName asks the
		// library to pick a different name when the chosen one is taken.
		[LineNumberTable(new byte[]
		{
			159,
			49,
			65,
			68
		})]
		public virtual Document uploadDocument(
			UploadFileData fileData,
			Folder folder,
			string name,
			ContentType ct,
			ContentInputStream input,
			bool createNewName)
		{
			return ((ContentNode)folder).getLibrary().uploadDocument(folder, name, ct, input, createNewName);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			129,
			67,
			105,
			105,
			105,
			105,
			105,
			105,
			105,
			105,
			231,
			56,
			250,
			73,
			113,
			123,
			42,
			137
		})]
		private void registerHandlers(bool isMulti)
		{
			// The built-in handlers are registered before extension handlers. Their relative order
			// only matters among handlers of equal priority, because registerHandler sorts by
			// priority.
			Iterator adapters = JColl.collect((object[])new UploadFilesAdapter[8]
			{
		(UploadFilesAdapter) new CheckLimitOfUploadedItems(),
		(UploadFilesAdapter) new CreateFoldersChain(),
		(UploadFilesAdapter) new MoveWithoutMetadata(),
		(UploadFilesAdapter) new UpdateMetadata(),
		(UploadFilesAdapter) new ChooseOverrideBehavior(),
		(UploadFilesAdapter) new ChooseContentType(),
		(UploadFilesAdapter) new ChooseContentTypeEx(),
		(UploadFilesAdapter) new CheckoutExistingBeforeUpload()
				}).iterator();
			while (adapters.hasNext())
			{
				IUploadOperationHandler uploadFilesAdapter2 = (IUploadOperationHandler)adapters.next();
				this.registerHandler(uploadFilesAdapter2, isMulti);
			}
			Iterator extensionHandlers = ExtensionsHelper.createUploadOperationHandlers().iterator();
			while (extensionHandlers.hasNext())
			{
				IUploadOperationHandler uploadOperationHandler = (IUploadOperationHandler)extensionHandlers.next();
				this.registerHandler(uploadOperationHandler, isMulti);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			161,
			67,
			101,
			127,
			2,
			3,
			211,
			105,
			109,
			110,
			130,
			104,
			130,
			110,
			122
		})]
		public virtual void registerHandler(IUploadOperationHandler handler, bool isMulti)
		{
			int index;
			// Finds the first handler with a strictly higher priority. For existing priorities 0,
			// 0, 5, a new priority-0 handler goes at index 2, after the other zeros.
			for (index = 0; index < this._handlers.size() && this.getPriority((IUploadOperationHandler)this._handlers.get(index)) <= this.getPriority(handler); ++index)
				;
			// Handlers with the extended init interface receive this uploader before they decide
			// through isEnabled whether to take part. All other handlers take part only when
			// enterprise content is shown.
			if (handler is FilesUploader.IUploadOperationInitEx)
			{
				((FilesUploader.IUploadOperationInitEx)handler).setFilesUploader(this);
				if (!((FilesUploader.IUploadOperationInitEx)handler).isEnabled())
					return;
			}
			else if (!JUIUtil.showEnterpriseContent())
				return;
			this._handlers.add(index, handler);
			// init runs only for handlers that were actually added.
			handler.init(this._uiOperationCtx.getViewPart().getISidebarImpl(), isMulti);
		}

		// Handlers without a priority interface count as priority 0.
		[LineNumberTable(new byte[]
		{
			159,
			43,
			162,
			105,
			111
		})]
		private int getPriority(IUploadOperationHandler handler) => handler is UploadFileData.UploadFilesHandlerPriority ? ((UploadFileData.UploadFilesHandlerPriority)handler).getPriority() : 0;

		/// <exception cref="T:java.lang.Throwable"/>
		[LineNumberTable(new byte[]
		{
			159,
			103,
			66,
			136,
			118,
			105,
			13,
			201,
			131,
			137,
			105,
			117,
			106,
			110,
			112,
			127,
			20,
			105,
			103,
			243,
			54,
			252,
			77,
			124,
			100,
			134,
			159,
			19,
			99,
			100,
			106,
			106,
			106,
			151,
			236,
			51,
			237,
			81,
			105,
			58,
			172,
			121,
			138,
			159,
			4,
			99,
			247,
			58,
			237,
			73
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual bool upload(WrappedList wrappedList, IProgressMonitor progressMonitor)
		{
			// Items without a destination get the uploader's folder, so handlers see a destination
			// from the first hook on.
			List list = wrappedList.GetJavaWrappedList();
			Iterator items = list.iterator();
			while (items.hasNext())
			{
				IUploadItemData uploadItemData = (IUploadItemData)items.next();
				if (UploadFilesAdapter.getDestinationFolder(uploadItemData) == null)
					UploadFilesAdapter.setDestinationFolder(uploadItemData, this._folder);
			}
			bool stopped = false;
			int calledCount;
			// Batch hooks stop at the first handler whose onBeforeUpload returns false. calledCount
			// ends one past the last handler called, so only those handlers get onAfterUpload.
			for (calledCount = 0; calledCount < this._handlers.size() && !stopped; ++calledCount)
			{
				int count = wrappedList.Count;
				IUploadOperationHandler uploadOperationHandler = (IUploadOperationHandler)this._handlers.get(calledCount);
				if (uploadOperationHandler is UploadFileData.UploadFilesHnadlerProgressMonitor)
					((UploadFileData.UploadFilesHnadlerProgressMonitor)uploadOperationHandler).setProgressMonitor(progressMonitor);
				bool flag2 = !uploadOperationHandler.onBeforeUpload((IWrappedList)wrappedList);
				stopped = flag2;
				Log.fine(JTextUtil.format("{0}.onBeforeUpload(wrappedList) = {1}", new object[2]
				{
					Object.instancehelper_getClass(uploadOperationHandler).getName(),
					Boolean.valueOf(stopped)
				}));
				// Items added by a handler raise the total shown in progress text. Removals never
				// lower it.
				int newCount = wrappedList.Count;
				if (newCount > count)
					this._filesNum += newCount - count;
			}
			Iterator files = list.iterator();
			while (files.hasNext())
			{
				IUploadItemData fileData = (IUploadItemData)files.next();
				if (stopped)
					break;
				try
				{
					// Stops the batch when a file's upload returns Cancel or the progress monitor
					// was cancelled after that file.
					stopped = !(this.uploadNextDocument(fileData, progressMonitor) && (progressMonitor == null || !progressMonitor.isCanceled()));
				}
				catch (UploadOperationFailedException ex)
				{
					UploadOperationFailedException operationFailedException = ex;
					int renameAttempted = 0;
					// A rename is taken to have happened when the uploaded file's name no longer
					// ends with the extension of the intended destination name. Without a
					// destination name it counts as no rename.
					string destinationName = fileData.DestinationName;
					if (JTextUtil.notEmpty(destinationName))
					{
						string fileExtension = JFileUtil.getFileExtension(destinationName);
						renameAttempted = !operationFailedException.getUploadedFile().EndsWith(fileExtension, System.StringComparison.Ordinal) ? 1 : 0;
					}
					// The failure handler either lets the loop go on to the next file or stops it,
					// or it rethrows.
					stopped = this.uploadFailureHandler(operationFailedException, renameAttempted != 0);
				}
			}
			// Only handlers whose batch onBeforeUpload ran get onAfterUpload, innermost first,
			// together with whether the batch stopped.
			for (int index = calledCount - 1; index >= 0; --index)
				((IUploadOperationHandler)this._handlers.get(index)).onAfterUpload((IWrappedList)wrappedList, stopped);
			// Every UploadFileData in the list is disposed, whether or not it was uploaded. A
			// dispose failure is logged so the remaining items are still disposed.
			Iterator disposables = list.iterator();
			while (disposables.hasNext())
			{
				IUploadItemData uploadItemData = (IUploadItemData)disposables.next();
				if (uploadItemData is UploadFileData)
				{
					try
					{
						((UploadFileData)uploadItemData).dispose();
					}
					catch (System.Exception ex)
					{
						System.Exception exception = ex;
						FilesUploader.Log.log(Level.SEVERE, "", exception);
					}
				}
			}
			// True means the batch was stopped early, by a handler, a cancelled file, the monitor
			// or the failure dialog.
			return stopped;
		}

		/// <exception cref="T:java.lang.Throwable"/>
		[LineNumberTable(new byte[]
		{
			159,
			86,
			130,
			105,
			141,
			135,
			101,
			115,
			105,
			255,
			14,
			61,
			254,
			70,
			105,
			117,
			100,
			137,
			104,
			104,
			142,
			191,
			0,
			103,
			116,
			106,
			255,
			11,
			61,
			233,
			70
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual bool uploadNextDocument(IUploadItemData fileData, IProgressMonitor progressMonitor)
		{
			// Single-file callers may skip the batch method, so the default destination is also
			// applied here.
			if (UploadFilesAdapter.getDestinationFolder(fileData) == null)
				UploadFilesAdapter.setDestinationFolder(fileData, this._folder);
			UploadAction uploadAction = UploadAction.Continue;
			int index;
			// Stops at the first handler that returns anything other than Continue. index then
			// ends one past the last handler called.
			for (index = 0; index < this._handlers.size() && uploadAction == UploadAction.Continue; ++index)
			{
				IUploadOperationHandler uploadOperationHandler = (IUploadOperationHandler)this._handlers.get(index);
				uploadAction = uploadOperationHandler.onBeforeUpload(fileData);
				Log.fine(JTextUtil.format("{0}.onBeforeUpload(fileData) = {1}", new object[2]
				{
					Object.instancehelper_getClass(uploadOperationHandler).getName(),
					uploadAction
				}));
			}
			if (uploadAction == UploadAction.Continue)
			{
				// The item must be an UploadFileData, or the cast throws.
				Document document = this.getCustomUploader(fileData).uploadFile((UploadFileData)fileData, progressMonitor);
				if (document == null)
				{
					// A null document means the provider was disposed or the child job was
					// cancelled. Either way the file counts as cancelled.
					uploadAction = UploadAction.Cancel;
				}
				else
				{
					UploadFilesAdapter.setDocument(fileData, document);
					fileData.IsUploaded = true;
					this._uploadedItemsData.add(fileData);
				}
				Log.fine(JTextUtil.format("After file upload. res = ", new object[1]
				{
					uploadAction
				}));
			}
			// After hooks run in reverse for the same handlers whose before hook ran, with the
			// final action.
			for (--index; index >= 0; --index)
			{
				IUploadOperationHandler uploadOperationHandler = (IUploadOperationHandler)this._handlers.get(index);
				uploadOperationHandler.onAfterUpload(fileData, uploadAction);
				Log.fine(JTextUtil.format("{0}.onAfterUpload(fileData)", new object[1]
				{
					Object.instancehelper_getClass(uploadOperationHandler).getName()
				}));
			}
			// Only Cancel reports failure. An action that merely skipped this file still lets the
			// batch continue.
			return uploadAction != UploadAction.Cancel;
		}

		[LineNumberTable(new byte[]
		{
			159,
			41,
			129,
			67,
			110,
			109,
			163,
			105,
			103,
			105,
			131,
			104,
			100,
			103,
			127,
			0,
			104,
			51,
			135,
			109,
			143,
			113
		})]
		private bool uploadFailureHandler(UploadOperationFailedException ex, bool renameAttempted)
		{
			// A pending-approval error never stops the batch or shows the dialog. It only records
			// the flag, which is taken from the rename test.
			if ((object)ContentLibraryException.getErrorCode((Exception)ex) == (object)ContentLibraryError.PendingForApproval)
			{
				this._pendingForApproval = Boolean.valueOf(renameAttempted);
				return false;
			}
			// Without recovery the original exception propagates out of upload.
			if (!this._tryToRecoverFromFailures)
				Utils.rethrow((Exception)ex);
			// Returning false means "do not stop", so the loop moves on to the next file.
			if (this._ignoreFutureFailures)
				return false;
			string message = ((Throwable)ex).getMessage();
			if (message == null)
				message = "";
			string error = JTextUtil.format(SideBarMessages.FileUploadFailureRecovery, new object[2]
			{
		ex.getUploadedFile(),
		message
			});
			// The dialog is opened on the UI thread through syncExec, and its result comes back
			// through the one-element array.
			ImprovedMessageDialog r = JUIUtil.getMsgDialog(SideBarMessages.UploadDocumentsTitle, error, MessageDialog.WARNING, JUIUtil.YesAllYesNoStrings, 0, this._uiOperationCtx.getShell(), 2);
			// Index 2 is the result if the runnable never stores one, so the batch then stops.
			int[] retCode = new int[1]{ 2 };
			JUIUtil.syncExec((Runnable)new FilesUploader.OpenDialogRunnable(retCode, r));
			// Button 0 continues and suppresses later dialogs. Button 2 stops. Any other index
			// continues this time only.
			this._ignoreFutureFailures = retCode[0] == 0;
			return retCode[0] == 2;
		}

		[LineNumberTable(new byte[]
		{
			159,
			77,
			66,
			123,
			119,
			8,
			169
		})]
		private UploadFileData.FileUploaderOverride getCustomUploader(
			IUploadItemData fileData)
		{
			// The first handler in priority order that overrides uploading and accepts the item
			// does the upload.
			Iterator handlers = this._handlers.iterator();
			while (handlers.hasNext())
			{
				IUploadOperationHandler uploadOperationHandler = (IUploadOperationHandler)handlers.next();
				if (uploadOperationHandler is UploadFileData.FileUploaderOverride && ((UploadFileData.FileUploaderOverride)uploadOperationHandler).canUpload(fileData))
					return (UploadFileData.FileUploaderOverride)uploadOperationHandler;
			}
			// Fallback uploader. Its canUpload accepts every item.
			return (UploadFileData.FileUploaderOverride)this;
		}

		private bool documentAlreadyUploaded(List uploadedItems, string docName)
		{
			// Every element must be a Document, or the cast throws. Names are compared exactly,
			// including case.
			Iterator documents = uploadedItems.iterator();
			while (documents.hasNext())
			{
				Document document = (Document)documents.next();
				if (((ContentNode)document).getName().Equals(docName))
					return true;
			}
			return false;
		}

		public virtual bool canUpload(IUploadItemData fileData)
		{
			return true;
		}

		/// <exception cref="T:java.lang.Throwable"/>
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual Document uploadFile(UploadFileData fileData, IProgressMonitor monitor)
		{
			// _curFileNumber counts every uploadFile call on this uploader from zero; the text
			// shows it plus one. totalFiles follows fileNumber when more files arrive than
			// announced: with _filesNum 2 and fileNumber 4, totalFiles is 5.
			int fileNumber = this._curFileNumber++;
			// Takes the larger of the announced total and this file's position. The file must also
			// be an UploadFileData.
			int totalFiles = Math.max(this._filesNum, fileNumber + 1);
			Folder destination = UploadFilesAdapter.getDestinationFolder(fileData);
			DnDFileProvider fileProvider;
			try
			{
				// Provider failures are wrapped with the destination name, so uploadFailureHandler
				// can report them like upload errors.
				fileProvider = fileData.getFileProvider(((ContentNode)this._folder).getLibrary());
			}
			catch (FileProviderFailedException ex)
			{
				string message = ((Throwable)ex).getMessage();
				string destinationName = fileData.DestinationName;
				throw new UploadOperationFailedException(message, destinationName, (Exception)ex);
			}
			// A disposed or missing provider is treated as cancelled, not as an error.
			if (JUIUtil.isDisposedOrNull((Disposable)fileProvider))
				return null;
			// The destination folder turns the requested name into one it accepts, and that name
			// is used for both the progress text and the upload.
			string legalName = destination.createLegalName(fileData.DestinationName);
			((ContentNode)destination).getPath();
			string taskName;
			// With more than one file, the text includes "n of total". A single upload uses the
			// shorter message.
			if (this._filesNum > 1)
			{
				taskName = JTextUtil.format(SideBarMessages.FileUpload, new object[4]
				{
					legalName,
					((ContentNode)destination).getName(),
					Integer.valueOf(fileNumber + 1),
					Integer.valueOf(totalFiles)
				});
				LogUtils.LogMethodInfo(Log, "library.uploadFile", new object[4]
				{
					legalName,
					((ContentNode)destination).getName(),
					Integer.valueOf(fileNumber + 1),
					Integer.valueOf(totalFiles)
				});
			}
			else
			{
				taskName = JTextUtil.format(SideBarMessages.FileSingleUpload, new object[2]
				{
					legalName,
					((ContentNode)destination).getName()
				});
				LogUtils.LogMethodInfo(Log, "library.uploadFile", new object[2]
				{
					legalName,
					((ContentNode)destination).getName()
				});
			}
			// Overwrites only when the target exists and the item asks for it. Otherwise a new
			// document is created, with an alternative name when the target exists or a folder was
			// dropped.
			bool updateExisting = UploadFilesAdapter.exists(fileData) && fileData.OverwriteAction == OverwriteAction.OverwriteExisting;
			bool createNewName = fileData.UploadMethod == UploadMethod.DragDropFolder || UploadFilesAdapter.exists(fileData);
			Document document = null;
			// The job writes the stream size and result document into these one-element arrays, so
			// they can be read after it returns.
			long[] streamSize = new long[1];
			try
			{
				JContentLibraryUtils.throwsContentLibraryException();
				Document[] result = new Document[1];
				JUIUtil.execChildJob(monitor, (SecondJob)new FilesUploader.UploadJob(this, fileProvider, monitor, taskName, streamSize, updateExisting, fileData, result, destination, legalName, createNewName));
				document = result[0];
			}
			catch (OperationCanceledException)
			{
				// The job's document is only read after the job returns, so a cancelled job ends
				// with null here.
				if (document == null)
					return null;
			}
			catch (ContentLibraryException ex)
			{
				// An empty library message is replaced by the generic incomplete-upload text
				// naming the file.
				string message = !JTextUtil.notEmpty(Throwable.instancehelper_getMessage(ex)) ? JTextUtil.format(SideBarMessages.FileUploadIncomplete, new object[1]
				{
					fileProvider.fileName
				}) : Throwable.instancehelper_getMessage(ex);
				string fileName = fileProvider.fileName;
				throw new UploadOperationFailedException(message, fileName, ex);
			}
			catch (System.Exception ex)
			{
				if (ExceptionUtils.isWebException(ex) || ExceptionUtils.isIOException(ex))
				{
					string message = "";
					// The large-file hint is added only when the site flags large uploads as
					// abortable and the stream was at least 10,000,000 bytes. If the stream never
					// opened, the size stays 0 and no hint is added.
					if (((IPropertiesBase)((ContentNode)this._folder).getSite()).isTrue("site.MayAbortLargeFileUploads") && streamSize[0] >= 10000000L)
						message = SideBarMessages.BigFileUploadHelpMessage;
					message = JTextUtil.getMoreDetails(ex, message);
					string fileName = fileProvider.fileName;
					throw new UploadOperationFailedException(message, fileName, ex);
				}
				// Errors that are neither web nor I/O errors propagate unwrapped.
				Utils.rethrow(ex);
			}
			// A job that finished without a document is reported as an incomplete upload.
			if (document == null)
			{
				string message = JTextUtil.format(SideBarMessages.FileUploadIncomplete, new object[1]
				{
					fileProvider.fileName
				});
				string fileName = fileProvider.fileName;
				throw new UploadOperationFailedException(message, fileName);
			}
			fileData.setString(IsNewUpload, Boolean.toString(!updateExisting));
			return document;
		}

		[LineNumberTable(new byte[]
		{
			159,
			48,
			130,
			116,
			107,
			123,
			147,
			159,
			21,
			99,
			155,
			99,
			110,
			40,
			102,
			41,
			172,
			99
		})]
		private ContentInputStream openStream(
			DnDFileProvider localPath,
			IProgressMonitor monitor,
			string taskName)
		{
			try
			{
				// The stream reports read progress to the monitor under the escaped task name.
				ProgressiveInputStream progressiveInputStream = new ProgressiveInputStream(localPath.open(), monitor, JTextUtil.escapeUI(taskName));
				// A size of -1 means the length is unknown. The stream is closed before failing,
				// so no handle stays open.
				if (((ContentInputStream)progressiveInputStream).getSize() == -1L)
				{
					string message = JTextUtil.format(SideBarMessages.FileUploadIncomplete, new object[1]
					{
			localPath.fileName
					});
					string fileName = localPath.fileName;
					JContentLibraryUtils.closeInputStream((ContentInputStream)progressiveInputStream);
					throw new UploadOperationFailedException(message, fileName);
				}
				return (ContentInputStream)progressiveInputStream;
			}
			catch (IOException ex)
			{
				IOException ioException = ex;
				string readableMessage = JTextUtil.getReadableMessage((Exception)ioException);
				string fileName = localPath.fileName;
				IOException cause = ioException;
				throw new UploadOperationFailedException(readableMessage, fileName, (Exception)cause);
			}
			catch (ContentIOException ex)
			{
				ContentIOException ioException = ex;
				string message = JTextUtil.format(SideBarMessages.UploadIOError, new object[1]
				{
			localPath.fileName
				});
				string fileName = localPath.fileName;
				ContentIOException cause = ioException;
				throw new UploadOperationFailedException(message, fileName, cause);
			}
			catch (DnDFileProviderException ex)
			{
				DnDFileProviderException fileProviderException = ex;
				string message = ((Throwable)fileProviderException).getMessage();
				string fileName = localPath.fileName;
				DnDFileProviderException cause = fileProviderException;
				throw new UploadOperationFailedException(message, fileName, (Exception)cause);
			}
		}

		// Child job that opens the stream and creates or overwrites the document, passing its
		// outcome back through the shared arrays.
		internal class UploadJob : SecondJob
		{
			private readonly FilesUploader _uploader;
			private readonly DnDFileProvider _fileProvider;
			private readonly IProgressMonitor _monitor;
			private readonly string _taskName;
			private readonly long[] _streamSize;
			private readonly bool _updateExisting;
			private readonly UploadFileData _fileData;
			private readonly Document[] _result;
			private readonly Folder _destination;
			private readonly string _name;
			private readonly bool _createNewName;

			internal UploadJob(
				FilesUploader uploader,
				DnDFileProvider fileProvider,
				IProgressMonitor monitor,
				string taskName,
				long[] streamSize,
				bool updateExisting,
				UploadFileData fileData,
				Document[] result,
				Folder destination,
				string name,
				bool createNewName)
			{
				this._uploader = uploader;
				this._fileProvider = fileProvider;
				this._monitor = monitor;
				this._taskName = taskName;
				this._streamSize = streamSize;
				this._updateExisting = updateExisting;
				this._fileData = fileData;
				this._result = result;
				this._destination = destination;
				this._name = name;
				this._createNewName = createNewName;
			}

			/// <exception cref="T:java.lang.Throwable"/>
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void run()
			{
				ContentInputStream input = null;
				try
				{
					input = this._uploader.openStream(this._fileProvider, this._monitor, this._taskName);
					// The size is recorded before the library call, so uploadFile can still use it
					// for the large-file hint if the upload then fails.
					this._streamSize[0] = input.getSize();
					if (this._updateExisting)
					{
						MetaDataValue changeComment = UploadFilesAdapter.getMetaDataValue(this._fileData, "CHANGE_COMMENT");
						// The change comment comes from the item's CHANGE_COMMENT metadata, and is
						// null when that metadata is absent.
						string comment = changeComment == null ? null : changeComment.Value;
						// Overwrite targets the existing document already attached to the item.
						this._result[0] = this._uploader.updateDocument(this._fileData, this._destination, UploadFilesAdapter.getDocument(this._fileData), input, comment);
					}
					else
					{
						this._result[0] = this._uploader.uploadDocument(this._fileData, this._destination, this._name, UploadFilesAdapter.getContentType(this._fileData), input, this._createNewName);
					}
				}
				finally
				{
					// The stream is closed whether the library call succeeds or throws.
					JContentLibraryUtils.closeInputStream(input);
				}
			}
		}

		// Opens a dialog where syncExec runs it and stores the pressed button's index in the
		// caller's array.
		internal class OpenDialogRunnable : Object, Runnable
		{
			private readonly int[] _returnCode;
			private readonly MessageDialog _dialog;

			internal OpenDialogRunnable(int[] returnCode, MessageDialog dialog)
			{
				this._returnCode = returnCode;
				this._dialog = dialog;
			}

			public virtual void run()
			{
				this._returnCode[0] = this._dialog.open();
			}
		}

		// Lets a handler reach the uploader that registers it and decide whether to be registered
		// at all. setFilesUploader is called before isEnabled.
		public interface IUploadOperationInitEx
		{
			void setFilesUploader(FilesUploader fu);

			FilesUploader getFilesUploader();

			bool isEnabled();
		}
	}
}
