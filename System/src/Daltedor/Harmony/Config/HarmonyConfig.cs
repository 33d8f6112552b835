using InstallerSupport;

using Microsoft.Win32;

using System;
using System.IO;

namespace Daltedor.Harmony.Config
{
    /// <summary>
    /// Reads and caches the product's registry settings and works out the per-user Local and
    /// Roaming data folders.
    /// </summary>
    public static class HarmonyConfig
    {
        #region Fields

        private const string IPClientValueName = "IP Client";
        private const string DaltedorKey = @"Software\Daltedor";
        private const string PrefsKey = @"Software\Daltedor\Prefs";

        private const string HarmonyKey = @"Software\Daltedor\Harmony";

        /// <summary>
        /// Order matters: the current user is searched before the local machine, so a per-user
        /// value wins over a machine-wide one.
        /// </summary>
        private static readonly RegistryKey[] RootKeys = { Registry.CurrentUser, Registry.LocalMachine };
      
        private static bool? _isEnterprise;
        /// <summary>
        /// Volatile so that a value set on one thread is seen by others without a lock.
        /// </summary>
        private static volatile bool _isAllowedToRun = true;

        private static volatile string _entStatus;

        // User data paths (roaming and local).
        private static string _userRoamingPathData;
        private static string _userLocalPathData;
        private static volatile bool _configDataReady;

        private static volatile bool _rRestServiceAllowed=true;
        private static string _entRestServiceURL;

        public static string EntRestServiceURlDefault { get; set; }
        public static string EntRestServiceURl
        {
            get
            {
                // Null means not yet looked up; once a value is found or the default is taken, the
                // registry is not read again.
                if(_entRestServiceURL == null)
                {
                    foreach (RegistryKey rootKey in RootKeys)
	                {
		               using(RegistryKey harmonySubKey = rootKey.OpenSubKey(HarmonyKey)){
                           try{
                               if (harmonySubKey != null){
                                   // An empty value in the current user key does not stop the
                                   // search, so the local machine key is still tried.
                                   _entRestServiceURL = (string) harmonySubKey.GetValue("IP Server URL");
                                   if(!string.IsNullOrEmpty(_entRestServiceURL)){
                                       return _entRestServiceURL;
                                   }
                               }
                           }
                           finally{
                            if (harmonySubKey != null)
                                harmonySubKey.Dispose();
                            }
                       }
	                }
                }
                // If neither root has a non-empty value, the last value read is kept, even an
                // empty string, and the default is used only when it is null.
                _entRestServiceURL = _entRestServiceURL ?? EntRestServiceURlDefault;
                return _entRestServiceURL;
            }
        }

        public static bool RestServiceEnabled
        {
            get
            {
                // The value "0" in the registry turns the REST service off even when it is
                // allowed.
                return EntRestServiceURl != "0" &&(_rRestServiceAllowed);
            }
            set
            {
                
                _rRestServiceAllowed = value;
            }
        }

        #endregion

        #region Properties

        public static string EnterpriseStatus
        {
            get
            {
                // Cached after the first read, and only the current user key is read, never the
                // local machine key.
                if (_entStatus != null) return _entStatus;
                RegistryKey rootKey = RootKeys[0];
                using (RegistryKey harmonySubKey = rootKey.OpenSubKey(HarmonyKey))
                {
                    try
                    {
                        // A missing value reads as 0 and so becomes "0"; if the key itself is
                        // missing the cache stays null and the next call reads again.
                        if (harmonySubKey != null) _entStatus = Convert.ToString(harmonySubKey.GetValue("IP Server Status", 0));
                    }
                    finally
                    {
                        if (harmonySubKey != null)
                            harmonySubKey.Dispose();
                    }
                }
                return _entStatus;
            }
            set
            {
                _entStatus = value;

                // Load the status to the local user, two reasons :
                //      1. change the application visual status
                //      2. External tools that will load the status will load it as the user.
                SetValueInHarmonyRootHKCU("IP Server Status", _entStatus);
            }
        }
  
        public static bool IsEnterprise
        {
            get
            {
                if (_isEnterprise.HasValue)
                {
                    return _isEnterprise.Value;
                }
                else
                {
                    bool tempIsEnterprise = false;

                    foreach (RegistryKey rootKey in RootKeys)
                    {
                        using (RegistryKey harmonySubKey = rootKey.OpenSubKey(HarmonyKey))
                        {
                            try
                            {
                                // Set if either root turns the flag on; a missing key or value
                                // counts as off.
                                tempIsEnterprise |= harmonySubKey != null && Convert.ToBoolean(harmonySubKey.GetValue("IP Server", 0));
                            }
                            finally
                            {
                                if (harmonySubKey != null)
                                    harmonySubKey.Dispose();
                            }
                        }
                    }

                    _isEnterprise = tempIsEnterprise;
                    return _isEnterprise.Value;
                }
            }
            set
            {
                // Skips the registry write only when a value has already been read or set and it
                // is the same.
                if (_isEnterprise.HasValue && _isEnterprise.Value == value)
                    return;

                foreach (RegistryKey rootKey in RootKeys)
                {
                    // Opens the key for writing in both roots; writing under the local machine key
                    // needs rights that a normal user may not have.
                    using (RegistryKey harmonySubKey = OpenHarmonyKeyForWrite(rootKey))
                    {
                        try
                        {
                            if (harmonySubKey != null)
                                harmonySubKey.SetValue("IP Server", value ? 1 : 0);
                        }
                        finally
                        {
                            if (harmonySubKey != null)
                                harmonySubKey.Dispose();
                        }
                    }
                }

                _isEnterprise = value;
            }
        }

        public static bool IsAllowedToRun
        {
            get { return _isAllowedToRun; }
            set { _isAllowedToRun = value; }
        }

        public static string StoredPermissionToRun
        {
            get { return GetValueFromHarmonyRootHKCU(IPClientValueName); }
            set { SetValueInHarmonyRootHKCU(IPClientValueName, value); }
        }

        #endregion

        #region Methods

        private static RegistryKey OpenHarmonyKeyForWrite(RegistryKey rootKey)
        {
            try
            {
                return rootKey.OpenSubKey(HarmonyKey, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string, never null, when the key or the value is missing or the read
        /// fails.
        /// </summary>
        private static string GetValueFromHarmonyRootHKCU(string valueName)
        {
            var valueFromRegistry = string.Empty;

            using (RegistryKey harmonyRootKeyHKCU = Registry.CurrentUser.OpenSubKey(HarmonyKey))
            {
                try
                {
                    if (harmonyRootKeyHKCU != null)
                    {
                        object valueObj = harmonyRootKeyHKCU.GetValue(valueName);
                        if (valueObj != null)
                            valueFromRegistry = valueObj.ToString();
                    }
                }
                catch(Exception)
                {
                }
            }

            return valueFromRegistry;
        }

        /// <summary>
        /// A null value deletes the registry value. If the key is missing nothing happens, and any
        /// error is ignored.
        /// </summary>
        private static void SetValueInHarmonyRootHKCU(string valueName, string value)
        {
            using (RegistryKey harmonyRootKeyHKCU = Registry.CurrentUser.OpenSubKey(HarmonyKey, true))
            {
                try
                {
                    if (harmonyRootKeyHKCU != null)
                    {
                        if (value == null)
                            harmonyRootKeyHKCU.DeleteValue(valueName);
                        else
                            harmonyRootKeyHKCU.SetValue(valueName, value);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

      
        #endregion

        #region User Configuration data

        /// <summary>
        /// Initializes the user data paths once and calls the update
        /// method which takes care of figuring what path to use and move files when necessary.
        /// </summary>
        private static void InitConfigData()
        {
            // Double-checked locking: this first check skips the lock once the paths are set, and
            // the second check stops two threads that got past it together from both running the
            // move.
            if (_configDataReady) return;

            lock (RootKeys)
            {
                if (_configDataReady) return;

                // Retrieve values to field, but do not set it yet.
                // We want to do it together with updateConfigLocation because it calls EnterpriseStatus which sets values.
                _userRoamingPathData = GetUserRoamingDataPath();
                // The flag the checks above test is set only after the move has finished.
                _userLocalPathData = GetUserLocalDataPath();

                UpdateConfigLocation();
                _configDataReady = true;
            }
        }

        /// <summary>
        /// Controls in which directory user data should be saved and allows
        /// Branding to determine where the folders should be located.
        /// For enterprise installations without a Roaming folder, the Local folder
        /// contents are moved to the Roaming folder, and the log files are moved back
        /// to the Local folder.
        /// </summary>
        private static void UpdateConfigLocation()
        {
            try
            {
                var localDi = new DirectoryInfo(_userLocalPathData);

                // If the directory has not been created yet, create this new situation.
                if (!localDi.Exists)
                {
                    // No Local folder yet means there is nothing to move, so the folder is created
                    // and the move is skipped.
                    localDi.Create();
                    return;
                }

                // The move runs only for enterprise installs whose Roaming folder does not exist
                // yet, so it happens at most once per user.
                if (EnterprsePathExists() || IsFree()) return;
 
                var roamingDI = new DirectoryInfo(_userRoamingPathData);

                // Parent should always exist.
                // Check if not to exit by exception.
                if (!roamingDI.Parent.Exists)
                {
                    roamingDI.Parent.Create();
                }

                // The whole Local folder becomes the Roaming folder, and an empty Local folder is
                // made again for the log files.
                Directory.Move(localDi.FullName, roamingDI.FullName);
                Directory.CreateDirectory(localDi.FullName);

                // Move the log files back to the Local folder.
                FileInfo[] foundLogFiles = roamingDI.GetFiles("*.log");
                foreach (var logFile in foundLogFiles)
                {
                    try
                    {
                        // Also checks the extension because on Windows the "*.log" pattern can
                        // match longer extensions such as ".logx".
                        if (logFile.Extension == ".log")
                        {
                            // Clears the attributes, such as read-only, that could block the move;
                            // a file that still fails is left in Roaming.
                            logFile.Attributes = FileAttributes.Normal;
                            logFile.MoveTo(localDi.FullName + Path.DirectorySeparatorChar + logFile.Name);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception e)
            {
                //Save exception error to log file
                try
                {
                    try
                    {
                        // Any failure in the move is written to ConfigMove.log in the Local data
                        // folder, and errors while logging are ignored.
                        string daltedorPath = Path.Combine(GetDataFolder(false), "Daltedor");
                        var daltedorDir = new DirectoryInfo(daltedorPath);
                        
                        if(!daltedorDir.Exists)
                        {
                            daltedorDir.Create();
                        }
                        
                        string logPath = Path.Combine(daltedorPath, "ConfigMove.log");
                        File.AppendAllText(logPath, e.Message);
                        File.AppendAllText(logPath, "\n");
                        File.AppendAllText(logPath, e.StackTrace);
                        File.AppendAllText(logPath, "\n\n");
                    }
                    catch {}
                }
                finally
                {
                    // Fall back to the Local folder.
                    _userRoamingPathData = _userLocalPathData;
                }
            }
        }

        /// <summary>
        /// Used to determine the current type of enterprise version to
        /// determine in which folders the user content should be saved.
        /// </summary>
        /// <returns></returns>
        private static bool IsFree()
        {
            return !IsEnterprise;
        }

        /// <summary>
        /// Returns true if the Roaming folder exists for this user.
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// Returns the user data folder (Roaming or Local) depending on edition.
        /// </summary>
        public static string UserRoamingDataPath
        {
            get
            {
                InitConfigData();
                // Non-enterprise installs always use the Local folder, even for roaming data.
                return IsFree() ? _userLocalPathData : _userRoamingPathData;
            }
        }

        /// <summary>
        /// Obtains the user path to the Local data directory to the Harmony configuration.
        /// </summary>
        /// <returns></returns>
        private static string GetUserLocalDataPath()
        {
            return Path.Combine(GetDataFolder(false), Path.Combine("Daltedor", "Harmony"));
        }

        /// <summary>
        /// Obtains the user path to the Roaming data directory to the Harmony configuration.
        /// </summary>
        /// <returns></returns>
        private static string GetUserRoamingDataPath()
        {
            return Path.Combine(GetDataFolder(true), Path.Combine("Daltedor", "Harmony"));
        }

        /// <summary>
        /// Always the standard Windows Roaming folder, whatever the branding settings in the
        /// registry say.
        /// </summary>
        public static string GetUserOrigRoamingDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Daltedor", "Harmony"));
        }

        private static string GetDataFolderFromRegistry(RegistryKey dataFoldersKey, string folderName)
        {
            using (RegistryKey roamingDataFolderKey = dataFoldersKey.OpenSubKey(folderName))
            {
                if (roamingDataFolderKey != null)
                {
                    // The default value of the key may hold environment variables; if that value
                    // is missing, it reads as empty and no folder is found.
                    string dataFolder = Environment.ExpandEnvironmentVariables(Convert.ToString(roamingDataFolderKey.GetValue(null, string.Empty)));

                    if (Directory.Exists(dataFolder))
                    {
                        // A branding folder counts only if it exists; its separators become
                        // forward slashes, and the caller's Path.GetFullPath turns them back.
                        return dataFolder.Replace('\\', '/');
                    }
                }
            }

            return null;
        }

        private static string GetDataFolderFromRegistry(bool roaming)
        {
            foreach (RegistryKey rootKey in RootKeys)
            {
                // The first root that has an existing folder wins; a folder that does not exist
                // under the current user falls through to the local machine.
                using (RegistryKey dataFoldersKey = rootKey.OpenSubKey(PrefsKey + @"\Branding\DataFolders"))
                {
                    if (dataFoldersKey != null)
                    {
                        if (roaming)
                        {
                            string dataFolder = GetDataFolderFromRegistry(dataFoldersKey, "Roaming");
                            if (dataFolder != null) return Path.GetFullPath(dataFolder);
                        }
                        else
                        {
                            string dataFolder = GetDataFolderFromRegistry(dataFoldersKey, "Local");
                            if (dataFolder != null) return Path.GetFullPath(dataFolder);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the Local or Roaming data folder for HKCU or HKLM.
        /// </summary>
        /// <param name="roaming"></param>
        /// <returns></returns>
        public static string getBrandingDataFolders(bool roaming)
        {
            // Unlike GetDataFolderFromRegistry, this returns the raw value without expanding
            // variables or checking that the folder exists, and it stops at the first root that
            // has the key.
            foreach (RegistryKey rootKey in RootKeys)
            {
                using (RegistryKey dataFoldersKey = rootKey.OpenSubKey(PrefsKey + @"\Branding\DataFolders"))
                {
                    if (dataFoldersKey != null)
                    {
                        if (roaming)
                        {
                            using (var roamingData = dataFoldersKey.OpenSubKey("Roaming"))
                            {
                                if (roamingData != null)
                                {
                                    object roamingValue = roamingData.GetValue(null);
                                    return roamingValue == null ? null : roamingValue.ToString();
                                }
                            }
                        }
                        else
                        {
                            using (var localData = dataFoldersKey.OpenSubKey("Local"))
                            {
                                if (localData != null)
                                {
                                    object localValue = localData.GetValue(null);
                                    return localValue == null ? null : localValue.ToString();
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the data folder from the Branding configuration if it
        /// exists in the Registry otherwise returns default Windows folders
        /// for Local or Roaming post System.Environment values.
        /// </summary>
        /// <param name="roaming"></param>
        /// <returns></returns>
        private static string GetDataFolder(bool roaming)
        {
            // Branding settings in the registry take priority over the standard Windows folders.
            string retVal = GetDataFolderFromRegistry(roaming);

            if (retVal == null)
            {
                // If it's not set in the registry, fallback to APPDATA.
                retVal = Environment.GetFolderPath(roaming ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.LocalApplicationData);
            }
                
            return retVal;
        }

        #endregion
    }
}
