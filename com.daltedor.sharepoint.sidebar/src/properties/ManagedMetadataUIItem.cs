/*
 * Supplies the sidebar property editor for a managed metadata (taxonomy) field, whose values are
 * ITerm arrays carried in ArrayWrapper objects. getPropertyValue wraps the field's current terms.
 * getStringValue turns a wrapped array into display text, and TermsLabelProvider routes that text
 * through the base label provider. Two shared static sentinels stand for a deleted value (one
 * slot) and an empty value (zero slots). The base class is handed these through getDeletedValue,
 * getEmptyValue and isEmptyValue.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using global::System;
    using global::IKVM.Attributes;
    using global::com.daltedor.common;
    using global::com.daltedor.contentlibrary.metadata;
    using global::ikvm.@internal;
    using global::java.lang;
    using global::org.eclipse.jface.viewers;
    
    
    public class ManagedMetadataUIItem : BasePropertyUIItem
    {
        
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static ArrayWrapper s_deletedValue;
        
        internal static ArrayWrapper s_emptyValue;
        
        [Signature("(Lcom/daltedor/common/ArrayWrapper<Lcom/daltedor/contentlibrary/metadata/ITerm;>;)Ljava/lang/String;")]
        [LineNumberTable(new byte[] {
                159, 130, 98, 116, 109, 103, 114, 104, 100, 124, 
                255, 13, 61, 237, 69})]
        public virtual string getStringValue(ArrayWrapper val) {
            // The deleted sentinel, matched by ArrayWrapper.equals, renders as an empty string
            // before any cast or term access happens.
            if (ManagedMetadataUIItem.s_deletedValue.equals(((object)(val))))
                return "";
            ITerm[] array = ((ITerm[])val.arr);
            string text = "";
            // The field definition must be a TaxonomyFieldDefinition. The choice between full path
            // and plain label is made once and applies to every term.
            bool pathRendered = ((TaxonomyFieldDefinition)(object)_fieldDefinition).isPathRendered();
            for (int i = 0; (i < array.Length); i++) {
                // The separator goes before every term except the first, so terms A, B, C give "A;
                // B; C". A zero-length array skips the loop and returns "".
                if ((i != 0)) {
                    text = new StringBuilder(java.lang.String.valueOf(text)).append("; ").toString();
                }
                text = new StringBuilder(java.lang.String.valueOf(text)).append(pathRendered ? array[i].getPath() : array[i].getLabel()).toString();
            }
            return text;
        }
        
        [LineNumberTable(33)]
        public override object getPropertyValue() {
            // Wrapping the raw term array lets the value be compared against the static sentinels
            // and passed to getStringValue.
            return new ArrayWrapper(((TaxonomyValue)this._fieldValue).getValue());
        }
        
        [LineNumberTable(new byte[] {
                159, 138, 98, 113, 241, 61})]
        static ManagedMetadataUIItem() {
            // The deleted sentinel is a one-element array whose only slot is null. Its length
            // alone tells it apart from the zero-length empty sentinel below.
            s_deletedValue = new ArrayWrapper(new ITerm[1]);
            ManagedMetadataUIItem.s_emptyValue = new ArrayWrapper(new ITerm[0]);
        }
        
        [LineNumberTable(new byte[] {
                159, 137, 130, 107})]
        public ManagedMetadataUIItem(Field fieldInfo, ViewItemProperties owner) : 
                base(fieldInfo, owner) {
        }
        
        [LineNumberTable(new byte[] {
                159, 136, 162, 109})]
        protected internal override FieldPropertyDescriptor createPropertyDescriptor() {
            // The cast assumes the field's definition is a taxonomy definition. The descriptor
            // receives both this item and that definition.
            TaxonomyFieldDefinition taxonomyFieldDefinition = ((TaxonomyFieldDefinition)(object)this._fieldDefinition);
            return new ManagedMetadataPropertyDescriptor(this, taxonomyFieldDefinition);
        }
        
        [LineNumberTable(new byte[] {
                159, 133, 130, 110})]
        public override object decodeValueWithoutDeleted(object val) {
            // The base method handles the deleted case. What comes back here is unwrapped to the
            // raw ITerm array, and null stays null.
            ArrayWrapper arrayWrapper = ((ArrayWrapper)base.decodeValueWithoutDeleted(val));
            return ((object)arrayWrapper == null) ? null : ((ITerm[])arrayWrapper.arr);
        }
        
        /// <summary>
        /// Expects a raw ITerm array, the form decodeValueWithoutDeleted returns. It writes through
        /// _fieldInfo.getValue() cast to TaxonomyValue.
        /// </summary>
        [LineNumberTable(new byte[] {
                159, 131, 66, 126})]
        public override void setValue(object value) {
            ((TaxonomyValue)this._fieldInfo.getValue()).setValue(((ITerm[])value));
        }
        
        [LineNumberTable(63)]
        public virtual string getStringValue() {
            // Formats the current field value with the same join rules as the overload above.
            return this.getStringValue(((ArrayWrapper)this.getPropertyValue()));
        }
        
        [LineNumberTable(new byte[] {
                159, 125, 66, 104})]
        public override LabelProvider getDefaultLabelProvider() {
            // The base provider is kept so that its formatting still applies to the joined term
            // text.
            LabelProvider labelProvider = base.getDefaultLabelProvider();
            return new TermsLabelProvider(this, labelProvider);
        }
        
        [LineNumberTable(82)]
        public override string getDisplayName(ValueFormatter formatter) {
            // Display-name formatting is left entirely to the supplied ValueFormatter.
            return formatter.getManagedMetadataDisplayName(this);
        }
        
        [LineNumberTable(87)]
        protected internal override object getDeletedValue() {
            return s_deletedValue;
        }
        
        [LineNumberTable(92)]
        public override object getEmptyValue() {
            return ManagedMetadataUIItem.s_emptyValue;
        }
        
        [LineNumberTable(97)]
        protected internal override bool isEmptyValue(object val) {
            // A value counts as empty only when it equals s_emptyValue under ArrayWrapper.equals.
            return ManagedMetadataUIItem.s_emptyValue.equals(val);
        }
        
        /// <summary>
        /// Returns the very same instance as s_emptyValue, so both names refer to one empty
        /// sentinel.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ArrayWrapper s_emptyNullValue {
            [HideFromJava]
            get {
                return ManagedMetadataUIItem.s_emptyValue;
            }
        }
        
        /// <summary>
        /// Converts a wrapped term array to text for viewers, using the owning item's rules for
        /// joining.
        /// </summary>
        [EnclosingMethod(null, "getDefaultLabelProvider", "()Lorg.eclipse.jface.viewers.LabelProvider;")]
        internal class TermsLabelProvider : LabelProvider {
            
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ManagedMetadataUIItem _item;
            
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private LabelProvider _baseProvider;
            
            [LineNumberTable(new byte[] {
                    159, 142, 98, 239, 160, 68})]
            internal TermsLabelProvider(ManagedMetadataUIItem mmuii, LabelProvider lp) {
                this._item = mmuii;
                this._baseProvider = lp;
            }
            
            [LineNumberTable(new byte[] {
                    159, 124, 66, 100, 137, 115})]
            public override string getText(object element) {
                string s;
                // A null element becomes an empty string, which is still passed to the base
                // provider rather than returned directly.
                if (element == null)
                {
                    s = "";
                }
                else
                {
                    s = this._item.getStringValue(((ArrayWrapper)element));
                }
                // The base provider receives the already-joined string, not the original
                // ArrayWrapper.
                return this._baseProvider.getText(((object)(s)));
            }
        }
    }
}
