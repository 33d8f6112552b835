using System;
using System.IO;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.@internal;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using Obvaro.SDK;
using IKVM.Runtime;
using java.lang;
using java.util;
using List = java.util.List;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Control = org.eclipse.swt.widgets.Control;
using Dialog = org.eclipse.jface.dialogs.Dialog;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Represents an operation to perform the upload action 
	/// </summary>
	public class DocumentUploadOperation : SidebarOperation
	{
		[ActionInformation(type = ActionInformation.ActionType.__Enum.Update, item = ActionInformation.ItemType.__Enum.Document)]
		public class NewVersion : DocumentUploadOperation, OperationMenuAction.ContextMenuOperation
		{
			/// <summary>
			/// Verifies a new document to add as a new version can be renamed.
			/// </summary>
			/// <param name="selectedFile">The selected file.</param>
			/// <param name="oldName">The old name.</param>
			/// <param name="sidebar">The SideBar view.</param>
			/// <returns>true if extension name is or was changed</returns>
			/// <exception cref="System.Exception"></exception>
			/// <exception cref="SharepointClientRuntimeOperationCanceledException"></exception>
			/// <throws>Exception</throws>
			/// <throws>SharepointClientRuntimeOperationCanceledException</throws>
			public static bool verifyExtensionRename(string selectedFile, string oldName, SideBarViewPart sidebar)
			{
				// Extensions are compared ignoring case, so "Report.DOC" replacing "report.doc"
				// needs no confirmation.
				string extension = JFileUtil.getFileExtensionWithDot(selectedFile);
				string oldExtension = JFileUtil.getFileExtensionWithDot(oldName);
				if (!(java.lang.String.instancehelper_equalsIgnoreCase(oldExtension, extension)))
				{
					// Keeps the old base name and swaps in the new extension: old "plan.doc" with
					// picked "draft.docx" gives "plan.docx". An old name without an extension is
					// kept whole.
					string baseFileNameWithNoExtension = oldName.Substring(0, oldName.Length - oldExtension.Length);
					string newFileName = java.lang.String.instancehelper_concat(baseFileNameWithNoExtension, extension);
					string msg = JTextUtil.format(SideBarMessages.UploadNewVersionFileExtensionChanged, new object[]
					{
						oldName, 
						newFileName
					});
					((SharepointTableExplorer) sidebar.getSharepointExplorer()).refresh();
					sidebar.getSharepointExplorer().setFocusOnCtrl();
					ImprovedMessageDialog md = JUIUtil.getMsgDialog(sidebar.getDocumentsDialogTitle(), msg,
						MessageDialog.WARNING, JUIUtil.OkCancelStrings, 1, sidebar.getDialogsShell());
				  // The shell exists only after create(), so it must run before the handle is made
				  // always-on-top.
				  md.create();
					NativeWindowManager.setAlwaysOnTop(md.getShell().handle);
					int response = md.open();
					// Button index 1 is the second of the OK/Cancel pair, which is also passed as
					// the default button.
					if ((response == 1))
					{
						// 1 is Cancel, which stops the upload process
						return false;
					}
				}

				// Reached when the extension is unchanged or the user confirmed the rename with
				// OK.
				return true;
			}

			/// <summary>
			/// Configures the specified upload item data to act as a new version.
			/// </summary>
			/// <param name="oldVersionDoc">The old version document.</param>
			/// <param name="newVersionItem">The new version item.</param>
			/// <exception cref="ContentLibraryException">The new version document already exists on the library.</exception>
			public static void configureAddNewVersion(Document oldVersionDoc, IUploadItemData newVersionItem)
			{
				// oldLinkName stays null when the extensions match, and the destination then falls
				// back to the existing name.
				string oldLinkName = null;
				if (JFileUtil.isDifferentExtension(newVersionItem.DestinationName, oldVersionDoc.getName()))
				{
					oldLinkName = JFileUtil.replaceExtension(oldVersionDoc.getName(), JFileUtil.getFileExtensionIfExists(newVersionItem.DestinationName));
				} 
				ContentLibrary library = oldVersionDoc.getLibrary();
				Folder folder = (Folder)oldVersionDoc.getParent();
				// parseBoolean yields false for a missing or non-"true" setting, so the duplicate
				// check then runs. An existing node with the renamed name in the same folder
				// blocks the upload.
				if (!java.lang.Boolean.parseBoolean(library.getString("library.SupportsDuplicateFileNames")) && JTextUtil.notEmpty(oldLinkName) && JColl.hasElements(folder.getContentNodes(oldLinkName, true)))
				{
					Utils.rethrow(new ContentLibraryException(JTextUtil.format(SideBarMessages.ExistingDocumentLocal, new object[]{oldLinkName}))); 
				}
				newVersionItem.ContentLibraryData.Document = oldVersionDoc;
				// Overwriting the existing document is what turns the upload into a new version
				// instead of a second document.
				newVersionItem.OverwriteAction = OverwriteAction.OverwriteExisting;
				if (JTextUtil.notEmpty(oldLinkName)) 
				{
					// The new file name is sent under both field names. It is added only when the
					// extension changed.
					newVersionItem.Fields.Add("LinkFilename", new MetaDataValue(oldLinkName, new string[] {"LinkFilename", "fileleafref"}));
				}
				// The upload targets the renamed name, or the existing name, and always the
				// existing document's folder.
				UploadFilesAdapter.setDestinationName(newVersionItem, JTextUtil.valOrDefault(oldLinkName, oldVersionDoc.getName()));
				UploadFilesAdapter.setDestinationFolder(newVersionItem, folder);
			}

			private DocumentItem _targetDoc;

			public NewVersion(SideBarViewPart sidebar, ViewItem targetFolder, DocumentItem targetDoc)
				: base(SideBarMessages.UploadNewVersionTitle, sidebar, targetFolder)
			{
				_targetDoc = targetDoc;
			}

			/// <summary>
			/// Determines whether creating a new version action should be enabled for the specified doc.
			/// </summary>
			/// <param name="doc">The document.</param>
			/// <returns></returns>
			public static bool isEnabled(DocumentItem doc)
			{
				// Offered only for updatable documents that are not links, in libraries with
				// versioning enabled.
				return PasteDocumentsAction.canUpdateItem(doc) && doc.isFalse("document.IsDocumentLink") &&
				       doc.getLibrary().isTrue("library.schema.EnableVersioning");
			}

			/// <summary>
			/// Creates the context menu action.
			/// </summary>
			/// <returns></returns>
			public virtual ContextMenuAction createAction()
			{
				return new OperationMenuAction(this, "checkIn", SideBarMessages.UploadNewVersion);
			}

			public virtual bool isEnabled()
			{
				return isEnabled(_targetDoc);
			}

		  protected internal override org.eclipse.swt.widgets.FileDialog createFileDialog(int style)
			{
				// Remove MULTI flag and set SINGLE flag
				FileDialog fd = base.createFileDialog((style & ~SWT.MULTI) | SWT.SINGLE);
				fd.setText(SideBarMessages.UploadNewVersionTitle);
				string extension = JFileUtil.getFileExtensionWithDot(_targetDoc.getName());
				if (JTextUtil.notEmpty(extension))
				{
					// The target's extension is the first filter. "*.*" still allows another type,
					// which verifyExtensionRename then has the user confirm.
					fd.setFilterExtensions(new string[] {"*" + extension, "*.*"});
				}
				fd.setFileName(_targetDoc.getName());
				return fd;
			}

			protected internal override bool verifyResult(string[] selectedFiles)
			{
				// Rejects an empty choice and any choice of more than one file.
				if (!base.verifyResult(selectedFiles) || selectedFiles.Length != 1)
				{
					return false;
				}
				return verifyExtensionRename(selectedFiles[0], _targetDoc.getName(), _sidebar);
			}
			
			/// <summary>
			/// {@inheritDoc}
			/// </summary>
			/// <exception cref="System.Exception"></exception>
			/// <exception cref="SharepointClientRuntimeOperationCanceledException"></exception>
			/// <exception cref="Throwable"></exception>
			/// <throws>Exception</throws>
			/// <throws>SharepointClientRuntimeOperationCanceledException</throws>
		  /// <throws>Throwable</throws>
		  protected internal override void run()
			{
				base.run();
				// Search results are resolved to their underlying document. Other documents are
				// reloaded, so later steps use the current state.
				if ((_targetDoc.getDocument() is SearchNode))
				{
					_targetDoc = _targetDoc.getUnderlyingDocument(getMonitor());
				}
				else
				{
					Document newVersion = _targetDoc.getDocument().getRefreshedDocument();
					_targetDoc = (DocumentItem)_targetDoc.createViewItem(newVersion);
				}
				
				// The new version will be uploaded to the parent of the version, if selected location is a document or query node
				ContentNode node = _targetLocation.getContentNode();
				// Query nodes are redirected even if they also count as folders. Any non-folder
				// target uploads into the document's parent.
				if ((node is ContentQueryNode) || !(node is Folder))
					_targetLocation = _targetDoc.getParentItem();
			}
			
			/// <summary>
			/// {@inheritDoc}
			/// </summary>
			/// <exception cref="System.Exception"></exception>
			/// <returns></returns>
			protected internal override java.util.List getFilesToUpload()
			{
				List filesToUpload = base.getFilesToUpload();
				// Only the first item is configured. The dialog path guarantees a single file.
				IUploadItemData upload_data = (IUploadItemData)filesToUpload.get(0);
				configureAddNewVersion(_targetDoc.getDocument(), upload_data);
				return filesToUpload;
			}
			
			/// <summary>
			/// {@inheritDoc}
			/// </summary>
			protected internal override void onUIError(System.Exception e)
			{
				_sidebar.informOnFailure(e, getErrorMsg(), _targetDoc);
			}

			protected internal override string getErrorMsg()
			{
				return SideBarMessages.NewVersionFailed;
			}

			/// <summary>
			/// {@inheritDoc}
			/// </summary>
			/// <exception cref="SharepointClientRuntimeOperationCanceledException"></exception>
			/// <exception cref="System.Exception"></exception>
			protected internal override OperationBase onGetNextOperation()
			{
  			if (isSuccess())
			{
			    fileUploadOp = new FilesUploadOperation((SideBarViewPart)_sidebar, _targetLocation, getFilesToUpload(), false);
			    return fileUploadOp;
			}
				if (hasErrorOccurred()) return new RefreshOperation(_sidebar, RefreshLevel.ItemsRefresh); // Avoid double refresh
				return null;
			}
		}

		/// <summary>
		/// For supporting ContextMenuOperations
		/// </summary>
		/// <param name="selectedFiles">the selected files to upload</param>
		/// <seealso cref="com.daltedor.sharepoint.sidebar.operations.DocumentUploadOperation.NewVersion" />
		public virtual void setSelectedFiles(params string[] selectedFiles)
		{
			_selectedFiles = selectedFiles;
		}

		/// <summary>
		/// For use by children operations.
		/// </summary>
		/// <returns> The list of items to upload</returns>
		public virtual List getUploadData()
		{
			return _uploadData;
		}

		/// <summary>
		/// Returns an array of the files successfully uploaded.
		/// May return 0 IUploadItemData objects if this operation ended in a failure (localized library or upload failed etc.).
		/// </summary>
		/// <returns></returns>
		public virtual IUploadItemData[] getFilesUploaded()
		{
			return fileUploadOp.getUploadedItemsData();
		}

		protected internal virtual bool verifyResult(string[] selectedFiles)
		{
		  return JColl.hasElements((object[]) selectedFiles);
		}

		private static readonly Logger Log = Logger.getLogger(typeof (DocumentUploadOperation).FullName);

		private string[] _selectedFiles;
		protected internal ViewItem _targetLocation;
		private List _uploadData;

		private FilesUploadOperation fileUploadOp;
		
		/// <summary>
		/// 	Creates a new upload operation</summary>
		/// <param name="sidebar"> SideBar view
		/// </param>
		/// <param name="targetLocation"> The folder to which the operation will occur in
		/// </param>
		public DocumentUploadOperation(SideBarViewPart sidebar, ViewItem targetLocation) 
			: this(SideBarMessages.UploadDocuments, sidebar, targetLocation)
		{
		}

		/// <param name="name">The operation's name</param>
		/// <param name="sidebar"> SideBar view
		/// </param>
		/// <param name="targetLocation"> The folder to which the operation will occur in
		/// </param>
		protected internal DocumentUploadOperation(string name, SideBarViewPart sidebar, ViewItem targetLocation) 
			: base(name, sidebar, 8, false, true)
		{
			_targetLocation = targetLocation;
		}

		
		/// <summary>
		/// Determines which files are selected.
		/// Specified in child classes
		/// </summary>
		/// <exception cref="java.lang.Exception"></exception>
		protected internal virtual List getFilesToUpload()
		{
			// Rebuilt from _selectedFiles on every call. Earlier upload data is replaced.
			_uploadData = UploadFileData.createUploadFileData(_selectedFiles, _targetLocation, UploadMethod.SideBarUpload);
			return _uploadData;
		}

		/// <summary>
		/// 	Creates a new file dialog</summary>
		/// <param name="style"> The dialog's display style</param>
		/// <returns> A newly created file dialog</returns>
		protected internal virtual FileDialog createFileDialog(int style)
		{
			FileDialog fd = new FileDialog(getDialogsShell(), style);
			fd.setText(SideBarMessages.UploadDocumentsTitle);
			return fd;
		}

		protected internal virtual string getErrorMsg()
		{
			// Zero or one selected file uses the singular message.
			return _selectedFiles.Length <= 1 ?
				SideBarMessages.FailedToUploadSelectedFile:
				SideBarMessages.FailedToUploadSelectedFiles;
		}

		protected internal override bool onUIStart()
		{
			LogUtils.LogMethodInfo(Log, "onUIStart");
			// Files given through setSelectedFiles skip the dialog entirely.
			if (_selectedFiles == null)
			{
				// The system-dialog flag is set only while the native dialog is open and is reset
				// right after it closes.
				JUIUtil.SetCurrentDialogAsSystem(true);
				FileDialog diag = createFileDialog(SWT.OPEN | SWT.MULTI);
				var path = diag.open();
				JUIUtil.SetCurrentDialogAsSystem(false);
				((SharepointTableExplorer) _sidebar.getSharepointExplorer()).setFocus();
				// getFileNames returns bare names, so each is joined to the filter path: "C:\Docs"
				// and "a.txt" give "C:\Docs\a.txt".
				string locationPath = diag.getFilterPath();
				// A cancelled dialog returns a null path, which ends the operation before anything
				// is uploaded.
				if (JTextUtil.IsNullOrEmpty(path) || !verifyResult(diag.getFileNames()))
				{
					return false;
				}
				_selectedFiles = diag.getFileNames();
				for (int i = 0; i < _selectedFiles.Length; i++)
				{
					_selectedFiles[i] = locationPath + java.io.File.separator + _selectedFiles[i];
				}
			}
			
			return base.onUIStart();
		}

		/// <summary>
		/// If upload succeed continue with the FilesUploadOperation
		/// FilesUploadOperation will upload the selectedFiles, and will handle all cases of upload problmes
		/// </summary>
		/// <exception cref="System.Exception"></exception>
		protected internal override OperationBase onGetNextOperation()
		{
			// The actual upload is delegated to FilesUploadOperation only after this step
			// succeeds. Otherwise nothing follows.
			if (isSuccess())
			{
				fileUploadOp = new FilesUploadOperation(_sidebar, _targetLocation, getFilesToUpload(), false);
				return fileUploadOp;
			}
			return null;
		}

		protected internal override void onUIError(System.Exception e)
		{
		  _sidebar.informOnFailure(e, getErrorMsg());
		}
	}
}
