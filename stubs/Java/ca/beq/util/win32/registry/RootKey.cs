// Stand-in for ca.beq.util.win32.registry.RootKey (the third-party Java registry library "jRegistryKey"; no package
// registry serves it): the registry hives, over Microsoft.Win32.RegistryHive.
// Several of the callers' names stand for the same hive; they are the same instance, so equals compares hives.
using Microsoft.Win32;

namespace ca.beq.util.win32.registry
{
    public sealed class RootKey : java.lang.Object
    {
        public static readonly RootKey HKEY_CLASSES_ROOT = new RootKey(RegistryHive.ClassesRoot, "HKEY_CLASSES_ROOT");
        public static readonly RootKey HKEY_CURRENT_USER = new RootKey(RegistryHive.CurrentUser, "HKEY_CURRENT_USER");
        public static readonly RootKey HKEY_LOCAL_MACHINE = new RootKey(RegistryHive.LocalMachine, "HKEY_LOCAL_MACHINE");
        public static readonly RootKey HKEY_USERS = new RootKey(RegistryHive.Users, "HKEY_USERS");
        public static readonly RootKey HKEY_CURRENT_CONFIG = new RootKey(RegistryHive.CurrentConfig, "HKEY_CURRENT_CONFIG");

        // Names the callers use (RegistrySettings.createProvider maps 0x80000000..0x80000005 onto them; the user and
        // provisioned settings, RegistryPreferences' user/system roots and NativeFragmentStartup's HKLM settings).
        public static readonly RootKey __n8ddc590901122d6dab91139f = HKEY_CLASSES_ROOT;
        public static readonly RootKey __n85be260f79a36e5d0697fc86 = HKEY_CURRENT_USER;
        public static readonly RootKey __n57bbced107a73ceeb04098c1 = HKEY_CURRENT_USER;
        public static readonly RootKey __n342a65885e25447c31c7b416 = HKEY_LOCAL_MACHINE;
        public static readonly RootKey __n7b3a2ecf0bd69f7a81c42116 = HKEY_LOCAL_MACHINE;
        public static readonly RootKey __n8b554544acf042fa428f4169 = HKEY_USERS;
        public static readonly RootKey __n0feae23b76bfc3591ede9043 = HKEY_CURRENT_CONFIG;

        internal readonly RegistryHive Hive;
        private readonly string _name;

        private RootKey(RegistryHive hive, string name)
        {
            Hive = hive;
            _name = name;
        }

        public override string ToString() => _name;
    }
}
