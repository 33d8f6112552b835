/*
 * Reads Harmony settings from the Windows registry and decides which per-user folders hold its
 * data. Registry lookups check the Software\Daltedor\Harmony key in HKCU and then HKLM, and the
 * URL, status and enterprise flag are cached in static fields after the first successful read. The
 * data path properties call InitConfigData. On first use it builds the local and roaming paths
 * through GetDataFolder, which prefers branding overrides and falls back to the standard special
 * folders. It then runs UpdateConfigLocation, which may move an existing local data folder to the
 * roaming location for enterprise installs.
 */
namespace Daltedor.Harmony.Config
{
    using System;
    using System.IO;
using Microsoft.Win32;

    public static class HarmonyConfig
    {
        /// <summary>
        /// HKCU is listed first so user settings win over machine settings in every loop below. The
        /// array also serves as the lock object in InitConfigData.
        /// </summary>
        private static readonly RegistryKey[] RootKeys = new[] {Registry.CurrentUser, Registry.LocalMachine};
        private const string IPClientValueName = "IP Client";
        private const string DaltedorKey = @"Software\Daltedor";
        private const string PrefsKey = @"Software\Daltedor\Prefs";
        private const string HarmonyKey = @"Software\Daltedor\Harmony";
        /// <summary>
        /// Null means not yet read. Both the getter and the setter of IsEnterprise fill it.
        /// </summary>
        private static bool? _isEnterprise;
        /// <summary>
        /// Null means not yet read. Because the getter only caches when the HKCU key exists, a
        /// missing key causes a fresh registry read on every call.
        /// </summary>
        private static volatile string _entStatus;

        /// <summary>
        /// Fallback used by EntRestServiceURl when neither hive supplies a non-empty "IP Server
        /// URL".
        /// </summary>
        public static string EntRestServiceURlDefault { get; set; }

        static string _userRoamingPathData;
        static string _userLocalPathData;
        static string _entRestServiceURL;
        private static volatile bool _isAllowedToRun = true;
        private static volatile bool _rRestServiceAllowed = true;
        /// <summary>
        /// Set only after InitConfigData finishes, so later calls can return without taking the
        /// lock.
        /// </summary>
        private static volatile bool _configInitialized;
        public static string EntRestServiceURl
        {
            get
            {
                // The registry is searched only while no value is cached. An empty string left
                // behind by the loop is not null, so the ?? at the end keeps it and later calls
                // reuse it. Example: HKCU missing and HKLM holding "" gives "" rather than the
                // default.
                if (_entRestServiceURL == null)
                {
                    foreach (RegistryKey rootKey in RootKeys)
                    {
                        using (RegistryKey key = rootKey.OpenSubKey(HarmonyKey))
                        {
                            if (key != null)
                            {
                                // The cast throws if the value is stored as anything other than a
                                // string.
                                _entRestServiceURL = (string)key.GetValue("IP Server URL");
                                if (!String.IsNullOrEmpty(_entRestServiceURL))
                                {
                                    return _entRestServiceURL;
                                }
                            }
                        }
                    }
                }
                // If both the registry and the default are null, the field stays null and the next
                // call searches again.
                _entRestServiceURL = _entRestServiceURL ?? EntRestServiceURlDefault;
                return _entRestServiceURL;
            }
        }

        public static bool RestServiceEnabled
        {
            get
            {
                // A URL of "0" turns the REST service off regardless of the runtime flag.
                return EntRestServiceURl != "0" && _rRestServiceAllowed;
            }
            set { _rRestServiceAllowed = value; }
        }

        public static string EnterpriseStatus
        {
            get
            {
                if (_entStatus != null)
                    return _entStatus;

                // Only HKCU is read here, unlike the other lookups. A missing value converts the
                // default 0 to "0".
                RegistryKey key = RootKeys[0];
                using (RegistryKey subKey = key.OpenSubKey(HarmonyKey))
                {
                    if(subKey != null)
                        _entStatus = Convert.ToString(subKey.GetValue("IP Server Status", 0));
                }
                return _entStatus;
            }

            set
            {
                _entStatus = value;
                // A null value deletes the registry value and also clears the cache, so the next
                // get reads the registry again.
                SetValueInHarmonyRootHKCU("IP Server Status", _entStatus);
            }
        }

        public static bool IsEnterprise
        {
            get
            {
                if (_isEnterprise != null)
                {
                    return _isEnterprise.Value;
                }

                bool isent = false;
                foreach (RegistryKey rootKey in RootKeys)
                {
                    using (RegistryKey key = rootKey.OpenSubKey(HarmonyKey))
                    {
                        // The |= makes the install count as enterprise if either hive has a
                        // non-zero "IP Server" value.
                        isent |= (key != null && Convert.ToBoolean(key.GetValue("IP Server", 0)));
                    }

                }
                _isEnterprise = isent;
                    return _isEnterprise.Value;

            }
            set
            {
                // Skips the registry writes when the cached value already matches.
                if (_isEnterprise != null && _isEnterprise.Value == value)
                    return;
                // The value is written to both hives. Failures such as no write access to HKLM are
                // swallowed, and the cache is updated anyway.
                foreach (RegistryKey rootKey in RootKeys)
                {
                    try
                    {
                        // ignore errors 
                        using (var key = rootKey.OpenSubKey(HarmonyKey, true))
                            if (key != null)
                                key.SetValue("IP Server", value ? 1 : 0);
                    }
                    catch (Exception)
                    {
                    }
                }
                _isEnterprise = value;
            }
        }

        /// <summary>
        /// Held in memory only. The persisted counterpart is StoredPermissionToRun.
        /// </summary>
        public static bool IsAllowedToRun
        {
            get
            {
                return _isAllowedToRun;
            }

            set
            {
                _isAllowedToRun = value;
            }
        }

        public static string StoredPermissionToRun
        {
            get
            {
                // Returns an empty string when the key or value is missing.
                return GetValueFromHarmonyRootHKCU(IPClientValueName);
            }

            set
            {
                SetValueInHarmonyRootHKCU(IPClientValueName, value);
            }
        }

        private static string GetValueFromHarmonyRootHKCU(string valueName)
        {
            string ret = string.Empty;
            using (var key = Registry.CurrentUser.OpenSubKey(HarmonyKey))
            {
                try
                {
                    // ignore errors 
                    if (key != null)
                    { 
                        var value = key.GetValue(valueName);
                        if (value != null)
                            ret = value.ToString();
                    }
                }
                catch (Exception)
                {
                }
            }
            return ret;

        }

        private static void SetValueInHarmonyRootHKCU(string valueName, string value)
        {
            // Opens the key for writing but does not create it, so nothing is stored if the key is
            // absent.
            using (var key = Registry.CurrentUser.OpenSubKey(HarmonyKey, true))
            {
                try
                {
                    // ignore errors 
                    if (key != null)
                    {
                        // DeleteValue throws when the value does not exist. The catch below
                        // absorbs that.
                        if (value == null)
                            key.DeleteValue(valueName);
                        else
                            key.SetValue(valueName, value);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private static void InitConfigData()
        {
            if (_configInitialized)
            {
                return;
            }
            // The second check inside the lock stops two threads that passed the unlocked check
            // from both running the folder move.
            lock (RootKeys)
            {
                if (null != _userLocalPathData)
                {
                    return;
                }
                _userRoamingPathData = GetUserRoamingDataPath();
                _userLocalPathData = GetUserLocalDataPath();

                // Both paths must be assigned first, because UpdateConfigLocation and its helpers
                // read them.
                UpdateConfigLocation();
                _configInitialized = true;
            }
        }


        /// <summary>
        /// Decides where data lives. On a first run the local folder is created and nothing moves.
        /// If the roaming folder already exists, or the install is free, nothing changes. Otherwise
        /// the whole local folder moves to roaming, an empty local folder is recreated, and the
        /// .log files are moved back to it.
        /// </summary>
        private static void UpdateConfigLocation()
        {
            try
            {
                var localDataDir = new DirectoryInfo(_userLocalPathData);
                if (!localDataDir.Exists)
                {
                    localDataDir.Create();
                    return;
                }
                // EnterprsePathExists returning false also ensures the target of Directory.Move
                // below does not exist yet; Move would fail if it did.
                if (EnterprsePathExists() || IsFree())
                {
                    return;
                }
                var roamingdir = new DirectoryInfo(_userRoamingPathData);
                // Directory.Move needs the destination's parent folder to exist.
                if (!roamingdir.Parent.Exists)
                {
                    roamingdir.Parent.Create();
                }
                Directory.Move(localDataDir.FullName, roamingdir.FullName);
                Directory.CreateDirectory(localDataDir.FullName);
                var logFiles = roamingdir.GetFiles("*.log");
                foreach (FileInfo logFile in logFiles)
                {
                    try
                    {
                        // The search pattern alone can also match longer extensions that begin
                        // with "log", so the exact comparison keeps only real .log files.
                        if (logFile.Extension == ".log")
                        {
                            // Clears attributes such as read-only before the move.
                            logFile.Attributes = FileAttributes.Normal;
                            logFile.MoveTo(localDataDir.FullName + Path.DirectorySeparatorChar + logFile.Name);
                        }
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception e)
            {
                try
                {
                    // Errors are appended to ConfigMove.log under the local data folder's Daltedor
                    // subfolder.
                    var errorStoreLocation = Path.Combine(GetDataFolder(false), "Daltedor");
                    var di = new DirectoryInfo(errorStoreLocation);
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                    var errfile = Path.Combine(errorStoreLocation, "ConfigMove.log");
                    File.AppendAllText(errfile, e.Message);
                    File.AppendAllText(errfile, "\n");
                    File.AppendAllText(errfile, e.StackTrace);
                    File.AppendAllText(errfile, "\n\n");
                }
                catch
                {
                }
                finally
                {
                    // After any failure, the roaming path is pointed at the local folder, so
                    // callers keep using the data that was not moved.
                    _userRoamingPathData = _userLocalPathData;
                }
            }
        }

        private static bool IsFree()
        {
            // Reading IsEnterprise may trigger its registry lookup.
            return !IsEnterprise;
        }

        private static bool EnterprsePathExists()
        {
            return Directory.Exists(_userRoamingPathData);
        }

        public static string UserLocalDataPath
        {
            get
            {
                InitConfigData();
                return _userLocalPathData;
            }
        }

        public static string UserRoamingDataPath
        {
            get
            {
                InitConfigData();
                // Free installs get the local folder for both properties.
                return IsFree()?_userLocalPathData:_userRoamingPathData;
            }
        }

        private static string GetUserLocalDataPath()
        {
            // With no branding override this gives, for example, %LOCALAPPDATA%\Daltedor\Harmony.
            return Path.Combine(GetDataFolder(false), Path.Combine("Daltedor", "Harmony"));
        }

        private static string GetUserRoamingDataPath()
        {
            return Path.Combine(GetDataFolder(true), Path.Combine("Daltedor", "Harmony"));
        }

        public static string GetUserOrigRoamingDataPath()
        {
            // Always uses the standard ApplicationData folder and ignores branding overrides.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Daltedor", "Harmony"));
        }

        /// <summary>
        /// HKCU\Software\Daltedor\Prefs\Branding\DataFolders
        ///   REG_SZ Roaming -  %APPDATA%
        ///   REG_SZ Local - %LOCALAPPDATA%
        /// </summary>
        private static string GetDataFolderFromRegistry(RegistryKey dataFoldersKey, string folderName)
        {
            using (var key = dataFoldersKey.OpenSubKey(folderName))
            {
                if (key != null)
                {
                    // Reads the subkey's default value and expands variables. For example,
                    // "%APPDATA%\Brand" becomes the user's full roaming path plus \Brand. The
                    // result is used only if that directory exists.
                    string folder = Environment.ExpandEnvironmentVariables(Convert.ToString(key.GetValue(null, string.Empty)));
                    if (Directory.Exists(folder))
                    {
                        return folder.Replace('\\', '/');
                    }
                }
            }
            // Null tells the caller to try the next root key or the special-folder fallback.
            return null;
        }
        private static string GetDataFolderFromRegistry(bool roaming)
        {
            // A root whose Roaming or Local entry is missing or points to a non-existent folder
            // falls through to the next root. The GetFullPath calls normalize the forward slashes
            // produced by the helper.
            foreach (RegistryKey rootKey in RootKeys)
            {
                using (var key = rootKey.OpenSubKey("Software\\Daltedor\\Prefs\\Branding\\DataFolders"))
                {
                    
                    if (key != null)
                    {
                        if (roaming)
                        {
                            string folder = GetDataFolderFromRegistry(key, "Roaming");
                            if (folder != null)
                                return Path.GetFullPath(folder);
                        }
                        else
                        {
                            string folder = GetDataFolderFromRegistry(key, "Local");
                            if (folder != null)
                                return Path.GetFullPath(folder);
                        }
                        
                    }
                }

            }

            return null;
            
        }
        /// <summary>
        /// Returns the raw registry text with no existence check. The search stops at the first
        /// root that has the requested subkey, even if its default value is missing, in which case
        /// the result is null.
        /// </summary>
        public static string getBrandingDataFolders(bool roaming)
        {
            foreach (RegistryKey rootKey in RootKeys)
            {
                using (var key = rootKey.OpenSubKey("Software\\Daltedor\\Prefs\\Branding\\DataFolders"))
                {
                    if (key != null)
                    {
                        if (roaming)
                        {
                            using (var innerKey = key.OpenSubKey("Roaming"))
                            {
                                if (innerKey != null)
                                {
                                    return innerKey.GetValue(null)?.ToString(); // no handling of Environment.ExpandEnvironmentVariables since this should be the "literal" one.
                                }
                            }
                        }
                        else
                        {
                            using (var innerKey = key.OpenSubKey("Local"))
                            {
                                if (innerKey != null)
                                {
                                    return innerKey.GetValue(null)?.ToString();  // no handling of Environment.ExpandEnvironmentVariables since this should be the "literal" one.
                                }
                            }
                        }
                    }
                }

            }

            return null;

        }

        private static string GetDataFolder(bool roaming)
        {
            
            string folder = GetDataFolderFromRegistry(roaming);
            if (folder == null)
            {
                // Used when no branding override resolves to an existing folder.
                folder = Environment.GetFolderPath(roaming
                                                       ? Environment.SpecialFolder.ApplicationData
                                                       : Environment.SpecialFolder.LocalApplicationData);
            }


            return folder;

        }
    }
}
