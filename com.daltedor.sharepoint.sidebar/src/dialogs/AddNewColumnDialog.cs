/*
 * Asks for a new column name in a dialog with one labelled text field. When OK is pressed, the
 * typed name is checked against the set given to the constructor. A name already in the set shows
 * an error box and keeps the dialog open. Any other non-empty name is stored, and the caller reads
 * it through getValue after the dialog closes.
 */
using System;

using com.daltedor.common;

using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using Label = org.eclipse.swt.widgets.Label;
using Text = org.eclipse.swt.widgets.Text;
using Shell = org.eclipse.swt.widgets.Shell;
using java.util;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class AddNewColumnDialog : Dialog
    {

        /// <summary>
        /// These names are already taken, and a typed name that the set reports as contained is
        /// rejected.
        /// </summary>
        private readonly Set _columnNames;

        /// <summary>
        /// This field is only created in createDialogArea, so okPressed depends on the dialog area
        /// having been built first.
        /// </summary>
        private Text _columnName;

        private String _value;

        private bool validateColumnName(String columnName)
        {
            return !_columnNames.contains(columnName);
        }

        protected internal AddNewColumnDialog(Shell arg0, Set columnNames)
            : base(arg0)
        {
            _columnNames = columnNames;
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(VisibleColumnsMessages.DialogAddNewTitle);
            // Passing null clears the window icon instead of inheriting one.
            newShell.setImage((Image)null);
        }



        protected internal override Control createDialogArea(Composite parent)
        {
            var control = (Composite)base.createDialogArea(parent);
            control.setLayout(new GridLayout(2, false));

            var label = new Label(control, SWT.NONE);
            label.setText(VisibleColumnsMessages.DialogAddNewColumn);
            label.setLayoutData(new GridData());
            _columnName = new Text(control, SWT.BORDER | SWT.SINGLE);
            var gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
            gridData.widthHint = JUIUtil.scale(200);
            _columnName.setLayoutData(gridData);
            return control;
        }

        protected internal override void okPressed()
        {
            var columnName = _columnName.getText();
            // An empty field skips the duplicate check and still closes with OK, leaving _value
            // unset.
            if (!JTextUtil.IsNullOrEmpty(columnName))
            {
                if (!validateColumnName(columnName))
                {
                    var message = VisibleColumnsMessages.DialogDuplicateColumn;
                    var title = VisibleColumnsMessages.DialogDuplicateColumnTitle;

                    JUIUtil.openErrorMessageBox(title, message, getShell());

                    // Returning before base.okPressed keeps the dialog open so the user can
                    // correct the name.
                    return;
                }
                _value = columnName;
            }


            base.okPressed();
        }

        /// <summary>
        /// Returns null after Cancel or after OK with an empty field.
        /// </summary>
        public virtual string getValue()
        {
            return _value;
        }
    }
}
