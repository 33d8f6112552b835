/*
 * Edits a person-or-group field in a table cell, showing the current value as text and opening a
 * PersonOrGroupDialog to change it. Text for display comes from updateContents, which accepts
 * null, a ready string, or a PersonOrGroupValue converted through PersonOrGroupPropertyDescriptor.
 * openDialogBox chooses the dialog's starting value by whether the owning item is multi-valued and
 * passes the result back through the base class's getValue. Any exception while opening the dialog
 * is logged, and the cell then gets null instead of failing.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using ikvm.@internal;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.properties
{
    public class PersonOrGroupCellEditor : BaseDialogEditor
    {
        private static readonly Logger Log;
        /// <summary>
        /// Supplies both the dialog's title (through its definition) and the field handed to the
        /// dialog, and for single-value fields its current value seeds the dialog.
        /// </summary>
        private Field _filedInfo;
        private string _propertyName;

        public PersonOrGroupCellEditor(BasePropertyUIItem owner, Composite parent, int style, string displayName, Field filedInfo) : base(owner, parent, style)
        {
            this._propertyName = displayName;
            this._filedInfo = filedInfo;
        }

        static PersonOrGroupCellEditor()
        {
            Log = Logger.getLogger(ClassLiteral<PersonOrGroupCellEditor>.Value.getName());
        }

        /// <summary>
        /// Style 0 requests the default editor style.
        /// </summary>
        public PersonOrGroupCellEditor(BasePropertyUIItem owner, Composite parent, string displayName, Field filedInfo) : this(owner, parent, 0, displayName, filedInfo)
        {
        }

        /// <summary>
        /// Null and strings are shown as given. Any other value must be a PersonOrGroupValue, or
        /// the cast throws.
        /// </summary>
        protected internal override void updateContents(object value)
        {
            if (value == null)
            {
                base.updateContents(null);
            }
            else if (value is string)
            {
                base.updateContents(value);
            }
            else
            {
                base.updateContents(PersonOrGroupPropertyDescriptor.toString((PersonOrGroupValue)value));
            }
        }

        protected internal override object openDialogBox(Control cellEditorWindow)
        {
            object result;
            try
            {
                // The title comes from the field definition, not from the display name given to
                // the constructor.
                string displayName = this._filedInfo.getDefinition().getDisplayName();
                Field filedInfo = this._filedInfo;
                PersonOrGroupValue defaultValue;
                // Multi-value fields open the dialog from the owner's empty value. Single-value
                // fields open it from the field's current value.
                if (this._owner.isMultiValue())
                {
                    defaultValue = (PersonOrGroupValue)this._owner.getEmptyValue();
                }
                else
                {
                    defaultValue = (PersonOrGroupValue)this._filedInfo.getValue();
                }
                // The base class's getValue runs the dialog starting from defaultValue, and
                // whatever it returns becomes the editor's new value.
                result = this.getValue(new PersonOrGroupDialog(this.getShellForEditorDialog(cellEditorWindow), displayName, filedInfo, this.getOwner()), defaultValue);
            }
            catch (Exception e)
            {
                PersonOrGroupCellEditor.Log.log(Level.SEVERE, "PersonOrGroupCellEditor.openDialogBox failed.", e);
                // Returning null after logging gives the caller no new value, so the cell does not
                // apply any change.
                return null;
            }
            return result;
        }
    }
}
