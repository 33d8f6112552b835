/*
 * Mutable holder for an event's type, field definition and new value, with equality and hashing
 * over all three so two events that carry the same change compare as equal.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    public class PropertyChangedEventKey : java.lang.Object {
        public PropertyChangedEventType eventType;
        public com.daltedor.contentlibrary.metadata.FieldDefinition fieldDefinition;
        public object newValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)8)]
        public PropertyChangedEventKey() {
            return;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)16)]
        public override int hashCode() {
            // Hashes the same three fields that equals compares; the fields are public, so
            // changing one after the key is placed in a hash collection changes its hash.
            return com.daltedor.common.JTextUtil.getHashCode(new object[] {eventType, fieldDefinition, newValue});
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)137, (byte)98, (byte)101, (byte)99, (byte)105, (byte)99,
        104, (byte)111, (byte)63, (byte)11 })]
        public override bool equals(object obj) {
            // Identity shortcut before any field comparison.
            if ((object)this == obj) {
                return true;
            }
            // Also rejects null, since a null reference never matches the type test.
            if (!(obj is PropertyChangedEventKey)) {
                return false;
            }
            PropertyChangedEventKey other = (PropertyChangedEventKey)obj;
            // The event type is compared by reference, which works because each enum constant
            // exists as a single instance; the field definition and value go through
            // JTextUtil.nullEquals.
            if ((object)eventType == (object)other.eventType && com.daltedor.common.JTextUtil.nullEquals((object)fieldDefinition, (object)
               other.fieldDefinition) && com.daltedor.common.JTextUtil.nullEquals(newValue, other.newValue)) return true;
            return false;
        }
    }
}
