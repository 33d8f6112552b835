/*
 * Presents one string-valued metadata field in a property sheet and lets the user edit it in
 * place. The item reads its value from the field info, either the first entry of a choice or a
 * plain string. Under a branding condition, the literal strings "true" and "false" are replaced
 * with message texts. Edits are written back directly, except for File fields, which go through a
 * SetValueJob started by JUIUtil.execJob. While a document name is being edited, the extension
 * captured at construction is hidden: doSetValue strips it from the text, and doGetValue appends
 * it again.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using com.daltedor.common;
    using com.daltedor.contentlibrary.metadata;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.view;
    using java.lang;
    using org.eclipse.jface.viewers;
    using org.eclipse.swt.events;
    using org.eclipse.swt.widgets;
    using System;
    using Exception = System.Exception;
    using Object = System.Object;
    using String = System.String;

    /// <summary>
    ///  StringPropertyUIItem is a Presentation model for all Properties that support
    ///  String Value. 
    /// </summary>
    public class StringPropertyUIItem : BasePropertyUIItem
    {
        /// <summary>
        /// Original File extension.
        /// </summary>
        private String _fileExtension;

        /// <summary>
        ///  StringDescriptor ctor.
        /// </summary>
        /// <param name="fieldInfo"> field Info. </param>
        /// <param name="owner"> view items properties. </param>
        public StringPropertyUIItem(Field fieldInfo, ViewItemProperties owner)
            : base(fieldInfo, owner)
        {
            // Captured once at construction, so later edits re-append the extension the file had
            // when the item was built; non-file fields get an empty string, which doGetValue
            // treats as nothing to append.
            _fileExtension = isFileType() ? ((FileValue) _fieldInfo.getValue()).getExtension() : "";
        }

        /// <summary>
        ///  creates the StringPropertyDescriptor for the field.
        /// </summary>
        /// <returns>FieldPropertyDescriptor</returns>
        protected internal override FieldPropertyDescriptor createPropertyDescriptor()
        {
            // The item is passed twice: once as the typed StringPropertyUIItem that the nested
            // classes read through _item, and once as the base owner.
            StringFieldPropertyDescriptor descriptor = new StringFieldPropertyDescriptor(this, this);

            // Recurrence fields get a descriptor whose property editor is suppressed, so they have
            // no inline text editor.
            if (_fieldDefinition.getFieldType() == FieldTypeEnum.Recurrence)
            {
                descriptor.suppressPropertyEditor(true);
            }

            return descriptor;
        }

        /// <summary>
        ///  gets the string value of the property.
        /// </summary>
        public override Object getPropertyValue()
        {
            Object val;

            // The ContentType field and every ChoiceValue are read as the first entry of the
            // choice array; any other value is cast to StringValue.
            if (_fieldInfo.getDefinition().getName().Equals(ContentType)
                || _fieldInfo.getValue() is ChoiceValue)
            {
                val = ((ChoiceValue)_fieldInfo.getValue()).getValue()[0];
            }
            else
            {
                val = ((StringValue)_fieldInfo.getValue()).getValue();
            }

            // Only when the branding condition holds are the exact strings "true" and "false"
            // swapped for the PropertyMessages texts; any other value, and both of these when the
            // condition is false, is returned unchanged.
            if (BrandingProvider.BrandCondition.isTrue(new Object[0]))
            {
                if ("false".Equals(val))
                {
                    return PropertyMessages.PropertiesFalse;
                }
                
                if ("true".Equals(val))
                {
                    return PropertyMessages.PropertiesTrue;
                }
            }

            return val;
        }

        /// <summary>
        /// sets the string value of the property.
        /// </summary>
        public override void setValue(Object value)
        {
            // File fields are written inside a SetValueJob handed to JUIUtil.execJob instead of
            // here, and the return skips the direct write below.
            if (isFileType())
            {
                JUIUtil.execJob(new SetValueJob(this, value));

                return;
            }

            ((StringValue)_fieldInfo.getValue()).setValue((String)value);
        }

        /// <summary>
        ///  post value setting UI operation.
        /// </summary>
        public override void postSetValueUIOperation(Object value)
        {            
            // After a successful set, File items fire an ItemNameChanged event carrying the new
            // value; postHandleContentType then runs for every field type.
            if (isFileType())
            {
                fireItemNameChangedEvent(value);
            }

            postHandleContentType();
        }

        /// <summary>
        ///  handle setting value failure.
        /// </summary>
        /// <param name="value">setting value.</param>
        /// <param name="ex">the value exception.</param>
        public override void handleFailure(Object value, Exception ex)
        {
            // Base failure handling runs first; File items still fire the name-changed event with
            // the value that was attempted.
            base.handleFailure(value, ex);
            
            if (isFileType())
            {
                fireItemNameChangedEvent(value);
            }
        }

        /// <summary>
        ///  gets the display name of the property.
        /// </summary>
        public override String getDisplayName(ValueFormatter formatter)
        {
            return formatter.getSingleLineDisplayName(this);
        }
        
        /// <summary>
        /// checks style field it file type.
        /// </summary>
        private bool isFileType()
        {
            if (_fieldInfo.getDefinition().getFieldType() == FieldTypeEnum.File) return true;

            return false;
        }

        /// <summary>
        /// fires item name changed event.
        /// </summary>
        private void fireItemNameChangedEvent(Object value)    
        {
            // The event carries the owning item, this field's definition and the value that was
            // set or attempted.
            PropertyChangedEvent e = new PropertyChangedEvent(
                getItem(),
                _fieldDefinition,
                PropertyChangedEventType.ItemNameChanged,
                value);
            
            fireEvent(e);
        }

        #region FieldPropertyDescriptor

        /// <summary>
        /// Descriptor that ties the item to its cell editor and validator; _item gives the nested
        /// classes access to the item's private members such as isFileType and _fileExtension.
        /// </summary>
        internal class StringFieldPropertyDescriptor : FieldPropertyDescriptor
        {
            internal StringPropertyUIItem _item;

            internal StringFieldPropertyDescriptor(StringPropertyUIItem spuii, BasePropertyUIItem owner)
                : base(owner) 
            {
                _item = spuii;
            }

            /// <summary>
            /// property value validator. 
            /// </summary>
            public override ICellEditorValidator getValidator()
            {
                // The validator is created on the first request and then reused, because later
                // calls find the one stored by setValidator.
                if (base.getValidator() != null)
                {
                    return base.getValidator();
                }

                setValidator(new NameValidator(this));

                return base.getValidator();
            }

            /// <summary>
            /// returns <code>true</code> if name property of document.
            /// </summary>
            private bool namePropertyOfDocument()
            {
                // True only for File fields whose owning view item is a Document; this gates the
                // extension stripping, re-appending and validation below.
                if (_item.isFileType()
                    && _item._owner.getItem().getType() == ViewItemType.Document)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// creates the Impl CellEditor.
            /// </summary>
            protected internal override CellEditor createPropertyEditorImpl(Composite parent)
            {
                FieldPropertyDescriptor fpd = this;

                TextCellEditor cell = new ExtensionTextCellEditor(this, parent, fpd);

                // Attaches the validator returned by getValidator, which creates a NameValidator
                // when the descriptor had none.
                if (getValidator() != null)
                {
                    cell.setValidator(getValidator());
                }

                return cell;
            }

            /// <summary>
            /// Text cell editor that hides a document's extension while editing, restores the value
            /// on Escape and routes focus loss through a blocking adapter.
            /// </summary>
            internal class ExtensionTextCellEditor : TextCellEditor
            {
                /// <summary>
                /// focus listener object.
                /// </summary>
                internal FocusListener _focusListener;

                internal StringPropertyUIItem.StringFieldPropertyDescriptor _descriptor;
                
                private FieldPropertyDescriptor _fieldDescriptor;

                /// <summary>
                /// invokes super focusLost with blocking focus listener.
                /// </summary>
                protected internal virtual void superFocusLost()
                {
                    // Lets the adapter reach the base focusLost, since this class's own focusLost
                    // override forwards to the adapter; calling focusLost here instead would go
                    // back through the adapter.
                    base.focusLost();
                }

                public override void deactivate()
                {
                    base.deactivate();

                    // Re-enabling the item after deactivation is best effort: an exception from
                    // enableWithFocus is caught and ignored, so deactivation itself still
                    // completes.
                    try
                    {
                        _descriptor._item.enableWithFocus();
                    }
                    catch (Exception)
                    {
                    }
                }

                internal ExtensionTextCellEditor(StringPropertyUIItem.StringFieldPropertyDescriptor spuii, Composite parent, FieldPropertyDescriptor fpd) 
                    : base(parent)
                {
                    _descriptor = spuii;
                    _fieldDescriptor = fpd;
                    
                    // Created after base(parent) has run, so getControl returns the text control
                    // that the adapter wraps.
                    _focusListener = new BlockingFocusAdapter(this, getControl());
                }

                internal class BlockingFocusAdapter : EmbeddedFocusAdapter
                {
                    internal StringPropertyUIItem.StringFieldPropertyDescriptor.ExtensionTextCellEditor _editor;

                    internal BlockingFocusAdapter(ExtensionTextCellEditor spuii, Control control)
                        : base(control) 
                    {
                        _editor = spuii;
                    }

                    protected internal override void handleFocusLost(FocusEvent e)
                    {
                        // Focus loss reported by the adapter ends in the base editor's focusLost,
                        // reached through superFocusLost.
                        _editor.superFocusLost();
                    }
                }

                /// <summary>
                /// key event adding, aborting editing on 'Escape' key.
                /// </summary>
                protected internal override void keyReleaseOccured(KeyEvent keyEvent)
                {
                    base.keyReleaseOccured(keyEvent);

                    // Character 27 is the ASCII Escape code. A single-value item resets the editor
                    // to its current property value, and a multi-value item clears it to an empty
                    // string. doit is set to false so the key is not processed further, and the
                    // editor is then deactivated.
                    if (keyEvent.character == (char)27)
                    {
                        setValue(!_descriptor._item.isMultiValue()
                            ? _descriptor._item.getPropertyValue() : "");
                        
                        keyEvent.doit = false;

                        deactivate();
                    }
                    else if (keyEvent.character == '\r'
                        && _descriptor._item.isMultiValue() 
                        && JTextUtil.IsNullOrEmpty((String)getValue()))
                    {
                        // Enter on a multi-value item with empty or null text puts the owner's
                        // deleted-value marker into the editor, so the value read back afterwards
                        // is that marker instead of the empty text.
                        setValue(_fieldDescriptor.getOwner().getDeletedValue());
                    }
                 }

                /// <summary>
                /// handles focus lost with the blocker.
                /// </summary>
                protected internal override void focusLost()
                {
                    // Focus loss is sent to the blocking adapter instead of the base handling; the
                    // adapter reaches the base behavior through superFocusLost.
                    _focusListener.focusLost(null);
                }

                /// <summary>
                /// removes the file suffix from the original name.
                /// </summary>
                /// <param name="value"></param>
                protected internal override void doSetValue(Object value)
                {
                    // For a document name the text shown is the file name without its extension,
                    // for example "report" for "report.docx", since doGetValue adds the extension
                    // back.
                    if (_descriptor.namePropertyOfDocument())
                    {
                        value = JFileUtil.getFileNameWithoutExtension((String)value);
                    }
                    // A null value leaves the text unchanged; a non-null value replaces it and,
                    // when the text widget has focus, selects everything so typing overwrites it.
                    if (value != null)
                    {
                        base.doSetValue(value);
                        if (text.isFocusControl())
                        {
                            text.selectAll();
                        }
                    }
                }
                
                /// <summary>
                /// appends the original file extension to the edited name.
                /// </summary>
                protected internal override Object doGetValue()
                {
                    String textEditor = (String)base.doGetValue();

                    // The text is returned as typed for fields that are not document names, when
                    // no extension was captured, or when the text is empty. Otherwise the captured
                    // extension is concatenated directly after the text, with no separator added
                    // here.
                    if (!_descriptor.namePropertyOfDocument()
                        || JTextUtil.IsNullOrEmpty(_descriptor._item._fileExtension)
                        || JTextUtil.IsNullOrEmpty(textEditor))
                    {
                        return textEditor;
                    }

                    return new StringBuilder().append(textEditor)
                                              .append(_descriptor._item._fileExtension).toString();
                }
            }

            /// <summary>
            /// Name property Validator
            /// </summary>
            internal class NameValidator : java.lang.Object, ICellEditorValidator
            {
                internal StringPropertyUIItem.StringFieldPropertyDescriptor _descriptor;

                internal NameValidator(StringPropertyUIItem.StringFieldPropertyDescriptor spuii)
                {
                    _descriptor = spuii;
                }

                /// <summary>
                /// displays the error message if wrong new name,.
                /// </summary>
                private void showError(Control ctrl, String title, String errorMessage)
                {
                    // The message box is queued through JUIUtil.asyncExec rather than opened
                    // during validation itself.
                    JUIUtil.asyncExec(new ErrorMessageRunnable(this, ctrl, title, errorMessage));
                }

                public virtual String isValid(Object value)
                {
                    // Returns null, which JFace treats as valid, unless the field is a document
                    // name with no captured extension. In that case a name passes only if it has
                    // no extension of its own: for example, "notes" passes while "notes.txt" is
                    // rejected.
                    if (!_descriptor.namePropertyOfDocument()
                        || JTextUtil.notEmpty(_descriptor._item._fileExtension))
                    {
                        return null;
                    }

                    String name = (String)value;
                    if (JTextUtil.IsNullOrEmpty(JFileUtil.getFileExtension(name)))
                    {
                        return null;
                    }
                    
                    // The error box is shown in addition to returning the message, which JFace
                    // uses to mark the editor's value as invalid.
                    showError(_descriptor.getEditorContorl(), _descriptor.getDisplayName(), Messages.StringPropertyUIItem_NotChangeExtension);
                    
                    return Messages.StringPropertyUIItem_NotChangeExtension;
                }

                internal class ErrorMessageRunnable : java.lang.Object, Runnable 
                {
                    internal StringPropertyUIItem.StringFieldPropertyDescriptor.NameValidator _validator;

                    private Control _control;
                    private String _title;
                    private String _errorMessage;

                    internal ErrorMessageRunnable(StringPropertyUIItem.StringFieldPropertyDescriptor.NameValidator spuii, Control c, String title, String errorMessage)
                    {
                        _validator = spuii;
                        _control = c;
                        _title = title;
                        _errorMessage = errorMessage;
                    }

                    public virtual void run()
                    {
                        try
                        {
                            // The dialog is parented to the shell from the owning item's UI
                            // operation context.
                            JUIUtil.openErrorMessageBox(
                                _title,
                                _errorMessage,
                                _validator._descriptor._item._owner.getUIOperationContext().getShell());
                        }
                        finally
                        {
                            // Runs even if opening the dialog throws; focus moves to the control's
                            // parent only while the control is not disposed, because SWT rejects
                            // calls on disposed widgets.
                            if (_control != null && !_control.isDisposed())
                            {
                                _control.getParent().setFocus();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region SecondJob
        /// <summary>
        ///  setting Value second job.
        /// </summary>
        internal class SetValueJob : SecondJob
        {
            internal StringPropertyUIItem _item;
            private Object _value;

            internal SetValueJob(StringPropertyUIItem spuii, Object obj)
            {
                _item = spuii;
                _value = obj;
            }

            /// <summary>
            /// Performs the same StringValue write that setValue does for non-file fields, but
            /// inside the job that setValue started for File fields.
            /// </summary>
            protected internal override void run()
            {
                ((StringValue)_item._fieldInfo.getValue()).setValue((String)_value);
            }
        }
        #endregion
    }
}
