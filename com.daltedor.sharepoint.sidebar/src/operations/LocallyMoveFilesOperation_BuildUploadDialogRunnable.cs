/*
 * Shows the name-clash prompt for mayUpload and writes the user's choice into the one-element
 * array it shares with that method. It offers three buttons when more than one file is being moved
 * and two otherwise. It then shifts the two-button result so that both cases use the same decision
 * codes.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.operations
{

	[EnclosingMethod(null, "mayUpload", "(Lcom.daltedor.contentlibrary.Folder;Ljava.lang.String;IZ)I")]
	[SourceFile("LocallyMoveFilesOperation.java")]
	[Modifiers(Modifiers.Super)]
	internal class LocallyMoveFilesOperation_BuildUploadDialogRunnable : global::java.lang.Object, global::java.lang.Runnable
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LocallyMoveFilesOperation _enclosing;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
		private string path;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
		private bool multiSelect;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
		private int[] response;

		[LineNumberTable(new byte[] { 159, 142, 97, 67, 254, 123 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LocallyMoveFilesOperation_BuildUploadDialogRunnable(LocallyMoveFilesOperation enclosing, string path, bool multiSelect, int[] response)
		{
			_enclosing = enclosing;
			this.path = path;
			this.multiSelect = multiSelect;
			this.response = response;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 123, 118, 122, 111, 105, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			string text = JTextUtil.format(SideBarMessages.ExistingDocumentLocal, new object[]{path});
			// multiSelect is true only when the file list holds more than one entry.
			string[] buttonLabels = (!multiSelect ? JUIUtil.YesNoStrings : JUIUtil.YesAllYesNoStrings);
			global::org.eclipse.jface.dialogs.MessageDialog msgDialog = (global::org.eclipse.jface.dialogs.MessageDialog)JUIUtil.getMsgDialog(SideBarMessages.UploadDocumentsTitle, text, buttonLabels, 1, _enclosing.getDialogsShell());
			// open blocks until the dialog closes and returns the index of the pressed button.
			response[0] = msgDialog.open();
			// With two buttons the index is 0 or 1, and adding one maps it to 1 or 2. A single
			// file therefore never produces the go-ahead-for-all code 0.
			if (!multiSelect)
			{
				int[] iArr = response;
				int num = 0;
				int[] iArr2 = iArr;
				iArr2[num] = iArr2[num] + 1;
			}
		}
	}
}
