// Stand-in for ca.beq.util.win32.registry.ValueType (the third-party Java registry library "jRegistryKey"): the kind
// of a registry value, over Microsoft.Win32.RegistryValueKind.
using Microsoft.Win32;

namespace ca.beq.util.win32.registry
{
    public sealed class ValueType : java.lang.Object
    {
        /// <summary>The string kind (REG_SZ), as RegistrySettings.setProperty writes text.</summary>
        public static readonly ValueType __n2b13686936c8ed9f2d33c0d5 = new ValueType(RegistryValueKind.String);

        internal readonly RegistryValueKind Kind;

        private ValueType(RegistryValueKind kind) { Kind = kind; }

        public override string ToString() => Kind.ToString();
    }
}
