using ca.beq.util.win32.registry;

namespace com.daltedor.common
{
    /// <summary>Reads of Windows registry values the sidebar takes from the system.</summary>
    public class JRegUtil : java.lang.Object
    {
        /// <summary>The data of a value under HKEY_CURRENT_USER\path, or null when it is not there.</summary>
        public static object readUserRegistryValue(string path, string valueName)
        {
            try
            {
                RegistryValue value = new RegistryKey(RootKey.HKEY_CURRENT_USER, path).getValue(valueName);
                return value?.getData();
            }
            catch (RegistryException)
            {
                return null;
            }
        }

        /// <summary>Whether a program is registered for urls of the scheme (HKEY_CLASSES_ROOT\scheme has "URL Protocol").</summary>
        public static bool IsUrlProtocolRegistered(string scheme)
        {
            if (JTextUtil.IsNullOrEmpty(scheme)) return false;
            try
            {
                return new RegistryKey(RootKey.HKEY_CLASSES_ROOT, scheme).hasValue("URL Protocol");
            }
            catch (RegistryException)
            {
                return false;
            }
        }
    }
}
