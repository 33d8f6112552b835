/*
 * Delegates offline-location and OneDrive checks to SPOfflineUtils. isSyncedOffline always asks
 * for a refreshed location and treats a null or empty one as not synced; isOneDriveLocation is an
 * exact key lookup in the returned locations.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.offline;

namespace com.daltedor.contentlibrary.syncoffline
{
    public static class OfflineSyncHelper
    {
        public static string getOfflineLocationUrl(string onlineUrl, bool refresh)
        {
            return SPOfflineUtils.getOfflineLocationForUrl(onlineUrl, refresh);
        }

        public static bool isSyncedOffline(string onlineUrl)
        {
            return !String.IsNullOrEmpty(SPOfflineUtils.getOfflineLocationForUrl(onlineUrl, true));
        }

        public static bool isOneDriveLocation(string path) {
            return SPOfflineUtils.getOneDriveLocations().ContainsKey(path);
        }

        public static bool isOneDriveClientUsedForTeamSites() {
            return SPOfflineUtils.isOneDriveClientUsedForTeamSites();
        }
    }
}
