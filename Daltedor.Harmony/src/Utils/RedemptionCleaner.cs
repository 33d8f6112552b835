/*
 * Removes per-user COM registrations whose server file no longer exists. For each listed ProgID
 * under HKCU\Software\Classes it reads the CLSID from the ProgID's clsid subkey. It then looks
 * under CLSID\{id}\InprocServer32 for a default value or CodeBase that names an existing file. If
 * neither does, both the ProgID key and the CLSID key are deleted.
 */
using System.IO;
using Microsoft.Win32;

namespace Daltedor.Harmony.Utils
{
    public static class RedemptionCleaner
    {
        #region Fields (2) 

        private const string ClassesKey = @"Software\Classes";
        static readonly string[] EntriesToCheck = {
            "Redemption.SafeExplorer","Redemption.Addin","Redemption.AddressLists","Redemption.MAPIFolder","Redemption.MAPITable","Redemption.MAPIUtils","Redemption.RDOSession","Redemption.SafeAppointmentItem","Redemption.SafeContactItem","Redemption.SafeCurrentUser","Redemption.SafeDistList","Redemption.SafeInspector","Redemption.SafeJournalItem","Redemption.SafeMailItem","Redemption.SafeMeetingItem","Redemption.SafePostItem","Redemption.SafeReportItem","Redemption.SafeTaskItem"
            ,"Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx"
        };

        #endregion Fields 

        #region Methods (6) 

        // Public Methods (1) 

        public static void CleanOrphanRegistryKeys()
        {
            foreach (var entry in EntriesToCheck)
            {
                // Any exception for one entry, such as a non-string registry value or a failed
                // delete, is swallowed, so the remaining entries are still checked.
                try
                {
                    using (var k = OpenClassesSubKey(entry))
                    {
                        if (k == null)
                            continue;

                        var clsId = GetClsId(k);
                        // The ProgID key is closed before CleanKey may delete its tree.
                        k.Close();
                        if (clsId == null)
                            continue;

                        CleanKey(clsId, entry);
                    }
                }
                catch
                {
                }
            }
        }

        // Private Methods (5) 

        private static void CleanKey(string clsId, string entry)
        {
            // For example, an id {X} yields Software\Classes\CLSID\{X}\InprocServer32 once it is
            // passed through OpenClassesSubKey.
            string subKey = string.Format(@"CLSID\{0}\InprocServer32", clsId);
            
            bool clsValid = CheckExistingFolder(subKey);

            if (!clsValid)
            {
                Registry.CurrentUser.DeleteSubKeyTree(GetClassesSubKey(entry));
                Registry.CurrentUser.DeleteSubKeyTree(GetClassesSubKey(string.Format(@"CLSID\{0}", clsId)));
            }
        }

        private static bool CheckExistingFolder(string clsId)
        {
            using(var key = OpenClassesSubKey(clsId))
            {
                if(key == null)
                {
                    return false;
                }

                // A null name reads the key's default value, and a missing value gives null.
                // File.Exists returns false for null, so when both values are absent the
                // registration is treated as orphaned.
                string value = (string) key.GetValue(null);
                string valueInProc = (string) key.GetValue("CodeBase");
                
                return File.Exists(value) || File.Exists(valueInProc);
            }
        }

        private static RegistryKey OpenClassesSubKey(string entry)
        {
            return Registry.CurrentUser.OpenSubKey(GetClassesSubKey(entry));
        }

        private static string GetClassesSubKey(string entry)
        {
            return ClassesKey + @"\" + entry;
        }

        private static string GetClsId(RegistryKey redKey)
        {
            using (RegistryKey clsIdKey = redKey.OpenSubKey("clsid"))
            {
                // Returns null when the clsid subkey is missing, which makes the caller skip the
                // entry.
                return clsIdKey == null ? null : (string) clsIdKey.GetValue(null);
            }
        }

        #endregion Methods 
    }
}
