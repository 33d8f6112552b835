/*
 * Describes one property change as a shared key (event type, field definition, new value) plus a
 * list of affected view items, each paired with its own change type. The single-item constructor
 * builds a fresh key and a one-element list. The other constructor adopts a caller's list and key
 * as given, so several items can share one key. The type, field and value getters all read through
 * the key, so later writes to that key's public fields change what the event reports.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    public class PropertyChangedEvent : java.lang.Object {
        internal PropertyChangedEventKey keyField;
        [IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/properties/PropertyChangedEvent$ViewItemChange;>;")]
        private java.util.List _items;
        /// <summary>
        /// Shared by every instance and filled once in the static constructor; ModifiedFields
        /// returns this array itself, not a copy, so element writes are seen by every caller.
        /// </summary>
        internal static string[] modifiedFields;
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/properties/PropertyChangedEvent$ViewItemChange;>;")]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)42)]
        public virtual java.util.List getViewItemChanges() {
            // Returns the held list itself, so callers see and can change the event's contents;
            // after the single-item constructor it holds exactly one ViewItemChange.
            return _items;
        }
        [IKVM.Attributes.LineNumberTableAttribute((ushort)47)]
        public virtual PropertyChangedEventType getType() {
            // This and the other key getters dereference keyField, so an event built with a null
            // key fails when any of them is called.
            return keyField.eventType;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)138, (byte)162, (byte)233, (byte)61, (byte)236, (byte)69,
        140, (byte)107, (byte)116 })]
        public PropertyChangedEvent(com.daltedor.sharepoint.view.ViewItem item, com.daltedor.contentlibrary.metadata.FieldDefinition fieldDefinition, PropertyChangedEventType eventType, object newValue) {
            _items = new java.util.ArrayList();
            // The key must exist before initKey runs, because initKey only fills fields of the key
            // already held.
            keyField = new PropertyChangedEventKey();
            initKey(fieldDefinition, eventType, newValue);
            // The item's change type is the same eventType stored in the key, so getType and the
            // single entry agree for events built this way.
            _items.@add((object)new PropertyChangedEvent.ViewItemChange(item, eventType));
        }
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)134, (byte)162, (byte)109, (byte)109, (byte)109
        })]
        private void initKey(com.daltedor.contentlibrary.metadata.FieldDefinition fieldDefinition, PropertyChangedEventType eventType, object newValue) {
            // Called only from the single-item constructor; it overwrites all three key fields, so
            // none keeps a default value.
            keyField.eventType = eventType;
            keyField.fieldDefinition = fieldDefinition;
            keyField.newValue = newValue;
        }
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)138, (byte)98, (byte)252, (byte)60 })]
        static PropertyChangedEvent() {
            modifiedFields = new string[]{"Modified", "ModifiedBy"};
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/properties/PropertyChangedEvent$ViewItemChange;>" +
            ";Lcom/daltedor/sharepoint/sidebar/properties/PropertyChangedEventKey;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)136, (byte)162, (byte)233, (byte)53, (byte)236, (byte)77,
        104, (byte)104 })]
        public PropertyChangedEvent(java.util.List items, PropertyChangedEventKey keyP) {
            _items = new java.util.ArrayList();
            keyField = keyP;
            // Replaces the list made just above, so the event ends up holding the caller's list by
            // reference and later changes to it show up in getViewItemChanges.
            _items = items;
        }
        [IKVM.Attributes.LineNumberTableAttribute((ushort)52)]
        public virtual com.daltedor.contentlibrary.metadata.FieldDefinition getFieldDefinition() {
            return keyField.fieldDefinition;
        }
        [IKVM.Attributes.LineNumberTableAttribute((ushort)56)]
        public virtual object getNewValue() {
            return keyField.newValue;
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)17)]
        public PropertyChangedEventKey key {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => keyField;
            [IKVM.Attributes.HideFromJavaAttribute]
            private set => keyField = value;
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)25)]
        public static string[] ModifiedFields {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => modifiedFields;
        }
        public class ViewItemChange : java.lang.Object {
            public com.daltedor.sharepoint.view.ViewItem viewItem;
            public PropertyChangedEventType changeType;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)127, (byte)130, (byte)137, (byte)104, (byte)104 })]
            public ViewItemChange(com.daltedor.sharepoint.view.ViewItem viewItem, PropertyChangedEventType changeType) {
                this.viewItem = viewItem;
                this.changeType = changeType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)69)]
            public override string toString() {
                // Formats as item text, a comma, then the enum name, e.g. an item printing as
                // "Report" with ItemChanged gives "Report,ItemChanged"; the cast requires the view
                // item to be a non-null BaseViewItem.
                return new java.lang.StringBuilder(java.lang.String.valueOf(((com.daltedor.sharepoint.view.BaseViewItem)viewItem).toString())).append(",").append((object)changeType).toString();
            }
        }
    }
}
