/*
 * Opens either a date-only or a date-and-time dialog for a property cell, chosen by the isDateOnly
 * flag. The dialog is seeded with the cell's current text and the owning item's validator. The
 * base class's getValue(dlg, val) turns the dialog result into the returned cell value.
 */
using System;

using com.daltedor.common;

using ikvm.extensions;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.properties
{
    public class DateTimeCellDialogEditor : BaseDialogEditor
    {
        private static Logger Log = Logger.getLogger((typeof(org.eclipse.jface.viewers.DialogCellEditor)).FullName);

        internal String _propertyName;
        internal bool _isDateOnly;

        public DateTimeCellDialogEditor(BasePropertyUIItem owner, org.eclipse.swt.widgets.Composite parent, int style, String displayName, bool isDateOnly)
            : base(owner, parent, style)
        {
            _propertyName = displayName;
            _isDateOnly = isDateOnly;
        }
        
        protected internal override Object openDialogBox(org.eclipse.swt.widgets.Control cellEditorWindow)
        {
            try
            {
                // Cell values are expected to be strings; a non-string value throws here and is
                // caught below.
                String val = (String)getValue();

                        
                PropertyDialog dlg;
                if (_isDateOnly)
                {
                    dlg = new DateDialog(getShellForEditorDialog(cellEditorWindow), val, _propertyName, getOwner().getValidator());
                }
                else 
                { 
                    dlg = new DateTimeDialog(getShellForEditorDialog(cellEditorWindow), val, _propertyName, getOwner().getValidator()); 
                }
                
                return getValue(dlg, val);
                        
            }
            catch (Exception ex)
            {
                Log.log(Level.SEVERE, "DateTimeSetEditor.openDialogBox failed.", ex);
            }
            // Null is returned after any failure caught above, including one raised while the
            // dialog runs.
            return null;
        }
    }
}
