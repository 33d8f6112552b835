/*
 * Represents a rating field in the sidebar properties. It reads the stored number as a Double,
 * hands display naming to the ValueFormatter and hands editing to a RatingPropertyDescriptor.
 * Values written through setValue are ignored.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    using System;
    using Sfn = global::ikvm.@internal.SuppressFillInStackTraceAttribute;
    using System.Runtime.CompilerServices;
    using global::com.daltedor.contentlibrary.metadata;

    
    public partial class RatingUIItem : global::com.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 140, 130, 107})]
        public RatingUIItem(Field fieldInfo, ViewItemProperties owner) : 
                base(fieldInfo, owner) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(15)]
        public override string getDisplayName(com.daltedor.sharepoint.sidebar.properties.ValueFormatter formatter) {
            // The formatter receives this item and supplies the rating-specific display name.
            return formatter.getRatingDisplayName(this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(20)]
        protected internal override com.daltedor.sharepoint.sidebar.properties.FieldPropertyDescriptor createPropertyDescriptor() {
            // Each call builds a new descriptor for this item. That descriptor's constructor reads
            // the item's rated social data.
            return new com.daltedor.sharepoint.sidebar.properties.RatingPropertyDescriptor(this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 136, 98, 115, 110})]
        public override object getPropertyValue() {
            // A field with no value reads as 0.0 rather than null, so callers always get a Double.
            // Otherwise the value is cast to NumberValue, which relies on rating fields holding
            // numeric values.
            if (!this._fieldInfo.getValue().hasValue()) {
                return global::java.lang.Double.valueOf(0F);
            }
            return global::java.lang.Double.valueOf(((NumberValue)(this._fieldInfo.getValue())).getValue());
        }
        
        /// <summary>
        /// Incoming values are ignored. The field's value is never changed through this method.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(32)]
        public override void setValue(object value) {
        }
    }
}
