/*
 * Renames a single sidebar item, a document or another view item but not a custom list item,
 * through the lifecycle of its base operation. onUIStart asks the user for a name and stores it in
 * _newItemName. It repeats until the user cancels, leaves the field blank, or gives a name not
 * already in the current documents folder. run then renames by calling moveCopyItems with the same
 * parent path as source and target. On success the item is reselected and an ItemsRefreshOperation
 * follows; on failure an error box shows the old and new names.
 */
using System;
using System.Linq;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.operations
{
    using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
    using Log = java.util.logging.Logger;
    using InputDialog = org.eclipse.jface.dialogs.InputDialog;
    using Window = org.eclipse.jface.window.Window;
    using ContextMenuAction = com.daltedor.sharepoint.sidebar.actions.ContextMenuAction;
    using CutDocumentsAction = com.daltedor.sharepoint.sidebar.@internal.actions.CutDocumentsAction;
    using ViewItem = com.daltedor.sharepoint.view.ViewItem;
    using FabricImages = com.daltedor.common.FabricImages;
    using JFileUtil = com.daltedor.common.JFileUtil;
    using JTextUtil = com.daltedor.common.JTextUtil;
    using ContentLibraryException = com.daltedor.contentlibrary.ContentLibraryException;
    using ContentLibraryError = com.daltedor.contentlibrary.ContentLibraryError;
    using JUIUtil = com.daltedor.common.JUIUtil;
    using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
    using SharepointTableExplorer = com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer;
    using Utils = com.daltedor.utils.Utils;
    using SecondJob = com.daltedor.common.SecondJob;
    using CustomListItemViewItem = com.daltedor.sharepoint.view.CustomListItemViewItem;

    [com.daltedor.sharepoint.sidebar.actions.ActionInformation(new object[] { (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "type", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Update" }, "marketing", true })]
    [Implements(new string[] { "com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation" })]
    public class RenameOperation : SidebarOperation, OperationMenuAction.ContextMenuOperation
    {
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Log Log;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ViewItem _item;
		
		private string _newItemName;
		
		private string _oldName;
		
		private bool _runByTest;
		
		private static string fileNameColumnName;
		
		static RenameOperation()
		{
			Log = java.util.logging.Logger.getLogger(ClassLiteral<RenameOperation>.Value.getName(), getCallerID());
			fileNameColumnName = "FileLeafRef";
		}


		// An item qualifies only when it is a ViewItem, is not a CustomListItemViewItem, and
		// CutDocumentsAction accepts it as a one-element array; null returns false.
		public static bool isEnabled(BaseViewItem item)
		{
			if (item != null && (item is CustomListItemViewItem == false) && (item is ViewItem) && CutDocumentsAction.isEnabled(new ViewItem[]{((ViewItem) item)}))
				return true;
			
			return false;
		}

		public RenameOperation(SideBarViewPart sidebar, BaseViewItem singleItem2):base(SideBarMessages.@Rename, sidebar, 0)
		{
			_runByTest = false;
			// A non-ViewItem argument leaves _item null, and _oldName then becomes an empty string
			// so the failure message can still be formatted.
			_item = (singleItem2 is ViewItem) ? (ViewItem)singleItem2 : (ViewItem) null;
			_oldName = _item == null ? "" : _item.getName();
		}

		
		public virtual ContextMenuAction createAction()
		{
			return new OperationMenuAction((OperationMenuAction.ContextMenuOperation) this, "delete", SideBarMessages.@Rename, FabricImages.__n54197303408227ce7bb3fe92).trackItem((BaseViewItem)_item);
		}

		// For documents the dialog is prefilled with the name without its extension, and
		// formatNewName appends the original extension again, so "report.docx" edited to "final"
		// yields "final.docx". Returns null when the user cancels or enters only whitespace, which
		// makes onUIStart decline to start.
		private string getNewNameFromUser(bool[] overwrite)
		{
			string currentName = (_item is DocumentItem)? JFileUtil.getFileNameWithoutExtension(_item.getName()) : _item.getName();
			InputDialog inputNameDialog = _sidebar.getInputNameDialog(JTextUtil.stripMnemonics(SideBarMessages.Rename) + " " + _item.getName(), currentName, null);
			string newName = null;
			
			// Each pass reopens the dialog; the loop ends only on cancel, empty input, or a name
			// that have2AskUserAgain accepts.
			do
			{
				if (Window.CANCEL == inputNameDialog.open())
				{
					return null;
				}

				string input = inputNameDialog.getValue();
				
				if (input == null || input.Trim() == "")
				{
					return null;
				}

				newName = formatNewName(input);
			}

			while (have2AskUserAgain(newName));
			
			return newName;
		}

		[Throws(new string[] {
            "java.lang.Throwable"})]
		protected internal override void run()
		{
			base.run();
			// Source and target folder are both the item's parent path, so moving within one
			// folder acts as a rename; the two arrays pair the old name with _newItemName by
			// position.
			string path = _item.getParentNode().getPath();
			_item.getLibrary().moveCopyItems(path, path, new string[]{_item.getName()}, new string[]{_newItemName}, false, false);
		}

		private string formatNewName(string name)
		{
			return (_item is DocumentItem)? name + JFileUtil.getFileExtensionWithDot(_item.getName()) : name;
		}

		// Returns true, reopening the dialog, when the name already exists (after showing the
		// ExistingDocumentLocal message) or when the lookup fails with InvalidPath (after showing
		// the exception message). Other ContentLibraryException codes are passed to Utils.rethrow.
		private bool have2AskUserAgain(string name)
		{
			int exists = 0;
			
			try
			{
				exists = (doesItemExist(name))? 1 : 0;
			}
			catch (ContentLibraryException e)
			{
				if (e.getErrorCode() == ContentLibraryError.InvalidPath)
				{
					JUIUtil.openErrorMessageBox(SideBarMessages.@Rename, java.lang.Throwable.instancehelper_getMessage(e), getDialogsShell());
					return true;
				}
				else
				{
					Utils.rethrow(e);
				}
			}
			
			
			if (exists == 0)
			{
				return false;
			}
			
			string value = JTextUtil.format(SideBarMessages.@ExistingDocumentLocal, new object[]{name});
			JUIUtil.openErrorMessageBox(SideBarMessages.@Rename, value, getDialogsShell());
			return true;
		}

		// The check runs as an ItemExistsJob through JUIUtil.execJob; the one-element array
		// carries the job's result back and stays false if the job never writes it.
		[Throws(new string[] {
            "com.daltedor.contentlibrary.ContentLibraryException"})]
		private bool doesItemExist(string fileName)
		{
			bool[] exists = new bool[1];
			
			JUIUtil.execJob(new ItemExistsJob(this, exists, fileName));
			
			return exists[0];
		}

		internal class ItemExistsJob : SecondJob
		{
			internal RenameOperation owner;

			private bool[] exists;

			private string fileName;

			internal ItemExistsJob(RenameOperation owner, bool[] exists, string fileName)
			{
				this.owner = owner;
				this.exists = exists;
				this.fileName = fileName;
			}

			protected internal override void run()
			{
				// Looks the name up in the sidebar's current documents folder; a non-null content
				// node means the name is taken.
				exists[0] = owner._sidebar.getNavigationContent().getCurrentDocumentsFolder().getContentNode(fileName) != null;
			}
		}

		public virtual bool isEnabled()
		{
			return isEnabled(_item);
		}

		// Logs at fine level, then shows the FailedToRename text formatted with the old name, the
		// attempted name and the exception message.
		protected internal override void onUIError(Exception e)
		{
			Log.fine(JTextUtil.format("Failed setting name from {0} to {1}", new object[]{_oldName, _newItemName}));
			string message = JTextUtil.format(SideBarMessages.@FailedToRename, new object[]{_oldName, _newItemName, java.lang.Throwable.instancehelper_getMessage(e)});
			JUIUtil.openErrorMessageBox(SideBarMessages.@FailedToRenameTitle, message, _sidebar.getDialogsShell());
		}

		// Focus moves to the table explorer before the dialog opens. The base onUIStart is
		// consulted only when a name was obtained, so a cancelled dialog never starts the
		// operation.
		protected internal override bool onUIStart()
		{
			((SharepointTableExplorer) _sidebar.getSharepointExplorer()).forceFocus();
			bool[] array = new bool[1];
			_newItemName = getNewNameFromUser(array);
			
			if (_newItemName != null && base.onUIStart())
				return true;
			
			return false;
		}

		// Runs the rename without the dialog or the existence check; _runByTest is true only while
		// run executes and is reset in finally even when run throws.
		public virtual void renameInternal(string docName)
		{
			_runByTest = true;
			_newItemName = docName;

			try
			{
				run();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				_runByTest = false;
			}
		}

		// After a successful rename, selection returns to the renamed item in the explorer.
		protected internal override void onUISuccess()
		{
			((SharepointTableExplorer) _sidebar.getSharepointExplorer()).select(_item);
		}

		// Only a successful rename chains an ItemsRefreshOperation for the item; otherwise no
		// further operation runs.
		protected internal override com.daltedor.common.OperationBase onGetNextOperation()
		{
			com.daltedor.common.OperationBase nextOperation;
			if (isSuccess())
			{
				nextOperation = new ItemsRefreshOperation(_sidebar, _item);
			}
			else
			{
				nextOperation = (com.daltedor.common.OperationBase) null;
			}

			return nextOperation;
		}

		private static CallerID callerId;

		// Creates the RenameCallerID on first call; the static constructor calls this to obtain
		// the logger.
		internal static ikvm.@internal.CallerID getCallerID()
		{
			if (callerId == null)
				callerId = new RenameCallerID();
			return callerId;
		}

		private sealed class RenameCallerID : CallerID
		{
			internal RenameCallerID()
			{
			}
		}

        // These explicit interface members forward to the class's own getName and start.
        string OperationMenuAction.ContextMenuOperation.getName() => this.getName();

        bool OperationMenuAction.ContextMenuOperation.start() => this.start();
    }
}
