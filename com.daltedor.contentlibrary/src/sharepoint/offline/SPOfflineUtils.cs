/*
 * Maps SharePoint URLs to local sync folders by reading settings providers. There are two sources:
 * a binary descriptor value under an Office version's Groove key, parsed by
 * getGrooveOfflineMapping, and the OneDrive sync engine provider entries read by
 * getOneDriveLocations. Both readers return a local path to online URL dictionary. As a side
 * effect, each one also fills the shared _offlineLocationsMap (normalized URL to local path) under
 * _cacheLocker. getOfflineLocationForUrl only searches that shared map, so it finds nothing until
 * a reader has run or it is called with refresh set. The Office version and the client presence
 * checks are cached in static fields after their first computation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.daltedor.settings;
using com.daltedor.utils;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.configurations;

namespace com.daltedor.contentlibrary.sharepoint.offline {
    public class SPOfflineUtils {
        /// <summary>
        /// Guards _offlineLocationsMap, which the readers write and getOfflineLocationForUrl clears
        /// and searches.
        /// </summary>
        private static object _cacheLocker = new object();

        /// <summary>
        /// Any OneDrive UrlNamespace containing this text is skipped by getOneDriveLocations.
        /// </summary>
        private const string PersonalOneDriveUrlPattern = "docs.live.net";

        /// <summary>
        /// Null means not yet computed; an empty string means the scan found no usable version.
        /// </summary>
        private static string _grooveOfficeVersion;
        /// <summary>
        /// Null until the first check; after that it holds the cached answer, including false after
        /// an exception.
        /// </summary>
        private static bool? _oneDriveClientUsedForTeamSites;
        private static bool? _oneDriveClientInstalled;

        /// <summary>
        /// Keys are URLs normalized with the same flags used at lookup; values are local folder
        /// paths. Entries are only removed by the Clear call in getOfflineLocationForUrl.
        /// </summary>
        private static IDictionary<String, String> _offlineLocationsMap = new Dictionary<String, String>();

        /// <summary>
        /// A non-empty configured version wins; otherwise the Office subkeys are scanned. The first
        /// version that has the Groove install key and a descriptor Value is returned; failing
        /// that, the first version with only the install key is kept.
        /// </summary>
        public static String getGrooveOfficeVersion() {
            if (null == _grooveOfficeVersion) {
                _grooveOfficeVersion = OfflineSyncConfiguration.GrooveOfficeVersion.getValue();

                if (CultureUtils.NotEmpty(_grooveOfficeVersion)) return _grooveOfficeVersion;

                ISettingsProvider provider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue + 1, "SOFTWARE\\Microsoft\\Office");
                ISettingsProvider governProvider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue + 2, "SOFTWARE\\Microsoft\\Office");
                String[] items = provider.getSubItems(String.Empty);
                // Sorts in descending string order, so "16.0" is tried before "15.0".
                Array.Sort(items, delegate(String i1, String i2) { return i2.CompareTo( i1 ); });
                foreach (String iVersion in items) {
                    //get the folder of the product
                    String governDemiInstallPath = "{0}\\Groove\\InstallRoot".format(iVersion);

                    //get the folder of system prerequisites
                    String sysPrereqDemiInstallPath = "{0}\\Groove\\SPFS\\Descriptor".format(iVersion);

                    // The install key is checked through the second provider, while the descriptor
                    // is read through the first.
                    if (!governProvider.exists(governDemiInstallPath)) continue;

                    if (provider.exists(sysPrereqDemiInstallPath) && provider.getBinaryProperty(sysPrereqDemiInstallPath, "Value") != null)
                        return _grooveOfficeVersion = iVersion;

                    if (null == _grooveOfficeVersion)
                        _grooveOfficeVersion = iVersion;
                }
            }
            // Caches an empty string when nothing matched, so later calls skip the scan.
            return _grooveOfficeVersion ?? (_grooveOfficeVersion = String.Empty);
        }

        /// <summary>
        /// Groove local paths come first, followed by OneDrive mount points; a path present in both
        /// sources appears twice.
        /// </summary>
        public static String[] getLocalSyncClientDiskLocations() {
            IDictionary<String, String> grooveMapping = getGrooveOfflineMapping();
            IDictionary<String, String> oneDriveMapping = getOneDriveLocations();
            String[] allPaths = new String[ grooveMapping.Keys.Count + oneDriveMapping.Keys.Count ];
            grooveMapping.Keys.CopyTo(allPaths, 0);
            oneDriveMapping.Keys.CopyTo(allPaths, grooveMapping.Keys.Count);
            return allPaths;
        }

        /// <summary>
        /// With refresh set, the shared map is cleared and rebuilt by both readers inside one lock.
        /// The URL is then normalized like the stored keys, and the best matching key's local path
        /// is returned, or null if no key matches.
        /// </summary>
        public static String getOfflineLocationForUrl(String url, Boolean refresh) {
            if (refresh) {
                lock (_cacheLocker) {
                    _offlineLocationsMap.Clear();
                    getGrooveOfflineMapping();
                    getOneDriveLocations();
                }
            }

            url = WebHelpers.normalizeUrl(url, true, false, true);
            lock (_cacheLocker) {
                // Takes a snapshot of the keys under the lock so the readers cannot change them
                // during matching.
                String matchedUrl = WebHelpers.getBestMatchingUrl(new List<string>(_offlineLocationsMap.Keys).ToArray(), url);
                if (_offlineLocationsMap.ContainsKey(matchedUrl))
                    return _offlineLocationsMap[matchedUrl];
            }
            return null;
        }

        /// <summary>
        /// A provider entry counts only when both MountPoint and UrlNamespace are non-empty and the
        /// namespace is not a personal OneDrive one; the settings are reread on every call.
        /// </summary>
        public static IDictionary<String, String> getOneDriveLocations() {
            IDictionary<String, String> mapping = new Dictionary<String, String>();

            ISettingsProvider provider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue + 1, "Software\\SyncEngines\\Providers\\OneDrive");

            String[] items = provider.getSubItems(String.Empty);
            foreach (String syncProviderKey in items) {
                String mountPoint = provider.getProperty(syncProviderKey, "MountPoint");
                String namespace_ = provider.getProperty(syncProviderKey, "UrlNamespace");
                if (CultureUtils.NotEmpty(mountPoint) && CultureUtils.NotEmpty(namespace_) && !CultureUtils.ContainsIgnoreCase(namespace_, PersonalOneDriveUrlPattern)) {
                    lock (_cacheLocker) _offlineLocationsMap[WebHelpers.normalizeUrl(namespace_, true, false, true)] = mountPoint;
                    // If two entries share a mount point, the later one overwrites the earlier.
                    mapping[mountPoint] = namespace_;
                }
            }

            return mapping;
        }

        /// <summary>
        /// True when the default value of the grvopen open command mentions \OneDrive.exe; any
        /// exception while reading it is cached as false.
        /// </summary>
        public static bool isOneDriveClientUsedForTeamSites() {
            if (!_oneDriveClientUsedForTeamSites.HasValue) {
                try {
                    ISettingsProvider provider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue, "grvopen\\shell\\open\\command");
                    String command = provider.getProperty(null, null);
                    _oneDriveClientUsedForTeamSites = command.ContainsIgnoreCase("\\OneDrive.exe");
                } catch {
                    _oneDriveClientUsedForTeamSites = false;
                }
            }

            return _oneDriveClientUsedForTeamSites.HasValue ? _oneDriveClientUsedForTeamSites.Value : false;
        }

        /// <summary>
        /// Same check as isOneDriveClientUsedForTeamSites, but against the odopen open command.
        /// </summary>
        public static bool isOneDriveClientInstalled() {
            if (!_oneDriveClientInstalled.HasValue) {
                try {
                    ISettingsProvider provider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue, "odopen\\shell\\open\\command");
                    String command = provider.getProperty(null, null);
                    _oneDriveClientInstalled = command.ContainsIgnoreCase("\\OneDrive.exe");
                } catch {
                    _oneDriveClientInstalled = false;
                }
            }

            return _oneDriveClientInstalled.HasValue ? _oneDriveClientInstalled.Value : false;
        }

        /// <summary>
        /// Rereads the OneDrive settings each time, which also refreshes the shared map.
        /// </summary>
        public static bool isOneDriveLocation(String path) {
            return getOneDriveLocations().ContainsKey(path);
        }

        /// <summary>
        /// Layout: the entry count is a little-endian int at offset 8, and entries start at offset
        /// 16. Each entry is a 4-byte character count followed by that many UTF-16LE characters for
        /// the local path, the same again for the online path, then one skipped byte. A count of 3
        /// reads 4 bytes and then 6 bytes of text; a length running past the end of data makes
        /// Array.Copy throw.
        /// </summary>
        public static IDictionary<String, String> getGrooveOfflineMapping() {
            Dictionary<String, String> mappingTable = new Dictionary<String, String>();

            Byte[] data = getGrooveOfflineLocationsData();
            if (null == data || data.Length < 16) return mappingTable;

            // Bytes 0 to 7 are not read.
            int size = convertLittleEndianByteArrayToInt(data, 8), pos = 16;
            for (int i = 0; i < size; ++i) {
                int length = convertLittleEndianByteArrayToInt(data, pos) * 2;
                Byte[] buffer = new Byte[length];
                pos += 4;
                Array.Copy(data, pos, buffer, 0, length);
                String localPath = Encoding.Unicode.GetString(buffer);
                pos += length;

                length = convertLittleEndianByteArrayToInt(data, pos) * 2;
                buffer = new Byte[length];
                pos += 4;
                Array.Copy(data, pos, buffer, 0, length);
                String onlinePath = Encoding.Unicode.GetString(buffer);
                pos += length;
                pos += 1;

                lock (_cacheLocker) _offlineLocationsMap[WebHelpers.normalizeUrl(onlinePath, true, false, true)] = localPath;
                mappingTable[localPath] = onlinePath;
            }

            return mappingTable;
        }

        /// <summary>
        /// Lookup order is the configured OfflinePathMap, then the Groove mapping, then OneDrive,
        /// whose URL is normalized with the first flag false. Returns null or empty when no source
        /// knows the path.
        /// </summary>
        public static String getOnlineAccessUrl(String offlinePath) {
            String result = OfflineSyncConfiguration.OfflinePathMap.getProperty(offlinePath);
            if (String.IsNullOrEmpty(result)) {
                var mappings =  getGrooveOfflineMapping();
                if (null != mappings && mappings.ContainsKey(offlinePath))
                    result = mappings[offlinePath];
                else if( getOneDriveLocations().ContainsKey(offlinePath))
                    result = WebHelpers.normalizeUrl( getOneDriveLocations()[offlinePath], false, false, true );
            }
            return result;
        }

        /// <summary>
        /// Reads the descriptor Value for the version chosen by getGrooveOfficeVersion; null when
        /// the key or value is absent.
        /// </summary>
        private static Byte[] getGrooveOfflineLocationsData() {
            ISettingsProvider provider = BaseConfigurationElement.MainProvider.createProvider(Int32.MinValue + 1, "SOFTWARE\\Microsoft\\Office");
            String governDemiInstallPath = String.Format("{0}\\Groove\\SPFS\\Descriptor", getGrooveOfficeVersion());
            if (provider.exists(governDemiInstallPath)) {
                Byte[] data = provider.getBinaryProperty(governDemiInstallPath, "Value");
                if (null != data) {
                    return data;
                }
            }
            return null;
        }

        // Convert 4 items array of bytes stored in Little-Endian format to int
        private static int convertLittleEndianByteArrayToInt(Byte[] array, int start) {
            // ORs each byte shifted by 8 times its index: bytes 03 01 00 00 give 3 + 256 = 259. A
            // top byte of 0x80 or above makes the result negative.
            int shift = 0;
            int result = 0;
            for (int i = 0; i < 4; ++i) {
                result = result | (array[i + start] << shift);
                shift += 8;
            }
            return result;
        }
	}
}
