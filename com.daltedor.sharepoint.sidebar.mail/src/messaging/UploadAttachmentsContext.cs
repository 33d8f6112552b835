/*
 * Keeps the state of an upload of several mail attachments to one library folder, shared across
 * separate message operations through a static map keyed by a string that each message carries. A
 * start message creates the context. Its constructor launches a long-running sidebar job and
 * blocks until that job hands over its progress monitor; the job then stays parked in begin()
 * until end() is called. Each upload-next message looks up the context, counts the attachment,
 * disables the sidebar and uploads through the context's shared FilesUploader under the job's
 * monitor. It replies with HTML for a link, or asks the user how to go on when the upload fails.
 * The end message wakes and removes the context, re-enables the UI and may navigate to the
 * uploaded items, while a separate operation uploads a single attachment on its own uploader and
 * replies with its access URL.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public partial class UploadAttachmentsContext : java.lang.Object
	{
		private static readonly java.util.logging.Logger Log;
		/// <summary>
		/// Contexts by message key. getContext, createContext and removeContext each lock on this
		/// map, since start, next and end messages run as separate jobs.
		/// </summary>
		private static readonly java.util.Map _attachmentsContexts;
		/// <summary>
		/// Shared by every upload-next call of the session, so its list of uploaded items grows
		/// with each attachment; uploadAttachment relies on the count before each upload to find
		/// the new items.
		/// </summary>
		private readonly com.daltedor.sharepoint.sidebar.services.FilesUploader _uploader;
		/// <summary>
		/// Never below 1: a count of -1 (unknown) is stored as 1.
		/// </summary>
		private readonly int _attachmentCount;
		private readonly bool _send;
		/// <summary>
		/// Job that owns the progress monitor and stays blocked in begin() until end(); it is
		/// created before setTargetFolder runs, because that method may call it.
		/// </summary>
		private readonly UploadAttachmentsContext.LongUploadOperation _longUploadOperation;
		private readonly com.daltedor.sharepoint.sidebar.SideBarViewPart _viewPart;
		/// <summary>
		/// Job tag of the model's job manager, taken when the context is built.
		/// </summary>
		private readonly object _startModelJobTag;
		/// <summary>
		/// Incremented before each attachment is uploaded, so during an upload it equals the
		/// 1-based index of the current attachment.
		/// </summary>
		private int _curAttachmentCount;
		/// <summary>
		/// Starts true; set to false once the user answers a failure dialog with result 0, after
		/// which later failures are skipped without asking.
		/// </summary>
		private bool _shouldAskForFailedUpload;
		/// <summary>
		/// Set on the long job's thread by initProgressMonitor; the constructor waits for it and
		/// every upload-next operation adopts it.
		/// </summary>
		private org.eclipse.core.runtime.IProgressMonitor _progressMonitor;
		private com.daltedor.sharepoint.view.ViewItem _targetFolderItem;
		private com.daltedor.contentlibrary.Folder _targetFolder;
		/// <summary>
		/// Lets disableUI and reEnableUI toggle the widgets only when the state actually changes.
		/// </summary>
		private bool _uiDisabled;
		/// <summary>
		/// False when the context was created with count -1, so isLastAttachment is then never
		/// true.
		/// </summary>
		private bool _knownNumberOfAttachments;
		/// <summary>
		/// Set only by end(); begin() waits until it turns true.
		/// </summary>
		private bool _ended;

		/// <summary>
		/// Uploads one file, taken from message params 0 and 1, to a target folder through a given
		/// uploader and reports pending approval once the UI work is done.
		/// </summary>
		public class BaseUploadAttachmentOperation : com.daltedor.sharepoint.sidebar.messaging.MessageOperation
		{
			protected internal readonly string _filePath;
			protected internal readonly string _fileName;
			protected internal com.daltedor.sharepoint.view.ViewItem _targetFolderItem;
			protected internal bool _askForContentType;
			protected internal readonly com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration _uploadConfiguration;
			private bool pendingForApproval;
			/// <summary>
			/// Param 0 is the local file path and param 1 the file name to upload under; subclasses
			/// pass how many params their message carries.
			/// </summary>
			protected internal BaseUploadAttachmentOperation(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message, int paramsNum) : base(sidebar, message, paramsNum, 64)
			{
				this._filePath = base.getParam(0);
				this._fileName = base.getParam(1);
				UploadAttachmentsContext.Log.fine(com.daltedor.common.JTextUtil.format("UploadAttachment: filePath: {0}, targetFileName: {1}", new object[]
				{
					this._filePath,
					this._fileName
				}));
				this._askForContentType = true;
				// Read once here and consulted by uploadAttachment to pick the overwrite action.
				this._uploadConfiguration = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getUploadConfiguration();
			}
			protected internal virtual void setTargetFolder()
			{
				// Param 2 of the message names the destination.
				this._targetFolderItem = com.daltedor.sharepoint.sidebar.mail.MailHelper.getAttachmentsDestination(this.getParam(2), false, base.getSidebar().getDialogsShell());
			}
			/// <summary>
			/// Returns the first document that this call added to the uploader, or null when the
			/// upload added none.
			/// </summary>
			protected internal virtual com.daltedor.contentlibrary.Document uploadAttachment(com.daltedor.sharepoint.sidebar.services.FilesUploader uploader, com.daltedor.sharepoint.view.ViewItem target)
			{
				com.daltedor.common.DnDFileProvider fileProvider = com.daltedor.common.DnDFileProvider.createFromFile(this._filePath, this._fileName, "");
				Obvaro.SDK.OverwriteAction addNew;
				// When BrandingProvider.Shown is not true, the configured add-new-version setting
				// fixes the action (OverwriteExisting or CreateNew); otherwise Choose is used.
				if (!com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.Shown.isTrue(new object[0]))
				{
					if (this._uploadConfiguration.getAddNewVersion())
					{
						addNew = Obvaro.SDK.OverwriteAction.OverwriteExisting;
					}
					else
					{
						addNew = Obvaro.SDK.OverwriteAction.CreateNew;
					}
				}
				else
				{
					addNew = Obvaro.SDK.OverwriteAction.Choose;
				}
				java.util.List uploadFileDatas = com.daltedor.sharepoint.sidebar.plugins.UploadFileData.createUploadFileData(fileProvider, addNew, target, Obvaro.SDK.UploadMethod.Ribbon);
				java.util.Iterator iterator = uploadFileDatas.iterator();
				// Each entry that is mail data is flagged as an attachment before the upload.
				while (iterator.hasNext())
				{
					object item = iterator.next();
					if (item is Obvaro.SDK.IUploadMailData)
					{
						((Obvaro.SDK.IUploadMailData)item).IsAttachment = true;
					}
				}
				// The uploader may already hold earlier attachments. For example, with 2 items
				// before and 3 after, the new document is at index 2.
				int numItemsBefore = uploader.getUploadedItems().Length;
				uploader.upload(uploadFileDatas, base.getMonitor());
				// Any non-null result counts as pending; onUIFinally shows the notice later.
				this.pendingForApproval = (uploader.hasFilesPendingForApproval() != null);
				com.daltedor.contentlibrary.Document[] uploadedDocs = uploader.getUploadedItems();
				// Nothing new was uploaded, and callers then reply success without a link.
				if (uploadedDocs.Length == numItemsBefore)
				{
					return null;
				}
				// One usage entry is logged for each document added by this call.
				for (int i = numItemsBefore; i < uploadedDocs.Length; i++)
				{
					this.usageLogActivity(com.daltedor.configurations.UsageInfo.ReplaceAttachemtWithLink, uploadedDocs[i].getName(), null);
				}
				return uploadedDocs[numItemsBefore];
			}
			protected internal override void onUIFinally()
			{
				// The base finally step runs before the pending-approval notice is shown.
				base.onUIFinally();
				if (this.pendingForApproval)
				{
					com.daltedor.common.JUIUtil.openInformationMessageBox(com.daltedor.sharepoint.sidebar.SideBarMessages.PendingApprovalTitle, com.daltedor.sharepoint.sidebar.SideBarMessages.BaseFilesUploadOperation_FilesPendingForApporval, this.getDialogsShell());
				}
			}
			protected internal virtual int getAttachmentIndex()
			{
				return 1;
			}
		}
		/// <summary>
		/// Closes an upload session: releases the long job, drops the context from the map,
		/// re-enables the UI and may chain a navigation to the uploaded items.
		/// </summary>
		public class EndUploadAttachmentsOperation : com.daltedor.sharepoint.sidebar.messaging.MessageOperation
		{
			/// <summary>
			/// Handler that supplies DialogHandler.Default for this operation.
			/// </summary>
			internal class EndUploadEventHandler : com.daltedor.sharepoint.sidebar.messaging.MessageOperation.MessageOperationEventHandler
			{
				internal readonly UploadAttachmentsContext.EndUploadAttachmentsOperation _operation;
				internal EndUploadEventHandler(UploadAttachmentsContext.EndUploadAttachmentsOperation operation, com.daltedor.sharepoint.sidebar.messaging.MessageOperation messageOperation, com.daltedor.common.IMessage message) : base(messageOperation, message)
				{
					this._operation = operation;
				}
				protected internal override com.daltedor.sharepoint.sidebar.dialogs.DialogHandler getDialogHandler()
				{
					return com.daltedor.sharepoint.sidebar.dialogs.DialogHandler.Default;
				}
			}
			private readonly UploadAttachmentsContext _uploadContext;
			private com.daltedor.contentlibrary.LibraryView _view;
			/// <summary>
			/// Param 0 is the context key. The lookup happens at construction, so a key that was
			/// never created or was already removed leaves the context null.
			/// </summary>
			public EndUploadAttachmentsOperation(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 1, 0)
			{
				this._uploadContext = UploadAttachmentsContext.getContext(base.getParam(0));
				base.setSystemJob(true);
			}
			protected internal override com.daltedor.common.OperationEventHandler createEventHandler()
			{
				return new UploadAttachmentsContext.EndUploadAttachmentsOperation.EndUploadEventHandler(this, this, this._message);
			}
			protected internal override void run()
			{
				base.run();
				// With no context, the reply is the AttachmentNotFound2 error.
				if (this._uploadContext == null)
				{
					base.replyError(com.daltedor.sharepoint.sidebar.mail.MailMessages.AttachmentNotFound2);
					return;
				}
				// Adopts the long job's monitor so that testCanceled sees a cancel made there.
				base.setMonitor(this._uploadContext.getProgressMonitor());
				base.testCanceled();
				this._view = this._uploadContext._viewPart.getNavigationContent().getCurrentLibraryView();
			}
			/// <summary>
			/// end() wakes the long job blocked in begin(); then the key is removed so later
			/// lookups find nothing.
			/// </summary>
			protected internal override void onChainFinally()
			{
				if (this._uploadContext != null)
				{
					this._uploadContext.end();
					UploadAttachmentsContext.removeContext(base.getParam(0));
				}
			}
			/// <summary>
			/// Undoes the disableUI done by upload-next operations; reEnableUI does nothing if the
			/// UI was not disabled.
			/// </summary>
			protected internal override void onUIFinally()
			{
				base.onUIFinally();
				if (this._uploadContext != null)
				{
					this._uploadContext.reEnableUI();
				}
			}
			/// <summary>
			/// Chains a navigation to the uploaded items only when at least one item was uploaded
			/// and a target folder exists.
			/// </summary>
			protected internal override com.daltedor.common.OperationBase onGetNextOperation()
			{
				if (this._uploadContext == null)
				{
					return null;
				}
				Obvaro.SDK.IUploadItemData[] uploadedItemsData = this._uploadContext.getUploadedItemsData();
				com.daltedor.sharepoint.view.ViewItem targetFolder = this._uploadContext.getTargetFolder();
				if (uploadedItemsData.Length == 0 || targetFolder == null)
				{
					return null;
				}
				return new com.daltedor.sharepoint.sidebar.operations.navigation.UploadNavigateOperation.FromUploadedItems(base.getSidebar(), targetFolder, uploadedItemsData);
			}
		}
		internal sealed partial class LongUploadOperation : com.daltedor.sharepoint.sidebar.operations.SidebarOperation
		{
			/// <summary>
			/// Records that the sidebar selection changed at least once while the long job's UI was
			/// active.
			/// </summary>
			internal class SelectionListener : java.lang.Object, org.eclipse.jface.viewers.ISelectionChangedListener
			{
				internal readonly UploadAttachmentsContext.LongUploadOperation _operation;
				internal SelectionListener(UploadAttachmentsContext.LongUploadOperation operation)
				{
					this._operation = operation;
				}
				public virtual void selectionChanged(org.eclipse.jface.viewers.SelectionChangedEvent @event)
				{
					this._operation._itemSelected = true;
				}
			}
			private readonly org.eclipse.jface.viewers.ISelectionChangedListener _listener;
			private org.eclipse.jface.viewers.ISelectionProvider _provider;
			private bool _itemSelected;
			internal UploadAttachmentsContext _context;
			internal LongUploadOperation(UploadAttachmentsContext context, com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar) : base(com.daltedor.sharepoint.sidebar.mail.MailMessages.SavingAttachmentsToSharePoint, sidebar, 0)
			{
				this._context = context;
				this._listener = new SelectionListener(this);
			}
			/// <summary>
			/// Lets the context disable the sidebar through this job, for libraries with
			/// commit-required fields.
			/// </summary>
			public void disableSidebarUI()
			{
				base.disableUI();
			}
			public bool getItemSelected()
			{
				return this._itemSelected;
			}
			/// <summary>
			/// The listener is registered only if the base start succeeds.
			/// </summary>
			protected internal override bool onUIStart()
			{
				if (!base.onUIStart())
				{
					return false;
				}
				this._provider = base.getSidebar().getSelectionProvider();
				this._provider.addSelectionChangedListener(this._listener);
				return true;
			}
			/// <summary>
			/// initProgressMonitor comes first so the waiting constructor is released; begin() then
			/// holds this job open until end().
			/// </summary>
			protected internal override void run()
			{
				this._context.initProgressMonitor(base.getMonitor());
				base.run();
				this._context.begin();
			}
			/// <summary>
			/// Empty override: the base onUIError is not called for this job.
			/// </summary>
			protected internal override void onUIError(System.Exception e)
			{
			}
			/// <summary>
			/// Removes the listener that onUIStart added.
			/// </summary>
			protected internal override void onUIFinally()
			{
				this._provider.removeSelectionChangedListener(this._listener);
				base.onUIFinally();
			}
		}
		/// <summary>
		/// Handles the start message by creating and registering a context from its five params.
		/// </summary>
		public class StartUploadAttachmentsOperation : com.daltedor.sharepoint.sidebar.messaging.MessageOperation
		{
			public StartUploadAttachmentsOperation(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 5, 0)
			{
				base.setSystemJob(true);
			}
			protected internal override bool onUIStart()
			{
				base.getSidebar().selectDocumentTab();
				return base.onUIStart();
			}
			protected internal override void run()
			{
				base.run();
				// Five work units in total: 4 are reported now and 1 after the context exists.
				base.getMonitor().beginTask(com.daltedor.sharepoint.sidebar.mail.MailMessages.StartUploadAttachmentsTask, 5);
				base.getMonitor().worked(4);
				string location = base.getParam(2);
				string targetFolder = base.getParam(0);
				// Param 0 may carry an overwrite action after a comma. For example,
				// "Docs/Mail,CreateNew" gives folder "Docs/Mail" and action CreateNew; with no
				// comma, Choose is used.
				string[] targetFolderParts = java.lang.String.instancehelper_split(targetFolder, ",");
				targetFolder = targetFolderParts[0];
				Obvaro.SDK.OverwriteAction overwriteAction = (targetFolderParts.Length == 2) ? Obvaro.SDK.OverwriteAction.valueOf(targetFolderParts[1]) : Obvaro.SDK.OverwriteAction.Choose;
				// Param 1 is the attachment count; Integer.parseInt throws NumberFormatException
				// on non-numeric text.
				int attachmentCount = java.lang.Integer.parseInt(base.getParam(1));
				// Any value of param 4 other than "0" means the mail is being sent.
				bool send = !"0".Equals(base.getParam(4));
				// Param 2 becomes the map key. This call returns only after the long job has
				// supplied its progress monitor.
				UploadAttachmentsContext uploadContext = UploadAttachmentsContext.createContext(base.getSidebar(), location, targetFolder, attachmentCount, send);
				base.getMonitor().worked(1);
				// Replies with whether a context was obtained.
				base.replySuccess(uploadContext != null);
			}
		}
		/// <summary>
		/// Uploads a single attachment on its own uploader, without any shared context, and replies
		/// with the document's access URL.
		/// </summary>
		public class UploadAttachmentOperation_1_5 : UploadAttachmentsContext.BaseUploadAttachmentOperation
		{
			public UploadAttachmentOperation_1_5(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 3)
			{
				base.setSystemJob(true);
				// Unlike the base default, content type is not asked for here.
				this._askForContentType = false;
			}
			protected internal override void run()
			{
				base.run();
				this.setTargetFolder();
				// A fresh uploader sized for one file, so the before-count in uploadAttachment is
				// zero.
				com.daltedor.sharepoint.sidebar.services.FilesUploader uploader = new com.daltedor.sharepoint.sidebar.services.FilesUploader(base.getSidebar().getUIOperationCtx(), this._targetFolderItem, 1);
				com.daltedor.contentlibrary.Document uploadedDoc = this.uploadAttachment(uploader, this._targetFolderItem);
				if (uploadedDoc == null)
				{
					base.replySuccess();
					return;
				}
				// Replies with the access URL, using document IDs when PreferDocumentIDs is set.
				base.replySuccess(uploadedDoc.getAccessUrl(com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs.isTrue(), true));
			}
		}
		/// <summary>
		/// Uploads one attachment of a session through the shared context and replies with HTML for
		/// a link to it, or with a retry/skip code when it fails.
		/// </summary>
		public class UploadNextAttachmentOperation : UploadAttachmentsContext.BaseUploadAttachmentOperation
		{
			internal class UploadNextEventHandler : com.daltedor.sharepoint.sidebar.messaging.MessageOperation.MessageOperationEventHandler
			{
				internal readonly UploadAttachmentsContext.UploadNextAttachmentOperation _operation;
				internal UploadNextEventHandler(UploadAttachmentsContext.UploadNextAttachmentOperation operation, com.daltedor.sharepoint.sidebar.messaging.MessageOperation messageOperation, com.daltedor.common.IMessage message) : base(messageOperation, message)
				{
					this._operation = operation;
				}
				/// <summary>
				/// Returns false for every error; the user-facing handling is in onUIError.
				/// </summary>
				public override bool onError(com.daltedor.common.OperationBase op, System.Exception e)
				{
					return false;
				}
			}
			/// <summary>
			/// Runs through syncExec so the context's disableUI happens on the UI thread before the
			/// upload starts.
			/// </summary>
			internal class DisableUIRunnable : java.lang.Object, java.lang.Runnable
			{
				internal readonly UploadAttachmentsContext.UploadNextAttachmentOperation _operation;
				internal DisableUIRunnable(UploadAttachmentsContext.UploadNextAttachmentOperation operation)
				{
					this._operation = operation;
				}
				public virtual void run()
				{
					this._operation._ctx.disableUI();
				}
			}
			private UploadAttachmentsContext _ctx;
			private readonly string _targetHtmlDir;
			/// <summary>
			/// Uses the context's folder instead of resolving param 2 again.
			/// </summary>
			protected internal override void setTargetFolder()
			{
				this._targetFolderItem = this._ctx.getTargetFolder();
			}
			/// <summary>
			/// Param 3 is the target HTML directory, param 4 the context key and param 2 the
			/// folder, optionally followed by a comma and more text.
			/// </summary>
			public UploadNextAttachmentOperation(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 5)
			{
				this._targetHtmlDir = this.getParam(3);
				base.setSystemJob(true);
			}
			protected internal override com.daltedor.common.OperationEventHandler createEventHandler()
			{
				return new UploadAttachmentsContext.UploadNextAttachmentOperation.UploadNextEventHandler(this, this, this._message);
			}
			protected internal override void run()
			{
				string contextKey = this.getParam(4);
				this._ctx = UploadAttachmentsContext.getContext(contextKey);
				// No start message was seen for this key, so a context is created with an unknown
				// count (-1) and sending on. Text after the comma in param 2 is dropped here.
				if (this._ctx == null)
				{
					string targetFolderAndStrategy = this.getParam(2);
					string[] targetFolderAndStrategySplit = java.lang.String.instancehelper_split(targetFolderAndStrategy, ",");
					string targetFolder = targetFolderAndStrategySplit[0];
					this._ctx = UploadAttachmentsContext.createContext(base.getSidebar(), contextKey, targetFolder, -1, true);
				}
				// Counting before the upload means isLastAttachment in onUIError refers to this
				// attachment. For example, with count 3, the third call makes the counter 3, which
				// is the last attachment.
				this._ctx.onUploadNextAttachment();
				this.setTargetFolder();
				com.daltedor.common.JUIUtil.syncExec(new UploadAttachmentsContext.UploadNextAttachmentOperation.DisableUIRunnable(this));
				// The shared monitor must be set before testCanceled, so that a cancel on the long
				// job stops this attachment.
				base.setMonitor(this._ctx.getProgressMonitor());
				base.testCanceled();
				base.run();
				com.daltedor.contentlibrary.Document uploadedDoc = this.uploadAttachment(this._ctx.getUploader(), this._ctx.getTargetFolder());
				if (uploadedDoc == null)
				{
					base.replySuccess();
					return;
				}
				this.usageLogActivity(com.daltedor.configurations.UsageInfo.DocumentUpload, uploadedDoc.getAccessUrl(), null);
				// The open-in-OWA link is passed into the generated HTML along with the access URL
				// and name.
				string openLinkUrl = base.getSidebar().getOpenInOWALink(uploadedDoc);
				com.daltedor.configurations.UsageConfiguration.Increment(com.daltedor.configurations.UsageInfo.LinksGenerated);
				base.replySuccess(com.daltedor.sharepoint.sidebar.mail.MailHelper.createHtmlForAttachment(uploadedDoc.getAccessUrl(com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs.isTrue(), true), uploadedDoc.getName(), this._targetHtmlDir, openLinkUrl));
			}
			/// <summary>
			/// Turns a failed upload into a reply: a plain error when no folder was resolved,
			/// otherwise a code from a dialog or a silent skip.
			/// </summary>
			protected internal override void onUIError(System.Exception error)
			{
				try
				{
					string errorMessage = java.lang.Throwable.instancehelper_getMessage(error);
					// A null message becomes empty text so it can be formatted.
					if (errorMessage == null)
					{
						errorMessage = "";
					}
					if (this._targetFolderItem == null)
					{
						base.replyError(errorMessage);
					}
					else
					{
						if (this._ctx.shouldAskForFailedUpload())
						{
							string errorMessageTemplate = com.daltedor.sharepoint.sidebar.mail.MailMessages.AskToContinueOnFailedAttachements;
							bool isLastAttachment = this._ctx.isLastAttachment();
							// When sending, AskToContinueOnFailedAttachements is used; otherwise
							// the warning depends on whether this is the last attachment.
							if (!this._ctx.isSend())
							{
								if (isLastAttachment)
								{
									errorMessageTemplate = com.daltedor.sharepoint.sidebar.mail.MailMessages.WarnFailedLastAttachements;
								}
								else
								{
									errorMessageTemplate = com.daltedor.sharepoint.sidebar.mail.MailMessages.WarnFailedAttachements;
								}
							}
							// The server type display name is read from the site's properties and
							// used in both the message and the title.
							string serverTypeDisplayName = ((com.daltedor.utils.IPropertiesBase)this._targetFolderItem.getSite()).getString("site.ServerTypeDisplayName");
							// Format arguments: {0} is the file name, {1} the folder name, {2} the
							// error text and {3} the server type.
							string errorMessage2 = com.daltedor.common.JTextUtil.format(errorMessageTemplate, new object[]
							{
								this._fileName,
								this._targetFolderItem.getName(),
								errorMessage,
								serverTypeDisplayName
							});
							string titile = com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.mail.MailMessages.ReplaceAttachmentTitle, new object[]
							{
								serverTypeDisplayName
							});
							org.eclipse.jface.dialogs.Dialog dialog = null;
							// The last attachment gets ATTACHMENT_RETRY_CANCEL_SKIP buttons (the
							// SEND variant when sending) with a final argument of 1; the others
							// get ATTACHMENT_RETRY_CANCEL_BUTTONS with 2.
							if (isLastAttachment)
							{
								string[] buttonsLabels;
								if (this._ctx.isSend())
								{
									buttonsLabels = com.daltedor.common.JUIUtil.ATTACHMENT_RETRY_CANCEL_SKIP_SEND_BUTTONS;
								}
								else
								{
									buttonsLabels = com.daltedor.common.JUIUtil.ATTACHMENT_RETRY_CANCEL_SKIP_BUTTONS;
								}
								dialog = com.daltedor.common.JUIUtil.getMsgDialog(titile, errorMessage2, org.eclipse.jface.dialogs.MessageDialog.WARNING, buttonsLabels, 0, this.getDialogsShell(), 1);
							}
							else
							{
								dialog = com.daltedor.common.JUIUtil.getMsgDialog(titile, errorMessage2, org.eclipse.jface.dialogs.MessageDialog.WARNING, com.daltedor.common.JUIUtil.ATTACHMENT_RETRY_CANCEL_BUTTONS, 0, this.getDialogsShell(), 2);
							}
							int dialogResult = com.daltedor.sharepoint.sidebar.dialogs.DialogHelper.openReparentedDialog(dialog, true, this._message, this.getDialogsShell());
							// Result 0 also stops any further dialogs for this session.
							if (dialogResult == 0)
							{
								this._ctx.setShouldAskForFailedUpload(false);
							}
							// Skip if the result is 0, or 1 on a non-last attachment. For example,
							// a non-last attachment with result 1 replies 1, and the last
							// attachment with result 1 replies 2.
							bool skip = (dialogResult == 0 || (dialogResult == 1 && !isLastAttachment));
							int replyCode;
							if (skip)
							{
								replyCode = 1;
							}
							else
							{
								replyCode = 2;
							}
							base.replySuccess(replyCode);
						}
						else
						{
							// With no more asking, the failure is skipped with code 1 unless a
							// reply was already sent.
							if (!this._message.isReplied())
							{
								base.replySuccess(1);
							}
						}
					}
				}
				catch (System.Exception t)
				{
					// If the handling itself throws, it is logged and the original error's message
					// is sent as the reply.
					UploadAttachmentsContext.Log.log(java.util.logging.Level.SEVERE, "Upload next attachment error handling failed.", t);
					base.replyError(java.lang.Throwable.instancehelper_getMessage(error));
				}
			}
		}
		static UploadAttachmentsContext()
		{
			UploadAttachmentsContext.Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<UploadAttachmentsContext>.Value.getName());
			UploadAttachmentsContext._attachmentsContexts = new java.util.HashMap();
		}
		/// <summary>
		/// Builds the context and does not return until the long job has published its progress
		/// monitor.
		/// </summary>
		private UploadAttachmentsContext(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem attachmentsDestination, int attachmentCount, bool send)
		{
			this._shouldAskForFailedUpload = true;
			this._send = send;
			this._viewPart = sidebar;
			// For example, a count of -1 gives _knownNumberOfAttachments false and
			// _attachmentCount Math.Max(-1, 1) = 1.
			this._knownNumberOfAttachments = !(attachmentCount == -1);
			this._attachmentCount = global::System.Math.Max(attachmentCount, 1);
			this._startModelJobTag = sidebar.getModel().getJobManager().getJobTag();
			// Must exist before setTargetFolder, which may call disableSidebarUI on it.
			this._longUploadOperation = new UploadAttachmentsContext.LongUploadOperation(this, sidebar);
			this._curAttachmentCount = 0;
			this.setTargetFolder(attachmentsDestination);
			// The job starts before the uploader is built; waitInitOfProgressMonitor then blocks
			// until the job's run has called initProgressMonitor.
			this._longUploadOperation.start();
			this._uploader = new com.daltedor.sharepoint.sidebar.services.FilesUploader(sidebar.getUIOperationCtx(), this._targetFolderItem, this._attachmentCount);
			this.waitInitOfProgressMonitor();
		}
		protected internal virtual void setTargetFolder(com.daltedor.sharepoint.view.ViewItem attachmentsDestination)
		{
			this._targetFolderItem = attachmentsDestination;
			// The destination's content node is cast to Folder.
			this._targetFolder = (com.daltedor.contentlibrary.Folder)this._targetFolderItem.getContentNode();
			// Libraries with commit-required fields disable the sidebar through the long job.
			if (this._targetFolder.getLibrary().isTrue("library.HasCommitRequiredFields"))
			{
				this._longUploadOperation.disableSidebarUI();
			}
		}
		private void waitInitOfProgressMonitor()
		{
			// The check and the wait happen under the same lock that initProgressMonitor notifies
			// on, so a notify cannot fall between them.
			lock (this._longUploadOperation)
			{
				try
				{
					if (this._progressMonitor == null)
					{
						java.lang.Object.instancehelper_wait(this._longUploadOperation);
					}
				}
				catch (java.lang.InterruptedException ie)
				{
					// On interrupt the wait ends and construction goes on, possibly before any
					// monitor is set.
					UploadAttachmentsContext.Log.log(java.util.logging.Level.SEVERE, "Failed waiting for progress monitor", ie);
				}
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void end()
		{
			this._ended = true;
			java.lang.Object.instancehelper_notify(this);
		}
		private void initProgressMonitor(org.eclipse.core.runtime.IProgressMonitor progressMonitor)
		{
			// The field is set before notifying, so the woken constructor sees the monitor.
			this._progressMonitor = progressMonitor;
			lock (this._longUploadOperation)
			{
				java.lang.Object.instancehelper_notify(this._longUploadOperation);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void begin()
		{
			try
			{
				while (!this._ended)
				{
					java.lang.Object.instancehelper_wait(this);
				}
			}
			catch (java.lang.InterruptedException ie)
			{
				// An interrupt ends the wait early, and the job then finishes.
				UploadAttachmentsContext.Log.log(java.util.logging.Level.SEVERE, "", ie);
			}
		}
		protected internal static UploadAttachmentsContext getContext(string key)
		{
			lock (UploadAttachmentsContext._attachmentsContexts)
			{
				return (UploadAttachmentsContext)UploadAttachmentsContext._attachmentsContexts.get(key);
			}
		}
		/// <summary>
		/// Resolves the destination, builds the context outside the map lock (which blocks until
		/// the monitor is ready), then stores it, replacing any context under the same key.
		/// </summary>
		protected internal static UploadAttachmentsContext createContext(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, string key, string targetFolder, int attachmentCount, bool send)
		{
			com.daltedor.sharepoint.view.ViewItem target = com.daltedor.sharepoint.sidebar.mail.MailHelper.getAttachmentsDestination(targetFolder, false, sidebar.getDialogsShell());
			UploadAttachmentsContext uploadContext = new UploadAttachmentsContext(sidebar, target, attachmentCount, send);
			lock (UploadAttachmentsContext._attachmentsContexts)
			{
				UploadAttachmentsContext._attachmentsContexts.put(key, uploadContext);
			}
			return uploadContext;
		}
		protected internal static void removeContext(string key)
		{
			lock (UploadAttachmentsContext._attachmentsContexts)
			{
				UploadAttachmentsContext._attachmentsContexts.remove(key);
			}
		}
		public virtual bool isSend()
		{
			return this._send;
		}
		private static com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration getUploadConfiguration()
		{
			com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider configurationProvider = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider();
			if (configurationProvider == null)
			{
				return null;
			}
			return configurationProvider.getUploadConfiguration();
		}
		public virtual void disableUI()
		{
			if (!this._uiDisabled)
			{
				// Widgets are disabled with the second argument true; reEnableUI passes the same
				// second argument.
				this._viewPart.enableUIWidgets(false, true);
				this._uiDisabled = true;
			}
		}
		public virtual void reEnableUI()
		{
			if (this._uiDisabled)
			{
				this._viewPart.enableUIWidgets(true, true);
				this._uiDisabled = false;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual org.eclipse.core.runtime.IProgressMonitor getProgressMonitor()
		{
			return this._progressMonitor;
		}
		public virtual void onUploadNextAttachment()
		{
			this._curAttachmentCount++;
		}
		/// <summary>
		/// True only for a known count once the counter reaches it. For example, with count 2 the
		/// first call gives 1, which is false, and the second gives 2, which is true.
		/// </summary>
		public virtual bool isLastAttachment()
		{
			return this._knownNumberOfAttachments && this._curAttachmentCount == this._attachmentCount;
		}
		public virtual com.daltedor.sharepoint.view.ViewItem getTargetFolder()
		{
			return this._targetFolderItem;
		}
		public virtual bool shouldAskForFailedUpload()
		{
			return this._shouldAskForFailedUpload;
		}
		public virtual void setShouldAskForFailedUpload(bool value)
		{
			this._shouldAskForFailedUpload = value;
		}
		public virtual com.daltedor.sharepoint.sidebar.services.FilesUploader getUploader()
		{
			return this._uploader;
		}
		public virtual Obvaro.SDK.IUploadItemData[] getUploadedItemsData()
		{
			return this._uploader.getUploadedItemsData();
		}
		/// <summary>
		/// True once any selection change was seen while the long job's UI was active.
		/// </summary>
		public virtual bool getItemSelected()
		{
			return this._longUploadOperation.getItemSelected();
		}
		public virtual object getStartModelJobTag()
		{
			return this._startModelJobTag;
		}
		public virtual int getAttachmentCount()
		{
			return this._attachmentCount;
		}
	}
}
