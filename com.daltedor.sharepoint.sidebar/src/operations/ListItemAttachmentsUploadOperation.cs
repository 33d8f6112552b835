/*
 * Uploads a list of files as attachments to one SharePoint list item as a sidebar background
 * operation, then reports the result. run walks _filesToUpload in order. It skips restricted mail
 * items and any mail shortcuts the user declines, streams each remaining file into the item's
 * attachments field, and counts successes in _uploadedCount. The UI callbacks share that counter:
 * onUIFinally shows a success tip only when at least one file went up, and uploadAllSucceeded
 * compares it with the list size to pick full or partial wording. Failures are wrapped in
 * UploadOperationFailedException carrying the file name, which onUIError turns into a user
 * message; a RefreshOperation is chained afterwards.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	[global::IKVM.Attributes.Implements(new System.String[]{"com.daltedor.common.IPollFinish", "com.daltedor.sharepoint.sidebar.operations.ISidebarUploadOperation"})]
	public class ListItemAttachmentsUploadOperation : global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation, global::com.daltedor.common.IPollFinish, global::com.daltedor.sharepoint.sidebar.operations.ISidebarUploadOperation
	{
		// Class-wide logger, named after this class in the static constructor; onUIError writes
		// each failure to it at severe level.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		
		// Maximum length passed to JFileUtil.shortenFileName for both the item name and the file
		// name in the success tip.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int FILE_NAME_MAX_LENGTH;
		
		// Display delay handed to SidebarMessageUtil.showToolbarMessage for the success tip.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int TOOLTIP_DELAY_TIMEOUT;
		
		// Items to upload, in upload order. The list is kept as passed in, so changes the caller
		// makes to it later are seen here.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
		private global::java.util.List _filesToUpload;
		
		private global::com.daltedor.sharepoint.view.CustomListItemViewItem _targetItem;
		
		// Number of files whose addAttachment call returned normally. Skipped items never increase
		// it, so it can stay below the list size even when the operation succeeds.
		private int _uploadedCount;
		
		private static global::ikvm.@internal.CallerID callerID;
		
		// Builds the operation title from the target item's name and passes it with the sidebar
		// and fixed flags to the base constructor, then stores the target and file list and resets
		// the counter.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Lcom/daltedor/sharepoint/view/CustomListItemViewItem;Ljava/util/List<LObvaro/SDK/IUploadItemData;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 66, 255, 7, 56, 105, 236, 
72, 104, 104, 104 })]
		public ListItemAttachmentsUploadOperation(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.sharepoint.view.CustomListItemViewItem targetItem, global::java.util.List list)
			: base(global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.UploadingAttachmentToItemOperationName, new object[]{(System.Object) ((global::com.daltedor.sharepoint.view.ViewItem) targetItem).getName()}), sidebar, 8, true, true)
		{
			this.FILE_NAME_MAX_LENGTH = 20;
			this.TOOLTIP_DELAY_TIMEOUT = 5000;
			this._filesToUpload = list;
			this._targetItem = targetItem;
			this._uploadedCount = 0;
		}
		
		// Builds the success message for the toolbar tip and shows it in the success color.
		// Example: with 3 files of which 2 were uploaded, the partial message gets 2, 3 and the
		// shortened item name.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 99, 98, 148, 103, 111, 127, 0, 
159, 0, 105, 159, 12, 191, 24, 121 })]
		internal virtual void showBalloonTipOnAttachmentsUpload()
		{
			System.String shortenedDestinationName = global::com.daltedor.common.JFileUtil.shortenFileName(((global::com.daltedor.sharepoint.view.ViewItem)this._targetItem).getName(), this.FILE_NAME_MAX_LENGTH);
			System.String msg = "";
			// A single-file list always gets the single-file wording. The caller only gets here
			// when _uploadedCount is above zero, so that one file was uploaded.
			if (this._filesToUpload.size() == 1)
			{
				System.String shortenedFileName = global::com.daltedor.common.JFileUtil.shortenFileName(((global::Obvaro.SDK.IUploadItemData)this._filesToUpload.get(0)).DestinationName, this.FILE_NAME_MAX_LENGTH);
				msg = global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.SingleAttachmentUploadedSuccessfully, new object[]{(System.Object) shortenedFileName, (System.Object) shortenedDestinationName});
			}
			else
			{
				// With several files, the full-success wording needs both base success and every
				// listed file counted. Skipped mail items make the partial wording appear even on
				// a successful run.
				if (this.uploadAllSucceeded())
				{
					msg = global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.MultiAttachmentsUploadedSuccessfully, new object[]{(global::java.lang.Integer) global::java.lang.Integer.valueOf(this._filesToUpload.size()), (System.Object) shortenedDestinationName});
				}
				else
				{
					msg = global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.MultiAttachmentsUploadedPartially, new object[]{(global::java.lang.Integer) global::java.lang.Integer.valueOf(this._uploadedCount), (global::java.lang.Integer) global::java.lang.Integer.valueOf(this._filesToUpload.size()), (System.Object) shortenedDestinationName});
				}
			}
			global::com.daltedor.sharepoint.sidebar.SidebarMessageUtil.showToolbarMessage(((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation)this)._sidebar, msg, this.TOOLTIP_DELAY_TIMEOUT, global::com.daltedor.common.FabricColors.Success);
		}
		
		// True only when the base operation reports success and the upload count equals the list
		// size. An empty list that finished successfully also yields true, since 0 equals 0.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(168)]
		public virtual bool uploadAllSucceeded()
		{
			if (((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation)this).isSuccess() && this._uploadedCount == this._filesToUpload.size())
				return true;
			return false;
		}
		// Creates the logger once per class, using this class's name and its caller identity.
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 135, 26 })]
		static ListItemAttachmentsUploadOperation()
		{
			ListItemAttachmentsUploadOperation.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<ListItemAttachmentsUploadOperation>.Value.getName(), ListItemAttachmentsUploadOperation.getCallerID());
		}
		
		// Worker-side body: checks that the target item has an attachments field, then uploads
		// each item in list order. It also records the parent location in recent-location history
		// when something was uploaded.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 66, 103, 119, 100, 110, 53, 
135, 178, 126, 135, 108, 104, 110, 134, 
117, 110, 115, 124, 154, 234, 69, 105, 
117, 106, 110, 63, 5, 168, 102, 117, 
255, 9, 79, 104, 248, 50, 99, 106, 
127, 2, 119, 246, 73, 104, 230, 56, 
99, 106, 122, 106, 191, 0, 104, 36, 
69, 232, 22, 236, 109, 119, 118 })]
		[global::IKVM.Attributes.Throws(new System.String[]{"java.lang.Throwable"})]
		protected internal override void run()
		{
			base.run();
			// The attachments field is taken once and reused for every file, so all uploads go
			// into the same value object.
			global::com.daltedor.contentlibrary.metadata.Field field = this._targetItem.getMetadata().getField(global::com.daltedor.sharepoint.view.ListVisibleColumns.ATTACHMENTS_COLUMN);
			// Without the attachments column nothing can be uploaded. The exception carries the
			// generic failure text plus a diagnostic naming the column and item.
			if (field == null)
			{
				System.String msg = global::com.daltedor.common.JTextUtil.format("Field {0} is not found in the metadata of item {1}", new object[]{(System.Object) global::com.daltedor.sharepoint.view.ListVisibleColumns.ATTACHMENTS_COLUMN, (System.Object) ((global::com.daltedor.sharepoint.view.ViewItem)this._targetItem).getName()});
				throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(global::com.daltedor.sharepoint.sidebar.SideBarMessages.FailedToAddAttachmentGeneric, msg);
			}
			global::java.util.Iterator @that = this._filesToUpload.iterator();
			while (@that.hasNext())
			{
				global::Obvaro.SDK.IUploadItemData data;
				data = (global::Obvaro.SDK.IUploadItemData) @that.next();
				// Cancellation is checked before each item, so a cancel stops the loop between
				// files rather than in the middle of one.
				base.testCanceled();
				global::java.util.Map fields;
				System.String msg;
				int answer;
				if (((System.Object) data is global::Obvaro.SDK.IUploadMailData))
				{
					// Restricted mail items are skipped silently; they do not count as uploaded
					// and raise no error.
					if (((global::Obvaro.SDK.IUploadMailData) data).Restricted)
						continue;
					// The shortcut confirmation runs only when the configuration's SupportEvault
					// flag is on and the item's fields map has a non-null "EvaultDownloadUrl"
					// entry.
					if (global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().SupportEvault)
					{
						fields = data.Fields.GetJavaWrappedMap();
						if (fields != null && fields.get("EvaultDownloadUrl") != null)
						{
							msg = global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.EVaultShortcutUpload, new object[]{(System.Object) data.DestinationName});
							// The dialog must be opened on the UI thread, so it runs through
							// JUIUtil.syncExec and this worker waits for the returned button
							// index.
							answer = ((global::java.lang.Integer) global::com.daltedor.common.JUIUtil.syncExec((global::com.daltedor.common.RunnableWithResult) new global::com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation.EVaultShortcutConfirmation(this, msg))).intValue();
							// Only an answer of 0 lets this item upload; any other answer skips it
							// without an error.
							if (answer != 0)
								continue;
						}
					}
				}
				// Every remaining item must be an UploadFileData. The cast and the stream opening
				// come before the try, so a failure here leaves run without the per-file wrapping
				// below.
				global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData uploadData = (global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData) data;
				global::com.daltedor.common.DnDFileProvider fileProvider = uploadData.getFileProvider(this._targetItem.getLibrary());
				System.String name = uploadData.DestinationName;
				// Wraps the provider's stream so that reads report progress to this operation's
				// monitor with a per-file label. The finally block closes it whatever the outcome.
				global::com.daltedor.sharepoint.sidebar.@internal.ProgressiveInputStream @is = new global::com.daltedor.sharepoint.sidebar.@internal.ProgressiveInputStream(fileProvider.open(), ((global::com.daltedor.common.OperationBase)this).getMonitor(), global::com.daltedor.common.JTextUtil.escapeFormat(global::com.daltedor.sharepoint.sidebar.SideBarMessages.FileSingleUpload, new object[]{(System.Object) name, (System.Object) ((global::com.daltedor.sharepoint.view.ViewItem)this._targetItem).getName()}));
				try
				{
					global::com.daltedor.common.JContentLibraryUtils.throwsSharePointException();
					((global::com.daltedor.contentlibrary.metadata.AttachmentsListValue) field.getValue()).addAttachment(name, (global::com.daltedor.contentlibrary.ContentInputStream) @is);
					// Counted only after addAttachment returns, so a file that throws is never
					// included in the count.
					this._uploadedCount++;
				}
				catch (global::com.daltedor.sharepoint.services.SharePointException e)
				{
					global::com.daltedor.sharepoint.services.SharePointException ise = (global::com.daltedor.sharepoint.services.SharePointException) global::IKVM.Runtime.ByteCodeHelper.MapException<global::com.daltedor.sharepoint.services.SharePointException>(e, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
					System.String message = global::java.lang.Throwable.instancehelper_getLocalizedMessage((global::System.Exception) ise);
					// Only the text before the first blank line is kept. Example: "Access
					// denied\n\nCorrelation details" becomes "Access denied".
					if (global::java.lang.String.instancehelper_contains(message, "\n\n"))
					{
						message = global::java.lang.String.instancehelper_substring(message, 0, global::java.lang.String.instancehelper_indexOf(message, "\n\n"));
					}
					// The trimmed server text becomes the exception message and the destination
					// name becomes the failed file, which onUIError reads.
					throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(message, uploadData.DestinationName);
				}
				catch (System.Exception ex)
				{
					System.Exception e = (System.Exception) global::IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					// Running out of memory is reported with the dedicated large-file message
					// instead of the raw error text.
					if (((System.Object) e is global::java.lang.OutOfMemoryError))
						throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(global::com.daltedor.sharepoint.sidebar.SideBarMessages.FailedToUploadLargeFile, uploadData.DestinationName, e);
					// A cancellation exception is not rethrown here: the stream is closed and the
					// loop goes on to the next item, where testCanceled runs again. Any other
					// failure ends the whole upload.
					if (!((System.Object) e is global::org.eclipse.core.runtime.OperationCanceledException))
						throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(global::java.lang.Throwable.instancehelper_getLocalizedMessage(e), uploadData.DestinationName, e);
				}
				finally
				{
					((global::com.daltedor.contentlibrary.ContentInputStream) @is).close();
				}
			}
			// History is only recorded when something was uploaded and the item is not an offline
			// item. The entry is the item's parent, not the item itself.
			if (this._uploadedCount > 0 && !this._targetItem.isOfflineItem())
			{
				global::com.daltedor.sharepoint.view.RecentLocationsViewItem.addRecentLocationHistoryItem(global::com.daltedor.sharepoint.sidebar.favorites.Favorite.create(this._targetItem.getParentItem()));
			}
		}
		
		// Logs the error, then builds the sidebar failure message. Upload failures name the failed
		// file if one was recorded, otherwise they use generic text; any other error gets the
		// generic text followed by a readable form of the exception.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 162, 113, 108, 109, 122, 38, 
130, 106, 122, 105, 132, 208, 159, 25 })]
		protected internal override void onUIError(System.Exception error)
		{
			global::com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation.Log.severe(global::java.lang.Throwable.instancehelper_getLocalizedMessage(error));
			if (((System.Object) error is global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException))
			{
				System.String failed = ((global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException) error).getUploadedFile();
				System.String message = failed == null?global::com.daltedor.sharepoint.sidebar.SideBarMessages.FailedToAddAttachmentGeneric:global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.FailedToAddAttachment, new object[]{(System.Object) failed});
				// When a status code is found, the resource provider's message replaces the raw
				// exception as the main detail. error is then set to null, so informOnFailure gets
				// only the text.
				if (global::com.daltedor.utils.ExceptionUtils.getStatusCode(error) != -1)
				{
					System.String erorMessage = global::com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance((global::com.daltedor.sharepoint.view.ViewItem) this._targetItem).getErrorMessage(error, (System.String) null, new object[0]);
					message = global::com.daltedor.common.JTextUtil.getMoreDetails(erorMessage, message);
					error = null;
				}
				((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation) this)._sidebar.informOnFailure(error, message);
			}
			else
			{
				((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation) this)._sidebar.informOnFailure(error, global::java.lang.String.valueOf((System.Object) global::com.daltedor.sharepoint.sidebar.SideBarMessages.FailedToAddAttachmentGeneric) + " " + global::com.daltedor.common.JTextUtil.getReadableMessage((global::System.Exception) error));
			}
		}
		
		// Runs the base clean-up first. The tip is shown only if at least one file was uploaded
		// and the target item has a non-empty path, so a run that failed on its first file shows
		// none.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 105, 162, 103, 124, 105 })]
		protected internal override void onUIFinally()
		{
			base.onUIFinally();
			if (this._uploadedCount > 0 && global::com.daltedor.common.JTextUtil.notEmpty(this._targetItem.getPath()))
			{
				this.showBalloonTipOnAttachmentsUpload();
			}
		}
		
		// Always chains a full items refresh of the sidebar, whether or not the upload succeeded.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(158)]
		protected internal override global::com.daltedor.common.OperationBase onGetNextOperation()
		{
			return new global::com.daltedor.sharepoint.sidebar.operations.RefreshOperation(((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation)this)._sidebar, ((!((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation)this).isSuccess())?global::com.daltedor.sharepoint.sidebar.RefreshLevel.ItemsFullRefresh:global::com.daltedor.sharepoint.sidebar.RefreshLevel.ItemsFullRefresh));
		}
		
		// The operation chain counts as finished exactly when this operation succeeded.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(163)]
		public virtual bool operationChainFinished()
		{
			return ((global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation)this).isSuccess();
		}
		
		// Creates the caller identity on first call and returns the same instance afterwards; the
		// static constructor relies on it to create the logger.
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if ((object) ListItemAttachmentsUploadOperation.callerID == null)
				ListItemAttachmentsUploadOperation.callerID = new global::com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation.CallerIDImpl();
			return ListItemAttachmentsUploadOperation.callerID;
		}
		
		// Callback that syncExec runs on the UI thread to ask whether a mail shortcut should be
		// uploaded; it returns the button index the user picked.
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithResult<Ljava/lang/Integer;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, "run", "()V")]
		internal class EVaultShortcutConfirmation : global::java.lang.Object, global::com.daltedor.common.RunnableWithResult
		{
			/// <summary>
			/// The owning operation, used only to reach the sidebar's dialog shell.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal global::com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation outer;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private System.String msg;
			/// <summary>
			/// Opens a yes/no dialog with the upload title and the prepared message, parented on
			/// the sidebar's dialog shell, and boxes the result of open().
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(93)]
			public virtual global::java.lang.Integer run()
			{
				return global::java.lang.Integer.valueOf(global::com.daltedor.common.JUIUtil.getYesNoMsgDialog(global::com.daltedor.sharepoint.sidebar.SideBarMessages.UploadDocumentsTitle, this.msg, org.eclipse.jface.dialogs.MessageDialog.ERROR, this.outer._sidebar.getDialogsShell()).open());
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 91 })]
			internal EVaultShortcutConfirmation(global::com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation liauo, System.String str)
			{
				this.outer = liauo;
				this.msg = str;
			}
			
			/// <summary>
			/// Untyped form of the interface method; it forwards to the typed run so syncExec gets
			/// the same Integer back.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1)]
			System.Object global::com.daltedor.common.RunnableWithResult.run()
			{
				return (global::java.lang.Object) this.run();
			}
		}
		
		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
		
	}
}
