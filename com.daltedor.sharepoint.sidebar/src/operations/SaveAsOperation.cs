/*
 * Downloads one item to a file the user picks in a save dialog, which offers a filter for the
 * item's own extension and confirms before an existing file is replaced. The base download
 * operation then writes to the path that createDownloadPath returns.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Enum = System.Enum;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class SaveAsOperation : FileDownloadBaseOperation
	{
		public SaveAsOperation(SideBarViewPart sidebar, IDownloadableItem item) : base(sidebar, item)
		{
		}

		protected internal override bool onUIStart()
		{
			// The system-dialog flag stays set for the whole prompting loop and is cleared on both
			// the cancel and the success exits.
			JUIUtil.SetCurrentDialogAsSystem(true);
			FileDialog fileDialog = new FileDialog(this.getDialogsShell(), SWT.SAVE);
			fileDialog.setText(SideBarMessages.SaveAsTitle);
			fileDialog.setFileName(this._item.getName());
			string allFilesFilterName = new StringBuilder().append(SideBarMessages.AllFiles).append(" ").append("(").append("*.*").append(")").toString();
			string extension = JFileUtil.getFileExtension(this._item.getName());
			// For an item named report.docx the filters become *.docx and *.*, named "DOCX
			// (*.docx)" and the AllFiles text plus "(*.*)"; an item without an extension gets only
			// the all-files filter.
			string[] filterExtensions = JTextUtil.notEmpty(extension)
				? new string[] { "*." + extension, "*.*" }
				: new string[] { "*.*" };
			string[] filterNames = JTextUtil.notEmpty(extension)
				? new string[] { extension.ToUpper() + " (*." + extension + ")", allFilesFilterName }
				: new string[] { allFilesFilterName };
			fileDialog.setFilterExtensions(filterExtensions);
			fileDialog.setFilterNames(filterNames);
			do
			{
				string fileName = fileDialog.open();
				((SharepointTableExplorer)this._sidebar.getSharepointExplorer()).setFocus();
				if (JTextUtil.IsNullOrEmpty(fileName))
				{
					JUIUtil.SetCurrentDialogAsSystem(false);
					return false;
				}
				this._targetFile = new File(fileName);
			}
			// The dialog reopens whenever the chosen file exists and the user answers No, so the
			// loop ends only on a new path, a confirmed overwrite or a cancel.
			while (this._targetFile.exists() && SWT.NO == JUIUtil.openQuestionMessageBox(this.getDocumentsDialogTitle(), JTextUtil.format(SideBarMessages.ConfirmOverwrite, new object[]
			{
				this._targetFile.getName()
			}), this.getDialogsShell(), true));
			JUIUtil.SetCurrentDialogAsSystem(false);
			return base.onUIStart();
		}

		protected internal override string createDownloadPath()
		{
			// Valid only after onUIStart has accepted a path, since _targetFile is set there.
			return this._targetFile.getPath();
		}

		static SaveAsOperation()
		{
			FileDownloadBaseOperation.ClassInit();
			SaveAsOperation.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SaveAsOperation>.Value.getName());
		}

		private File _targetFile;

		private static Logger Log;

	}
}
