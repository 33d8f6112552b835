/*
 * An abstract sidebar operation that uploads a subclass-supplied list of files to a target
 * location. It also navigates the sidebar to the uploaded files or refreshes it, and reports
 * failures and files pending approval. run hands the files to a FilesUploader on the worker side
 * and stores the resulting documents and upload data. onGetNextOperation then picks a follow-up
 * operation from those results. The UI hooks register a selection listener and snapshot the
 * current selection; a user selection change during the upload sets a flag that cancels the later
 * navigation. As an IOperationHandler, it is also asked about other operations while the upload
 * runs.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.taxonomy;
using com.daltedor.sharepoint.services.EWS;
using com.daltedor.sharepoint.view;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.utils;
using org.eclipse.jface.viewers;
using java.util;
using java.util.logging;
using Obvaro.SDK;


namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class BaseFilesUploadOperation : SidebarOperation, IOperationHandler
	{
		/// <summary>
		/// Key under which run stores the upload context string as a property on the FilesUploader.
		/// </summary>
		public const string OutlookUploadContextKey = "OutlookUploadContext";
		private int FILE_NAME_MAX_LENGTH;
		private int TOOLTIP_DELAY_TIMEOUT;
		private static Logger Log;
		/// <summary>
		/// Created in the constructor, added to the selection provider in onUIStart and removed in
		/// onUIFinally.
		/// </summary>
		private ISelectionChangedListener _listener;
		protected internal ViewItem _targetLocation;
		protected internal bool _isBackgroundUpload;
		protected internal bool _tryToRecoverFromFailures;
		/// <summary>
		/// Set in run from the uploader's results; null until run reaches that point, which
		/// onGetNextOperation and onUIError can observe.
		/// </summary>
		protected internal Document[] _uploadedItems;
		protected internal IUploadItemData[] _uploadedItemsData;
		/// <summary>
		/// Written by the selection listener and read by the navigate operation, so it is volatile.
		/// </summary>
		private volatile bool _itemSelected;
		/// <summary>
		/// Selection captured in onUIStart, compared against later selection events so that the
		/// unchanged selection is not counted as a user choice.
		/// </summary>
		private ViewItem[] _origSelectedItems;

		/// <summary>
		/// A background upload runs without disabling the sidebar or showing progress, and never
		/// moves the sidebar to the uploaded files.
		/// </summary>
		protected internal BaseFilesUploadOperation(SideBarViewPart sidebar, ViewItem targetLocation, java.util.List files, bool isBackgroundUpload)
			: this(sidebar, targetLocation, files, isBackgroundUpload, false, false, null)
		{
		}

		/// <summary>
		/// outlookContext names the Outlook items moved into this upload, if any.
		/// </summary>
		protected internal BaseFilesUploadOperation(SideBarViewPart sidebar, ViewItem targetLocation, java.util.List files, bool isBackgroundUpload, bool tryToRecoverFromFailures, bool suppressNavigationOnUpload, string outlookContext)
			: base(getTaskName(files.size(), targetLocation, isDragDropToChannel(files)), sidebar, 64, !isBackgroundUpload, !isBackgroundUpload)
		{
			_targetLocation = targetLocation;
			_isBackgroundUpload = isBackgroundUpload;
			_tryToRecoverFromFailures = tryToRecoverFromFailures;
			_suppressNavigationOnUpload = suppressNavigationOnUpload;
			_outlookContext = outlookContext;
			_listener = new BaseFilesUploadOperation.UploadSelectionListener(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool ignoreSelection(ViewItem[] items)
		{
			// Arrays.equals compares element by element with equals, so a selection of the same
			// items in the same order is ignored. Null slots for non-ViewItem entries compare
			// equal only to null slots in the same positions.
			return Arrays.equals((object[])items, (object[])_origSelectedItems);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual FilesUploader createFileUploader()
		{
			// Sizes the uploader by the count of files to upload and passes whether it should try
			// to recover from failures.
			return new FilesUploader(_sidebar.getUIOperationCtx(), getTargetLocation(), ((Collection)getFilesToUpload()).size(), _tryToRecoverFromFailures);
		}

		/// <summary>
		/// Hook called in run right after createFileUploader, before the context properties are set
		/// and the upload starts.
		/// </summary>
		protected internal virtual void onUploaderCreated(FilesUploader uploader)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void usageLogDocumentUpload(Document doc)
		{
			usageLogActivity(UsageInfo.DocumentUpload, ((ContentNode)doc).getName(), null);

			return;
		}

		public virtual ViewItem getTargetLocation()
		{
			return _targetLocation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual SideBarViewPart.UploadMode uploadMode()
		{
			// Suppressing navigation selects the DefaultNoNavigation mode for the follow-up
			// navigate operation.
			return !_suppressNavigationOnUpload ? SideBarViewPart.UploadMode.Default : SideBarViewPart.UploadMode.DefaultNoNavigation;
		}

		private bool _suppressNavigationOnUpload;
		private string _outlookContext;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void openWarningCantClose()
		{
			JUIUtil.openWarningMessageBox(SideBarMessages.DocumentsUploadTitle, SideBarMessages.PleaseWaitForUploadToComplete, getDialogsShell());

			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void handleApplicationClose()
		{
			// A background upload can simply be cancelled; a foreground one cannot be interrupted,
			// so the user is warned to wait instead.
			if (_isBackgroundUpload)
			{
				cancel();
			}
			else
			{
				openWarningCantClose();
			}

			return;
		}

		protected internal static string getTaskName(int length, ViewItem targetLocation, bool dragDropToChannel)
		{
			// If any file came from a drag-drop to a channel, that title wins over the file-count
			// and offline choices below.
			if (dragDropToChannel)
			{
				return SideBarMessages.SharingEmailWithYouTeam;
			}

			ISiteConfiguration siteConfiguration;
			siteConfiguration = targetLocation.getConfiguration();
			string serverTypeDisplayName;
			serverTypeDisplayName = siteConfiguration.getServerTypeDisplayName();
			// Offline sites use the offline variants of the same three messages.
			if (SiteHelper.isOffline(siteConfiguration))
			{
				return JTextUtil.format((length == 0) ? SideBarMessages.UploadFolderOffline : ((length != 1) ? SideBarMessages.UploadFilesOffline : SideBarMessages.UploadFileOffline), new object[] { serverTypeDisplayName });
			}

			// The count picks the message: 0 means a folder upload, 1 a single file, anything else
			// several files. For example, 3 files online gives UploadFiles formatted with the
			// server type display name.
			return JTextUtil.format((length == 0) ? SideBarMessages.UploadFolder : ((length != 1) ? SideBarMessages.UploadFiles : SideBarMessages.UploadFile), new object[] { serverTypeDisplayName });
		}

		public virtual Document[] getUploadedItems()
		{
			return _uploadedItems;
		}

		public virtual IUploadItemData[] getUploadedItemsData()
		{
			return _uploadedItemsData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static bool isDragDropToChannel(java.util.List list)
		{
			// True as soon as one entry's upload method is DragDropToChannel; entries must be
			// IUploadItemData or the predicate's cast fails.
			return JColl.isAny(list, new BaseFilesUploadOperation.DragDropToChannelPredicate());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// Registered as a metadata handler before the upload starts; onChainFinally removes
			// it.
			if (getSidebar() != null)
			{
				getSidebar().getModel().addMetadataHandler(this);
			}

			base.run();

			java.util.List filesToUpload;
			filesToUpload = getFilesToUpload();
			FilesUploader fileUploader;
			fileUploader = createFileUploader();
			onUploaderCreated(fileUploader);
			// Both properties are set before upload so that the uploader can read them while
			// uploading; the background flag is passed as the string "true" or "false".
			fileUploader.setProperty(OutlookUploadContextKey, _outlookContext);
			fileUploader.setProperty(FilesUploader.IsBackgroundUpload, java.lang.Boolean.toString(_isBackgroundUpload));
			fileUploader.upload(filesToUpload, getMonitor());
			_uploadedItems = fileUploader.getUploadedItems();
			_uploadedItemsData = fileUploader.getUploadedItemsData();

			Document[] uploadedItems;
			uploadedItems = _uploadedItems;
			int i;
			// Each uploaded entry is usage-logged and written to the log at fine level; the log
			// line writes "null" for a null entry.
			for (i = 0; i < uploadedItems.Length; i++)
			{
				Document doc;
				doc = uploadedItems[i];
				usageLogDocumentUpload(doc);
				Log.fine(JTextUtil.format("uploaded: {0}", new object[] { (doc != null) ? ((ContentNode)doc).getName() : "null" }));
			}

			// Null means nothing is pending approval; any non-null value triggers the
			// pending-approval message in onUIFinally.
			hasFilesPendingForApproval = fileUploader.hasFilesPendingForApproval();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override OperationBase onGetNextOperation()
		{
			// With nothing uploaded there is nothing to navigate to. A cancel refreshes the items,
			// an error or pending approval also refreshes the temp view, and otherwise no
			// operation follows.
			if (JColl.isNullOrEmpty((object[])_uploadedItems))
			{
				if (isCanceled())
				{
					return new RefreshOperation(_sidebar, RefreshLevel.ItemsRefresh);
				}
				if (hasErrorOccurred() || hasFilesPendingForApproval != null)
				{
					return new RefreshOperation(_sidebar, RefreshLevel.ItemsAndTempViewRefresh);
				}
				return null;
			}
			return new BaseFilesUploadOperation.UploadedItemsNavigateOperation(this, _sidebar, getTargetLocation(), uploadMode(), _uploadedItemsData);
		}

		protected internal virtual bool getSuppressNavigationOnUpload()
		{
			return _suppressNavigationOnUpload;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}

			// The listener is added before the selection is snapshotted, and ignoreSelection later
			// compares events against that snapshot.
			if (_listener != null)
			{
				_sidebar.getSelectionProvider().addSelectionChangedListener(_listener);
				_origSelectedItems = _sidebar.getSharepointExplorer().getSelectedItems();
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIError(Exception error)
		{
			// Each branch builds a failure message for its exception type; afterwards every branch
			// notifies the upload listeners' publisher with whatever upload data was recorded,
			// which may be null.
			if (error is UploadOperationFailedException)
			{
				string uploadedFile;
				uploadedFile = ((UploadOperationFailedException)error).getUploadedFile();
				string message;
				message = (uploadedFile == null) ? SideBarMessages.FailedToAddDocumentTheDocument : JTextUtil.format(SideBarMessages.FailedToAddDocument, new object[] { uploadedFile });
				// When the error carries a status code, the resource provider's error text becomes
				// the main message and the exception is dropped, so only the message is shown.
				if (ExceptionUtils.getStatusCode(error) != -1)
				{
					string errorMessage;
					errorMessage = ResourceProvider.instance(_targetLocation).getErrorMessage(error, null, new object[0]);
					message = JTextUtil.getMoreDetails(errorMessage, message);
					error = null;
				}
				_sidebar.informOnFailure(error, message);
			}
			else if (error is PluginOperationFailedException)
			{
				string pluginName;
				pluginName = ((PluginOperationFailedException)error).getPluginName();
				string message;
				message = JTextUtil.format("Invocation of plugin {0} failed.", new object[] { pluginName });
				_sidebar.informOnFailure(error, message);
			}
			else if (error is MoveOperationFailedException)
			{
				_sidebar.informOnFailure(error, "");
			}
			else if (error is EWSException)
			{
				_sidebar.informOnFailure(error, "Failed to copy email to the selected location", true);
			}
			else if (error is ContentLibraryException)
			{
				_sidebar.informOnItemFailure(error, SideBarMessages.FailedToUploadSelectedFiles, null);
			}
			else
			{
				// Unrecognised errors are logged as severe and shown to the user only as a generic
				// internal error.
				Log.log(Level.SEVERE, "Upload failed.", error);
				JUIUtil.openErrorMessageBox(getDocumentsDialogTitle(), SideBarMessages.InternalError, getDialogsShell());
			}

			((SidebarUploadListener)_sidebar.getUploadListener().getPublisher()).onUploadError(_sidebar, _uploadedItemsData, this);
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIFinally()
		{
			// Removes the listener added in onUIStart, whether the upload succeeded or failed.
			if (_listener != null)
			{
				_sidebar.getSelectionProvider().removeSelectionChangedListener(_listener);
			}

			if (hasFilesPendingForApproval != null)
			{
				string message;
				message = SideBarMessages.BaseFilesUploadOperation_FilesPendingForApporval;
				// True adds a second line saying a rename failed; false shows only the
				// pending-approval text.
				if (hasFilesPendingForApproval.booleanValue())
				{
					message = message + "\n" + SideBarMessages.RenameFailed;
				}

				JUIUtil.openInformationMessageBox(SideBarMessages.PendingApprovalTitle, message, getDialogsShell());
			}

			base.onUIFinally();
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onChainFinally()
		{
			// Undoes the metadata-handler registration made at the start of run.
			if (getSidebar() != null)
			{
				getSidebar().getModel().removeMetadataHandler(this);
			}

			return;
		}

		protected internal static bool areSameItems(ViewItem[] items, java.util.List toUpload)
		{
			// Differing counts mean the items cannot match pairwise.
			if (items.Length != ((Collection)toUpload).size())
			{
				return false;
			}

			int i;
			for (i = 0; i < items.Length; i++)
			{
				// A null view item or missing provider data makes the lists count as different.
				if (items[i] == null || ((UploadFileData)toUpload.@get(i)).getProviderInternalData() == null)
				{
					return false;
				}

				InternalDnDData providerInternalData;
				providerInternalData = ((UploadFileData)toUpload.@get(i)).getProviderInternalData();
				// Items match by index when site URL and library id are equal and the view item's
				// folder path is the provider's folder path joined with the item name. For
				// example, folder "/Docs/A" plus item "x.txt" must equal "/Docs/A/x.txt".
				if (!items[i].getSiteUrl().Equals(providerInternalData.getSiteUrl()) || !items[i].getLibraryId().Equals(providerInternalData.getLibraryId()) || !items[i].getFolderPath().Equals(providerInternalData.getFolderPath() + "/" + providerInternalData.getItemName()))
				{
					return false;
				}
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationStart(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			// For operation code 16 the close handling runs synchronously on the UI thread and
			// false is returned; every other code returns true.
			if (operation == 16)
			{
				JUIUtil.syncExec(new BaseFilesUploadOperation.CloseOnStartRunnable(this));
				return false;
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationEnd(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			// The sidebar regains focus after every reported operation before operation code 16
			// gets the same close handling as in onOperationStart.
			JUIUtil.syncExec(new BaseFilesUploadOperation.FocusSidebarRunnable(this));
			if (operation == 16)
			{
				JUIUtil.syncExec(new BaseFilesUploadOperation.CloseOnEndRunnable(this));
				return false;
			}

			return true;
		}

		public virtual int getPriority()
		{
			return 0;
		}

		public virtual string getKey()
		{
			return "UploadOperationHandler";
		}

		/// <summary>
		/// Tri-state pending-approval result copied from the uploader at the end of run.
		/// </summary>
		private java.lang.Boolean hasFilesPendingForApproval;

		/// <summary>
		/// Subclasses supply the files; run uploads the returned list and createFileUploader uses
		/// its size, so both calls should yield the same list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal abstract java.util.List getFilesToUpload();


		[MethodImpl(MethodImplOptions.NoInlining)]
		static BaseFilesUploadOperation()
		{
			// Logger named after the full type name of this class.
			Log = Logger.getLogger(typeof(BaseFilesUploadOperation).FullName);
		}


		internal class UploadSelectionListener : java.lang.Object, ISelectionChangedListener
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UploadSelectionListener(BaseFilesUploadOperation bfuo)
			{
				this.outer = bfuo;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void selectionChanged(SelectionChangedEvent @event)
			{
				// Only structured selections are examined; other selection kinds leave the flag
				// unchanged.
				if (@event.getSelection() is StructuredSelection)
				{
					StructuredSelection selection;
					selection = (StructuredSelection)@event.getSelection();
					ViewItem[] items;
					items = new ViewItem[selection.size()];
					Iterator it;
					it = selection.iterator();
					int idx;
					// The array keeps one slot per selected element, and entries that are not
					// ViewItems stay null in their slots.
					for (idx = 0; idx < selection.size(); idx++)
					{
						object item;
						item = it.next();
						if (item is ViewItem)
						{
							items[idx] = (ViewItem)item;
						}
					}
					// Events repeating the selection snapshotted in onUIStart do not count as the
					// user choosing something else.
					if (this.outer.ignoreSelection(items))
					{
						return;
					}
					// Once set, the flag stays true, and the memory barrier publishes it to the
					// thread running the navigate operation.
					this.outer._itemSelected = true;
					System.Threading.Thread.MemoryBarrier();
				}
				return;
			}

			internal BaseFilesUploadOperation outer;
		}


		internal class DragDropToChannelPredicate : java.lang.Object, Predicate
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DragDropToChannelPredicate()
			{
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(IUploadItemData item)
			{
				// Matches items uploaded by dragging onto a channel.
				return item.UploadMethod == UploadMethod.DragDropToChannel;
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((IUploadItemData)obj);
			}
		}


		internal class UploadedItemsNavigateOperation : UploadNavigateOperation.FromUploadedItems
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UploadedItemsNavigateOperation(BaseFilesUploadOperation bfuo, SideBarViewPart a, ViewItem b, SideBarViewPart.UploadMode c, IUploadItemData[] d)
				: base(a, b, c, d)
			{
				this.outer = bfuo;
				// The base constructor asked isBackgroundUpload before the outer operation was set: asked again.
				_disableUI = _withProgress = !isBackgroundUpload();
				return;
			}

			protected internal override bool isBackgroundUpload()
			{
				// Before the outer operation is assigned, this reports false.
				return this.outer != null && this.outer._isBackgroundUpload;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void run()
			{
				// Navigation happens only for a foreground upload, when the user has not changed
				// the selection, and while the model's current job tag still equals this
				// operation's tag; otherwise run does nothing.
				if (!this.outer._isBackgroundUpload && !this.outer._itemSelected && getModelJobTag() == _sidebar.getModel().getJobManager().getJobTag())
				{
					base.run();
				}
				return;
			}

			internal BaseFilesUploadOperation outer;
		}


		internal class CloseOnStartRunnable : java.lang.Object, java.lang.Runnable
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CloseOnStartRunnable(BaseFilesUploadOperation bfuo)
			{
				this.outer = bfuo;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				this.outer.handleApplicationClose();
				return;
			}

			internal BaseFilesUploadOperation outer;
		}


		internal class FocusSidebarRunnable : java.lang.Object, java.lang.Runnable
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FocusSidebarRunnable(BaseFilesUploadOperation bfuo)
			{
				this.outer = bfuo;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				this.outer._sidebar.setFocus(true);
				return;
			}

			internal BaseFilesUploadOperation outer;
		}


		internal class CloseOnEndRunnable : java.lang.Object, java.lang.Runnable
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CloseOnEndRunnable(BaseFilesUploadOperation bfuo)
			{
				this.outer = bfuo;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				this.outer.handleApplicationClose();
				return;
			}

			internal BaseFilesUploadOperation outer;
		}
	}
}
