/*
 * Cell editor that opens a dialog to change a moderation status field. It reads the field's
 * current ModerationValue and opens ModerationStatusDialog. The result is the display string of
 * the chosen status, or of the existing status when the dialog is cancelled or returns no status.
 * Any exception is logged and yields null.
 */
using com.daltedor.contentlibrary.metadata;
using java.util.logging;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ModerationStatusCellEditor : BaseDialogEditor
	{
		private static Logger Log;
		internal string _propertyName;
		internal Field _fieldInfo;

		public ModerationStatusCellEditor(BasePropertyUIItem owner, Composite parent, int style, string displayName, Field fieldInfo) : base(owner, parent, style)
		{
			_propertyName = displayName;
			_fieldInfo = fieldInfo;
		}

		/// <summary>
		/// Convenience overload that uses the SWT.NONE style.
		/// </summary>
		public ModerationStatusCellEditor(BasePropertyUIItem owner, Composite parent, string displayName, Field fieldInfo) : this(owner, parent, SWT.NONE, displayName, fieldInfo)
		{
		}

		protected internal override object openDialogBox(Control cellEditorWindow)
		{
			Shell shell = getShellForEditorDialog(cellEditorWindow);
			try {
				ModerationValue propertyVal = (ModerationValue)(_fieldInfo.getValue());
				// For a multi-value owner the dialog starts with no status and empty comments;
				// otherwise it is prefilled from the current value.
				ModerationStatusDialog dialog = new ModerationStatusDialog(shell, _propertyName, getOwner().isMultiValue() ? null : propertyVal.getModerationStatus(), getOwner().isMultiValue() ? "" : propertyVal.getComments());
				if (dialog.open() == Dialog.OK && dialog.getStatus() != null) {
					// The editor is deactivated on both the accept and the cancel path before the
					// value is returned.
					deactivate();
					return dialog.getStatus().getDisplayString();
				} else {
					deactivate();
					return propertyVal.getModerationStatus().getDisplayString();
				}
			} catch (System.Exception e) {
				Log.log(Level.SEVERE, "ModerationStatusCellEditor.openDialogBox failed.", e);
				// On failure null is returned to the cell editor framework instead of a status
				// string.
				return null;
			}
		}

		static ModerationStatusCellEditor()
		{
			Log = Logger.getLogger(typeof(DialogCellEditor).FullName);
		}
	}
}
