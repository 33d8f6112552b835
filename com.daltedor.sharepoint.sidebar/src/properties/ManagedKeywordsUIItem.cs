/*
 * Presents and edits a taxonomy (managed keyword) field as a list of ITerm values inside the
 * sidebar property view. The item caches the field's terms in _terms and hands them out wrapped in
 * ArrayWrapper, the form in which descriptors, editors and label providers exchange values. The
 * nested descriptor builds a ManagedKeywordsEditor seeded with those terms, and the label provider
 * turns a wrapped array into delimiter-joined text. After setValue writes new terms into the
 * field, postSetValueUIOperation pushes the re-read terms back into the open editor, so the two
 * calls must run in that order.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
    public class ManagedKeywordsUIItem : BasePropertyUIItem
    {
        /// <summary>
        /// Shared marker for "no terms": a wrapper around a zero-length array.
        /// </summary>
        public static ArrayWrapper s_emptyValue =
            new ArrayWrapper(new ITerm[0]);

        /// <summary>
        /// Shared marker for a deletion: a one-element array whose only slot is null, so it differs
        /// from s_emptyValue in length. applyValue assigns this exact instance.
        /// </summary>
        public static ArrayWrapper s_deleteValue =
            new ArrayWrapper(new ITerm[1]);

        /// <summary>
        /// Cached copy of the field's terms, refreshed from the TaxonomyValue after every setValue.
        /// </summary>
        private ITerm[] _terms;
        
        public ManagedKeywordsUIItem(Field fieldInfo, ViewItemProperties owner) 
            : base(fieldInfo, owner)
        {
            _terms=((TaxonomyValue) _fieldValue).getValue();
        }

        private TaxonomyFieldDefinition getTaxonomyDescription()
        {
            return (TaxonomyFieldDefinition) _fieldDefinition;
        }

        /// <summary>
        /// Joins the terms with the first configured tag delimiter, using each term's path when the
        /// definition renders paths and its label otherwise. For two terms labelled A and B with
        /// delimiter ";", the result is "A;B". An empty array yields "", and a single term never
        /// reads the delimiter array.
        /// </summary>
        private string getStringValue(
            ITerm[] terms, TaxonomyFieldDefinition taxDesc)
        {
            string[] delimeters=ResourceProvider.instance(_owner.getItem()).getTagsDelimeters();
            string text = "";
            int i = taxDesc.isPathRendered() ? 1 : 0;
            for (int j = 0; j < terms.Length; j++)
            {
                if (j != 0)
                    text =text+delimeters[0];
                text = text+ ((i == 0) ? terms[j].getLabel() : terms[j].getPath());
            }
            return text;
        }

        public override object decodeValueWithoutDeleted(object val)
        {
            // The base returns either null or an ArrayWrapper; only a non-null wrapper is
            // unwrapped to its ITerm array.
            ArrayWrapper wrapper = (ArrayWrapper) base.decodeValueWithoutDeleted(val);
            return (wrapper == null) ? null : (ITerm[])(object[])wrapper.arr;
        }

        protected internal override FieldPropertyDescriptor createPropertyDescriptor()
        {
            return new KeywordsPropertyDescriptor(this, this);
        }

        public override LabelProvider getDefaultLabelProvider()
        {
            LabelProvider lp=base.getDefaultLabelProvider();
            return new KeywordsLabelProvider(this,lp);
        }

        public override void setValue(object value)
        {
            ITerm[] terms=(ITerm[]) value;
            ((TaxonomyValue) _fieldInfo.getValue()).setValue(terms);
            // Re-reads the terms from the field value rather than keeping the argument, so _terms
            // holds whatever the TaxonomyValue now returns.
            _terms = ((TaxonomyValue) _fieldInfo.getValue()).getValue();
        }

        public override void postSetValueUIOperation(object value)
        {
            // Relies on setValue having already refreshed _terms and on the descriptor's editor
            // being a ManagedKeywordsEditor.
            ManagedKeywordsEditor editor=(ManagedKeywordsEditor) getPropertyDescriptor().getEditor();
            editor.updateValue(_terms);
        }

        public override object getPropertyValue()
        {
            // A new wrapper is built on each call, around the cached array itself.
            return new ArrayWrapper((object[]) _terms);
        }

        public override string getDisplayName(ValueFormatter formatter)
        {
            return formatter.getManagedKeywordsDisplayName(this);
        }

        public virtual string getStringValue()
        {
            return getStringValue(_terms, getTaxonomyDescription());
        }

        public override object getEmptyValue()
        {
            return s_emptyValue;
        }

        protected internal override object getDeletedValue()
        {
            return s_deleteValue;
        }

        protected internal override bool isEmptyValue(object val)
        {
            // Only a value equal to the delete marker counts here; the zero-length s_emptyValue is
            // compared the same way.
            return s_deleteValue.equals(val);
        }

        internal class KeywordsPropertyDescriptor : FieldPropertyDescriptor
        {
            internal ManagedKeywordsUIItem _item;
            
            internal KeywordsPropertyDescriptor(ManagedKeywordsUIItem mkuii, BasePropertyUIItem owner)
                :
                    base(owner)
            {
                this._item=mkuii;
            }

            protected internal override CellEditor createPropertyEditorImpl(Composite parent)
            {
                // The editor starts from the item's currently cached terms. A validator is copied
                // over only when the descriptor has one.
                ManagedKeywordsEditor editor=new ManagedKeywordsEditor(_item,parent,this._item.getTaxonomyDescription(),this._item._terms);
                if (getValidator() != null)
                {
                    editor.setValidator(getValidator());
                }
                return editor;
            }

            protected internal override Control createValueControlImpl(Composite parent, object objVal, PropertiesFormModel.View view)
            {
                Control text = ManagedMetadataPropertyDescriptor.createValueControlWithTagsLinks(parent,
                    objVal, view);
                // Prefers the control with tag links and falls back to the base control when that
                // helper returns null.
                return text != null ? text : base.createValueControlImpl(parent, objVal, view);
            }

            protected internal override bool getAddValueToAccessible(Control source)
            {
                return false;
            }
        }

        internal class ManagedKeywordsEditor : CellEditor, ISuggestedListOwner
        {
            private TextWithSuggestedList _suggestedList;

            private TaxonomyFieldDefinition _desc;

            private BasePropertyUIItem _owner;

            private ArrayWrapper _resultValue;
            
            public ManagedKeywordsEditor(BasePropertyUIItem owner,Composite parent,TaxonomyFieldDefinition desc,ITerm[] terms) : base(parent)
            {
                string[] delimeters = ResourceProvider.instance(owner.getItem()).getTagsDelimeters();
                this._desc = desc;
                // The suggested list must exist before create(parent), because createControl
                // returns the list's text widget and returns null while the list is unset.
                this._suggestedList = new TextWithSuggestedList(this,new TermLabelsProvider(this._desc,java.lang.Boolean.valueOf(this._desc.isPathRendered())),parent,null,new ManagedKeywordsEditor.DelimiterStyle(this,delimeters));
                // The initial result is whatever the new list reports as selected.
                this._resultValue = new ArrayWrapper(this._suggestedList.getSelectedItems());
                create(parent);
                this._owner = owner;
            }

            public virtual void applyValue(int reason)
            {
                // When the reason is 1 and a multi-valued owner has no selection, the result
                // becomes the shared delete marker. Every other case wraps the current selection,
                // which may be empty. The editor is then marked dirty, listeners are notified and
                // the editor is deactivated.
                if (1 == reason && this._owner.isMultiValue() && JColl.isNullOrEmpty((object[])(ITerm[])(object)this._suggestedList.getSelectedItems()))
                {
                    this._resultValue= ManagedKeywordsUIItem.s_deleteValue;
                }
                else
                {
                    this._resultValue = new ArrayWrapper(this._suggestedList.getSelectedItems());
                }
                markDirty();
                fireApplyEditorValue();
                deactivate();
            }

            protected internal override void doSetValue(object value)
            {
                // A single-valued owner takes the supplied wrapper. A multi-valued owner always
                // starts from the empty marker, so the list is cleared whatever value was passed.
                this._resultValue=((!this._owner.isMultiValue())?(ArrayWrapper) value: ManagedKeywordsUIItem.s_emptyValue);
                this._suggestedList.setValue((ITerm[]) (object[]) this._resultValue.arr);
            }
            
            public virtual void updateValue(ITerm[] terms)
            {
                this._suggestedList.setValue(terms);
            }
            
            public virtual void onCancel()
            {
                fireCancelEditor();
            }
            
            public override CellEditor.LayoutData getLayoutData()
            {
                return new CellEditor.LayoutData();
            }

            protected internal override object doGetValue()
            {
                return this._resultValue;
            }

            protected internal override void doSetFocus()
            {
                this.getControl().setFocus();
            }
            
            public override void dispose()
            {
                // The suggested list is disposed before the base editor.
                _suggestedList.dispose();
                base.dispose();
            }
            
            protected internal override void focusLost()
            {
                // The value is applied with reason 0 only while the editor is active, so a focus
                // loss after deactivation does nothing.
                if (isActivated())
                    applyValue(0);

            }

            public virtual void onFocusLost()
            {
                // Routes the focus loss through the suggested list with reason 0, so the list
                // drives the apply.
                this._suggestedList.invokeApplyValue(true, 0);
            }

            protected internal override Control createControl(Composite parent)
            {
                return (this._suggestedList == null) ? null : this._suggestedList.getText();
            }

            /// <summary>
            /// Supplies the configured tag delimiters as the separators of the styled text field.
            /// </summary>
            internal class DelimiterStyle : StyledTextWithPopupMenu.Style
            {
                internal ManagedKeywordsUIItem.ManagedKeywordsEditor _editor;

                private string[] _delimiters;
                
                internal DelimiterStyle(ManagedKeywordsUIItem.ManagedKeywordsEditor mkuiimke, string[] strarr)
                {
                    this._editor= mkuiimke;
                    this._delimiters = strarr;
                }

                public override string[] getSeparators()
                {
                    return this._delimiters;
                }
            }
        }

        internal class KeywordsLabelProvider : LabelProvider
        {
            internal ManagedKeywordsUIItem _item;
            
            internal KeywordsLabelProvider(ManagedKeywordsUIItem mkuii,LabelProvider lp)
            {
                this._item = mkuii;
                this._lp = lp;
            }

            public override string getText(object element)
            {
                // The element must be an ArrayWrapper holding terms. The joined string is then
                // passed through the wrapped provider's getText.
                ITerm[] terms = (ITerm[])(object[])((ArrayWrapper)element).arr;
                string text = _item.getStringValue(terms, this._item.getTaxonomyDescription());
                return this._lp.getText(text);
            }
            
            private LabelProvider _lp;
        }
    }
}
