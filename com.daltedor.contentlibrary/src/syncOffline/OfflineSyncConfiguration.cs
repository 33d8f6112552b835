/*
 * Declares the offline sync settings as static configuration elements, each created from a key
 * and, for some, a default: sync enabled by default, metadata-only off, and an interval of 120
 * stored as a long. The metadata-only path is created through PropCreate on the metadata-only
 * element instead of Create.
 */
using com.daltedor.configurations;

namespace com.daltedor.contentlibrary.syncOffline{
    public class OfflineSyncConfiguration : BaseConfigurationElement<OfflineSyncConfiguration>{
        /// <summary>
        /// A plain key string, not a configuration element, so it has no default or lookup of its
        /// own.
        /// </summary>
        public const string OfflineSyncDatabaseBridgeKey = "OfflineSyncDatabaseBridge";

        public static readonly OfflineSyncConfiguration EnableOfflineSync =
            Create("EnableOfflineSync", true);

        public static readonly OfflineSyncConfiguration OfflinePathMap =
            Create("OfflinePathMap");

        public static readonly OfflineSyncConfiguration GrooveOfficeVersion =
			Create("GrooveOfficeVersion");

        public static readonly OfflineSyncConfiguration UseSIPAddressForOfflineSync =
            Create("UseSIPAddressForOfflineSync");

        public static readonly OfflineSyncConfiguration SyncOfflineMetadataOnly =
            Create("SyncOfflineMetadataOnly", false);

        public static readonly OfflineSyncConfiguration SyncOfflineMetadataOnlyPath =
            SyncOfflineMetadataOnly.PropCreate("SyncOfflineMetadataOnlyPath");

        public static readonly OfflineSyncConfiguration OfflineSyncInterval =
            Create("OfflineSyncInterval", 120L);
    }
}
