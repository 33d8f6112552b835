/*
 * Defines a Java-style enumeration of four change kinds, PropertyChanged, ItemChanged,
 * ItemNameChanged and ItemError, with ordinals 0 to 3. The static constructor creates each
 * constant once and records them in declaration order in allValues. values() hands out copies of
 * that array, and valueOf looks a constant up by its exact name. The public properties expose the
 * internal fields, and the nested __Enum repeats the same ordinals as a plain .NET enum.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/properties/PropertyChangedEventType;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class PropertyChangedEventType : java.lang.Enum {
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PropertyChangedEventType propertyChanged;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PropertyChangedEventType itemChanged;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PropertyChangedEventType itemNameChanged;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PropertyChangedEventType itemError;
        /// <summary>
        /// Holds the constants in ordinal order; values() copies from here, so this order is the
        /// order callers see.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static PropertyChangedEventType[] allValues;
        [IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
        public static PropertyChangedEventType[] values() {
            // Copies into a new array of the same length on every call, so callers who reorder or
            // overwrite the result cannot affect the shared array; each call returns a fresh
            // 4-element array.
            PropertyChangedEventType[] d = allValues;
            PropertyChangedEventType[] a = d;
            int e = 0;
            int b;
            PropertyChangedEventType[] g = new PropertyChangedEventType[b = a.Length];
            PropertyChangedEventType[] c = g;
            IKVM.Runtime.ByteCodeHelper.arraycopy_fast((System.Array)d, e, (System.Array)g, 0, b);
            return c;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)3)]
        private PropertyChangedEventType(string str, int i) : base(str, i) {
            System.GC.KeepAlive((object)this);
            return;
        }
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)141, (byte)98, (byte)113, (byte)113, (byte)113, (byte)241,
        59 })]
        static PropertyChangedEventType() {
            // Each ordinal matches the constant's index in allValues, e.g. ItemNameChanged has
            // ordinal 2 and sits at index 2; new constants must keep ordinals and positions
            // aligned.
            propertyChanged = new PropertyChangedEventType("PropertyChanged", 0);
            itemChanged = new PropertyChangedEventType("ItemChanged", 1);
            itemNameChanged = new PropertyChangedEventType("ItemNameChanged", 2);
            itemError = new PropertyChangedEventType("ItemError", 3);
            allValues = new PropertyChangedEventType[] {propertyChanged, itemChanged, itemNameChanged, itemError};
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
        public static PropertyChangedEventType valueOf(string str) {
            // Matches the exact name given in the static constructor, so "ItemError" returns
            // itemError while "itemError" does not match and java.lang.Enum.valueOf throws
            // IllegalArgumentException.
            return (PropertyChangedEventType)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<PropertyChangedEventType>.Value,
                str);
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PropertyChangedEventType PropertyChanged {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => propertyChanged;
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PropertyChangedEventType ItemChanged {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => itemChanged;
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PropertyChangedEventType ItemNameChanged {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => itemNameChanged;
        }
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PropertyChangedEventType ItemError {
            [IKVM.Attributes.HideFromJavaAttribute]
            get => itemError;
        }
        /// <summary>
        /// These numbers must stay equal to the ordinals set in the static constructor so values
        /// can be converted between the two forms by number.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum {
            PropertyChanged = 0,
            ItemChanged = 1,
            ItemNameChanged = 2,
            ItemError = 3,
        }
    }
}
