/*
 * Moves or copies dragged files into the folder behind a sidebar target item, then chains a
 * follow-up step. run checks each name with mayUpload and calls the library's moveCopyItems for
 * one name at a time. It stores the files that went through in _actuallyMovedFiles only after the
 * loop ends. onGetNextOperation uses that array to choose between selecting the moved items and a
 * plain refresh, and the static accessors give the helper classes the target and the moved files.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using Obvaro.SDK;
namespace com.daltedor.sharepoint.sidebar.operations
{
	public class LocallyMoveFilesOperation : SidebarOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<LocallyMoveFilesOperation>.Value.getName());

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
		private global::java.util.List _fileList;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.daltedor.sharepoint.view.ViewItem _target;

		private UploadFileData[] _actuallyMovedFiles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _copy;

		public LocallyMoveFilesOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem target, global::java.util.List fileList, bool copy)
			: base(SideBarMessages.UploadDocuments, sidebar, 64, true)
		{
			_target = target;
			_fileList = fileList;
			_copy = copy;
		}

		/// <summary>
		/// Returns a decision code: 0 means go ahead with this item and every later one without
		/// checking, 1 means go ahead with this one, and 2 means skip it. With no name clash the
		/// answer is 1; a clash prompts the user on the UI thread and the dialog supplies the code.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 129, 161, 68, 100, 131, 108, 106, 239, 75 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int mayUpload(com.daltedor.contentlibrary.Folder folder, string name, int prevCanUpload, bool showForAll)
		{
			// Once 0 is reached it sticks, so there are no more folder lookups or prompts.
			if (prevCanUpload == 0)
			{
				return prevCanUpload;
			}
			int[] response = new int[]{1};
			if (folder.getContentNode(name) != null)
			{
				JUIUtil.syncExec(new LocallyMoveFilesOperation_BuildUploadDialogRunnable(this, name, showForAll, response));
			}
			return response[0];
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 66, 103, 114, 110, 103, 127, 0, 111,
			106, 122, 101, 166, 102, 110, 159, 37, 99, 181,
			111, 100, 227, 46, 236, 85, 120
		})]
		[Throws(new string[]{"java.lang.Throwable"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			base.run();
			com.daltedor.contentlibrary.Folder folder = (com.daltedor.contentlibrary.Folder)_target.getContentNode();
			// Copies start at 0, so they are never checked for clashes. Moves start at 2, which
			// mayUpload still checks.
			int prevCanUpload = (!_copy ? 2 : 0);
			ArrayList actuallyMovedData = new ArrayList();
			java.util.Iterator iterator = _fileList.iterator();
			while (iterator.hasNext())
			{
				object next = iterator.next();
				IUploadItemData data = (IUploadItemData)next;
				InternalDnDData uploadData = ((UploadFileData)data).getProviderInternalData();
				string name = uploadData.getItemName();
				// Example with three files where only the second clashes: the first gets 1 and
				// moves; the second prompts and the user picks the first of three buttons, giving
				// 0, so it and the third move with no check.
				prevCanUpload = mayUpload(folder, name, prevCanUpload, (_fileList.size() > 1));
				if (prevCanUpload != 2)
				{
					try
					{
						string[] nameArr;
						JContentLibraryUtils.throwsContentLibraryException();
						nameArr = new string[]{name};
						// Each name is sent on its own, with the same name as source and
						// destination. A library failure stops the loop after earlier items were
						// already moved and leaves _actuallyMovedFiles null.
						_target.getLibrary().moveCopyItems(uploadData.getFolderPath(), (_target).getPath(), nameArr, nameArr, true, _copy);
					}
					catch (com.daltedor.contentlibrary.ContentLibraryException cle)
					{
						string message = global::java.lang.Throwable.instancehelper_getMessage(cle);
						ContentLibraryException targetException = cle;
						throw new MoveOperationFailedException(message, targetException);
					}
					actuallyMovedData.add((UploadFileData)data);
					// A 1 is set back to 2 before the next item, and a 0 is kept.
					if (prevCanUpload != 0)
					{
						prevCanUpload = 2;
					}
				}
			}
			_actuallyMovedFiles = (UploadFileData[])actuallyMovedData.toArray(new UploadFileData[0]);
		}

		[LineNumberTable(new byte[] { 159, 116, 130, 105, 148, 118, 153 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIError(System.Exception error)
		{
			if (error is MoveOperationFailedException)
			{
				_sidebar.informOnFailure(error, "");
			}
			else
			{
				Log.log(global::java.util.logging.Level.SEVERE, "Move documents failed.", error);
				JUIUtil.openErrorMessageBox(getDocumentsDialogTitle(), SideBarMessages.InternalError, getDialogsShell());
			}
		}

		[LineNumberTable(new byte[] { 159, 113, 66, 115, 251, 83 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override OperationBase onGetNextOperation()
		{
			// When nothing moved, for example when every clash was answered with skip, only the
			// item list is refreshed.
			if (_actuallyMovedFiles != null && _actuallyMovedFiles.Length > 0)
			{
				return new LocallyMoveFilesOperation_NavigateAndSelectFilesOperation(this, _sidebar, _target);
			}
			return _sidebar.getUserOperations().getRefreshOperation(RefreshLevel.ItemsRefresh, false);
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(42)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static UploadFileData[] accessActuallyMovedFiles(LocallyMoveFilesOperation lmfo)
		{
			return lmfo._actuallyMovedFiles;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(41)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static com.daltedor.sharepoint.view.ViewItem accessTarget(LocallyMoveFilesOperation lmfo)
		{
			return lmfo._target;
		}
	}
}
