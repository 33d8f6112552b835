/*
 * Builds the list of add-in module descriptions from an XML file and from the Addins registry key,
 * first under the current user and then under the local machine. Each ModuleInfo element and each
 * enabled registry subkey becomes a ModuleInfo whose scope records its source; entries that fail
 * to read are logged and skipped. Registry entries can be filtered against those already
 * collected. The list is then sorted, and with mangaleNames every repeat of a FriendlyName gets a
 * fresh GUID appended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using Microsoft.Win32;
using log4net;

namespace Daltedor.Harmony.AddIn.Utils
{
    /// <summary>
    /// Loader of modules infoes
    /// </summary>
    public static class ModuleInfoLoader
    {
        /// <summary>
        /// Load modules infoes from xml file and registry
        /// </summary>
        /// <param name="fileName">Xml file path</param>
        /// <param name="filterOutSamePlugins">Should filter out the same plugins</param>
        /// <param name="mangaleNames">is add "GUID" for plugin name we read twice</param>
        /// <returns>collection of loaded modules info</returns>
        public static IEnumerable<IModuleInfo> GetModuleInfos(string fileName, bool filterOutSamePlugins, bool mangaleNames)
        {
            var moduleInfos = new List<IModuleInfo>();

            // Load modules from xml
            if (fileName != null && File.Exists(fileName))
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external resources that the document refers to are not fetched
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);
                // Matches ModuleInfo elements at any depth. Missing attributes read as empty
                // strings, so a missing Version gives 0.0 and a missing Guid is logged and
                // replaced by a default Guid.
                foreach (XmlNode moduleInfoNode in xmlDoc.GetElementsByTagName("ModuleInfo"))
                {
                    try
                    {
                        // File entries set no Path or InstalledBy.
                        var moduleInfo = new ModuleInfo
                        {
                            Assembly = GetValueSafe(moduleInfoNode, "Assembly"),
                            Scope = ModuleScope.File,
                            FriendlyName = GetValueSafe(moduleInfoNode, "FriendlyName"),
                            Type = GetValueSafe(moduleInfoNode, "Type"),
                            ModuleVersion = ParseVersion(GetValueSafe(moduleInfoNode, "Version")),
                            Guid = ParseGuid(GetValueSafe(moduleInfoNode, "Guid"))
                        };
                        Log.DebugFormat("Added module info {0}", moduleInfo);
                        moduleInfos.Add(moduleInfo);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Failed reading module info from Modules.xml", ex);
                    }
                }
            }

            // Load modules from registry
            foreach (var rootKey in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                // Opened read-only; a missing key yields null, and that hive is skipped.
                var addinsKey = rootKey.OpenSubKey(@"Software\Daltedor\Harmony\Addins", false);
                using (addinsKey)
                {
                    if (addinsKey == null)
                    {
                        continue;
                    }

                    foreach (var subKeyName in addinsKey.GetSubKeyNames())
                    {
                        using (var subKeyNameKey = addinsKey.OpenSubKey(subKeyName, false))
                        {
                            if (subKeyNameKey == null)
                            {
                                continue;
                            }
                            // A module is skipped only when Disabled reads as "1", whether stored
                            // as a string or a number.
                            if (Convert.ToString(subKeyNameKey.GetValue("Disabled", "0"), CultureInfo.InvariantCulture) == "1")
                            {
                                continue;
                            }
                            // Assembly, FriendlyName, Path, Type and Version must exist, or
                            // the entry is logged and skipped; only Path keeps just its
                            // directory.
                            ModuleInfo moduleInfo;
                            try
                            {
                            // InstalledBy falls back to the current user name. Guid goes through
                            // Convert.ToString, so a missing value reaches ParseGuid as an empty
                            // string and gets a default Guid rather than dropping the entry.
                            moduleInfo = new ModuleInfo
                                                 {
                                                     Assembly = subKeyNameKey.GetValue("Assembly").ToString(),
                                                     Scope = rootKey == Registry.LocalMachine
                                                                 ? ModuleScope.Machine
                                                                 : ModuleScope.User,
                                                     FriendlyName = subKeyNameKey.GetValue("FriendlyName").ToString(),
                                                     Path =
                                                         Path.GetDirectoryName(
                                                             subKeyNameKey.GetValue("Path").ToString()),
                                                     Type = subKeyNameKey.GetValue("Type").ToString(),
                                                     InstalledBy = subKeyNameKey.GetValue(
                                                         "InstalledBy", Environment.UserName).ToString(),
                                                     ModuleVersion =
                                                         ParseVersion(subKeyNameKey.GetValue("Version").ToString()),
                                                     Guid = ParseGuid(Convert.ToString(subKeyNameKey.GetValue("Guid")))
                                                 };
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Failed reading module info from registry", ex);
                                continue;
                            }

                            // An entry is kept when filtering is off, when mangaleNames is set
                            // (which overrides filtering), or when the list's Contains, using
                            // ModuleInfo's equality, finds no match. XML entries are never checked
                            // this way.
                            if (!filterOutSamePlugins //Allow reading the same plugin twice
                                || mangaleNames
                                || !moduleInfos.Contains(moduleInfo) //Eliminate duplicates.
                                )
                            {
                                Log.DebugFormat("Added module info {0}", moduleInfo);
                                moduleInfos.Add(moduleInfo);
                            }
                        }
                    }
                }
            }

            // Sort modules by version
            moduleInfos.Sort();
            
            if (!mangaleNames)
                return moduleInfos;

            //add guid to plugin
            var nameList = new List<string>();
            // The first module with a name keeps it; later ones, in sorted order, get a new GUID
            // string appended. For example, a second Mail becomes Mail followed by a GUID.
            foreach (var moduleInfo in moduleInfos)
            {
                if (nameList.Contains(moduleInfo.FriendlyName))
                {
                    moduleInfo.FriendlyName += Guid.NewGuid();
                    Log.DebugFormat("Renamed module info {0}", moduleInfo);
                    nameList.Add(moduleInfo.FriendlyName);
                }
                else
                {
                    nameList.Add(moduleInfo.FriendlyName);
                }
            }
            return moduleInfos;
        }

        /// <summary>
        /// Extension on XmlNode returning an attribute's value, or an empty string when the
        /// attribute is absent.
        /// </summary>
        private static string GetValueSafe(this XmlNode element, string localName)
        {
            var moduleInfoAttributeNode = element.Attributes[localName];
            return moduleInfoAttributeNode != null ? moduleInfoAttributeNode.Value : string.Empty;
        }

        private static Version ParseVersion(string versionString)
        {
            // Parses the string as an invariant-culture number and rewrites it with two decimals
            // before building a Version. So 3.5 becomes 3.50 (major 3, minor 50), 1.05 gives minor
            // 5, and 3.456 rounds to 3.46. Unparsable text such as 1.2.3 gives Version 0.0.
            double version;
            return double.TryParse(versionString, NumberStyles.Float, CultureInfo.InvariantCulture, out version) ?
                new Version(version.ToString("F", CultureInfo.InvariantCulture)) : new Version();
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static Guid ParseGuid(string guidString)
        {
            // Any parse failure, including a null or empty string, is logged as a warning and a
            // default Guid is returned, so one bad value never drops the module.
            try
            {
                return new Guid(guidString);
            }
            catch (Exception ex)
            {
                var error = string.Format("Failed parsing guid string '{0}'", guidString);
                Log.WarnFormat(error, ex);
                return new Guid();
            }

        }
    }
}
