// Stand-in for ca.beq.util.win32.registry.RegistryValue (the third-party Java registry library "jRegistryKey"): a named
// registry value with its kind and data. Data comes back in Java form: REG_DWORD as java.lang.Integer, REG_QWORD as
// java.lang.Long, REG_BINARY as byte[], REG_MULTI_SZ as string[], the string kinds as string.
using Microsoft.Win32;

namespace ca.beq.util.win32.registry
{
    public class RegistryValue : java.lang.Object
    {
        private readonly string _name;
        internal readonly RegistryValueKind Kind;
        private readonly object _data;

        public RegistryValue(string name, ValueType type, object data) : this(name, type.Kind, data) { }
        public RegistryValue(string name, string data) : this(name, RegistryValueKind.String, data) { }
        public RegistryValue(string name, int data) : this(name, RegistryValueKind.DWord, java.lang.Integer.valueOf(data)) { }
        public RegistryValue(string name, long data) : this(name, RegistryValueKind.QWord, java.lang.Long.valueOf(data)) { }
        public RegistryValue(string name, byte[] data) : this(name, RegistryValueKind.Binary, data) { }

        internal RegistryValue(string name, RegistryValueKind kind, object data)
        {
            _name = name;
            Kind = kind;
            _data = data;
        }

        /// <summary>Only makes sure this class is initialized (IKVM emits the call before some constructors).</summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public virtual string getName() => _name;

        public virtual object getData() => _data;

        public virtual string getStringValue()
        {
            if (_data is string[] lines) return string.Join("\n", lines);
            return _data?.ToString();
        }

        /// <summary>The value's name (callers list value names through it).</summary>
        public override string ToString() => _name;

        /// <summary>The data as Microsoft.Win32.Registry stores it.</summary>
        internal object toNative()
        {
            switch (_data)
            {
                case java.lang.Integer i: return i.intValue();
                case java.lang.Long l: return l.longValue();
                default: return _data;
            }
        }

        internal static object fromNative(object data, RegistryValueKind kind)
        {
            switch (kind)
            {
                case RegistryValueKind.DWord: return java.lang.Integer.valueOf(System.Convert.ToInt32(data));
                case RegistryValueKind.QWord: return java.lang.Long.valueOf(System.Convert.ToInt64(data));
                default: return data;
            }
        }
    }
}
