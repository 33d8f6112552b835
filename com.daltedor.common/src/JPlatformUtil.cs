using Microsoft.Win32;

namespace com.daltedor.common
{
    /// <summary>Facts about the machine and the installation.</summary>
    public class JPlatformUtil : java.lang.Object
    {
        /// <summary>The sidebar is built for Windows (SWT's win32 port, the native libraries beside it); under Mono the
        /// stand-ins play Windows.</summary>
        public static bool isWindows()
        {
            return true;
        }

        /// <summary>Whether the code runs inside a Jazz team server (its repository service bundle is installed).</summary>
        public static bool isJazzServerExtension()
        {
            try
            {
                return org.eclipse.core.runtime.Platform.getBundle("com.ibm.team.repository.service") != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>Whether the application folder with its helper programs (daltedor.library.path) is there.</summary>
        public static bool hasBinFolder()
        {
            string path = java.lang.System.getProperty("daltedor.library.path");
            return !JTextUtil.IsNullOrEmpty(path) && System.IO.Directory.Exists(path);
        }

        /// <summary>Whether the .NET Framework 4 the helper programs need is installed.</summary>
        public static bool isDotNetFrameworkInstalled()
        {
            if (System.Type.GetType("Mono.Runtime") != null) return true;
            object install = readRegistry(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Install");
            return install is int i && i == 1;
        }

        /// <summary>The major version of the installed Internet Explorer, 0 when unknown.</summary>
        public static int getIEMajorVersion()
        {
            const string key = "SOFTWARE\\Microsoft\\Internet Explorer";
            string version = readRegistry(RegistryHive.LocalMachine, key, "svcVersion") as string
                             ?? readRegistry(RegistryHive.LocalMachine, key, "Version") as string;
            if (version == null) return 0;
            int dot = version.IndexOf('.');
            return int.TryParse(dot < 0 ? version : version.Substring(0, dot), out int major) ? major : 0;
        }

        /// <summary>"major.minor" of the product version (the sidebar bundle's version when the host set none).</summary>
        public static string getShortProductVersion()
        {
            string version = com.daltedor.utils.Utils.getProductVersion();
            if (JTextUtil.IsNullOrEmpty(version))
            {
                org.osgi.framework.Bundle bundle = org.eclipse.core.runtime.Platform.getBundle("com.daltedor.sharepoint.sidebar");
                version = bundle == null ? "" : bundle.getVersion().toString();
            }
            string[] parts = version.Split('.');
            return parts.Length < 2 ? version : parts[0] + "." + parts[1];
        }

        private static object readRegistry(RegistryHive hive, string path, string name)
        {
            try
            {
                using (RegistryKey root = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
                using (RegistryKey key = root.OpenSubKey(path))
                    return key?.GetValue(name);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
