/*
 * Manages whether the application starts at Windows logon by adding or removing a named value
 * under the registry Run key. getRunOnStartup reports it enabled when that value exists under
 * HKEY_LOCAL_MACHINE or, failing that, HKEY_CURRENT_USER. setRunOnStartup(true) reads the install
 * folder from the registry, builds a quoted shortcut command from it, and writes that command
 * under the current user's Run key only. setRunOnStartup(false) deletes the value from whichever
 * hive getStatupKey finds first. Outcomes come back as integer status codes instead of exceptions,
 * and failures are logged.
 */
namespace com.daltedor.common.win32
{
    using System;
    using ca.beq.util.win32.registry;
    using IKVM.Attributes;
    using java.util.logging;
    using Level = java.util.logging.Level;

    public class RunOnStartupManager : java.lang.Object
    {
        
        /// <summary>
        /// Subpath relative to a hive root; the same path is checked under both HKEY_LOCAL_MACHINE
        /// and HKEY_CURRENT_USER.
        /// </summary>
        private const string autoRunRootKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        
        private const string autoRunValueName = "spnotes";
        
        private const string executableArgs = "-minimized";
        
        private const string executableName = "harmon.ie for SharePoint.lnk";
        
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        
        private const string spinRootKey = "Software\\harmon.ie for SharePoint";
        
        private const string spinValueName = "Path";
        
        private const int STATUS_ERROR = -1;
        
        public const int STATUS_OK = 0;
        
        [System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID callerID;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute(new byte[] {
            159, 130, 162, 113, 118, 163, 113, 118, 
            163})]
        private static RegistryKey getStatupKey()
        {
            // The machine hive is checked first, so when both hives hold the value the
            // HKEY_LOCAL_MACHINE key is the one returned.
            RegistryKey key = new RegistryKey(RootKey.HKEY_LOCAL_MACHINE, autoRunRootKey);
            if (key.exists() && key.hasValue(autoRunValueName))
            {
                return key;
            }
            key = new RegistryKey(RootKey.HKEY_CURRENT_USER, autoRunRootKey);
            if (key.exists() && key.hasValue(autoRunValueName))
            {
                return key;
            }
            // Null means neither hive has the value; getRunOnStartup reads this as not enabled.
            return null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute(new byte[] {
            159, 132, 66, 109, 118, 109, 191, 14})]
        private static string getSpinPath(RootKey root)
        {
            RegistryKey key = new RegistryKey(root, spinRootKey);
            if (key.exists() && key.hasValue(spinValueName))
            {
                RegistryValue path = key.getValue(spinValueName);
                // trimRight is applied with a backslash argument before one backslash is appended,
                // so the result ends in a separator and executableName can be concatenated
                // directly.
                return new java.lang.StringBuilder().append(JTextUtil.trimRight(path.getStringValue(), "\\")).append("\\").toString();
            }
            // Null when either the key or its Path value is missing in this hive.
            return null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute(new byte[] {
            159, 134, 130, 108})]
        private static string getSpinPath()
        {
            // A machine-wide install path wins; the user hive is only a fallback.
            string path = getSpinPath(RootKey.HKEY_LOCAL_MACHINE);
            return path == null ? getSpinPath(RootKey.HKEY_CURRENT_USER) : path;
        }
        
        [LineNumberTableAttribute(new byte[] {
            159, 137, 98, 250, 58})]
        static RunOnStartupManager()
        {
            // The logger is named after the class's full name and looked up with this class's
            // caller identity.
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<RunOnStartupManager>.Value.getName(), getCallerID());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute((ushort)15)]
        public RunOnStartupManager()
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute((ushort)29)]
        public static bool getRunOnStartup()
        {
            // Only the presence of the value is checked, not whether the command it holds still
            // points at an existing file.
            if (getStatupKey() != null)
            {
                return true;
            }
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute(new byte[] {
            159, 126, 161, 67, 100, 117, 103, 100, 
            127, 22, 163, 113, 127, 38, 191, 8, 
            117, 104, 101, 223, 2, 131, 99, 119})]
        public static int setRunOnStartup(bool value)
        {
            // Any exception raised by the registry calls is logged and mapped to STATUS_ERROR, so
            // callers only ever see a status code.
            try
            {
                if (value)
                {
                    Log.log(Level.FINEST, "Setting SPIN to launch on startup");
                    string path = getSpinPath();
                    // Without an install folder no command can be built, so this returns before
                    // the registry is written.
                    if (path == null)
                    {
                        Log.log(Level.SEVERE, "Failed to get SPIN path");
                        return STATUS_ERROR;
                    }
                    // Enabling always writes under HKEY_CURRENT_USER, even when an existing entry
                    // was found under HKEY_LOCAL_MACHINE.
                    RegistryKey runKey = new RegistryKey(RootKey.HKEY_CURRENT_USER, autoRunRootKey);
                    // The full shortcut path (folder plus executableName) is passed through
                    // JTextUtil.quote. A space and executableArgs follow, so the stored value is
                    // that quoted path followed by " -minimized".
                    string spinRunValue = new java.lang.StringBuilder().append(JTextUtil.quote(new java.lang.StringBuilder().append(path).append(executableName).toString())).append(" ").append(executableArgs).toString();
                    runKey.setValue(new RegistryValue(autoRunValueName, spinRunValue));
                }
                else
                {
                    Log.log(Level.FINEST, "Setting SPIN to stop launching on startup");
                    // Each call clears only the first hive found, with HKEY_LOCAL_MACHINE checked
                    // before HKEY_CURRENT_USER.
                    RegistryKey key = getStatupKey();
                    // If no value exists the startup entry is already absent, and the call still
                    // returns STATUS_OK.
                    if (key != null)
                    {
                        key.deleteValue(autoRunValueName);
                    }
                }
            }
            catch (Exception e)
            {
                Log.log(Level.SEVERE, "Failed setting or removing SPIN from statup", e);
                return STATUS_ERROR;
            }
            return STATUS_OK;
        }
        /// <summary>
        /// Created on first use and cached in the static field; the static initializer reaches this
        /// before the logger is assigned.
        /// </summary>
        internal static ikvm.@internal.CallerID getCallerID() {
            if ((object)callerID == null) callerID = new CallerID();
            return callerID;
        }
        private sealed class CallerID : ikvm.@internal.CallerID {
            internal CallerID() {}
        }
    }
}
