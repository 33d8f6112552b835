using System;

namespace com.daltedor.contentlibrary.sharepoint.offline
{
    /**
     * Sharepoint-specific provider of registry values required for handling offline sync.
     */
    public interface ISpOfflineRegistryProvider
    {

        /**
         * Get the name of the root folder for sky-drive pro.
         * @return the folder name.
         */
        String getSkyDriveSharePointFolderName();

        /**
     * Get the prefix of the subfolders of the offline Path.
     * @return something like pr_n_r
     */
        String getSkyDriveProFolderNamePrefix();

        /**
         * Get a list of values used for re-mapping URLs of personal portals to URI of the OneDrive for business
         * client.
         *
         * @return an array of URL sites as they arrive from the Framework and local disk URLs which should be used for offline experience.
         */
        String[] getLocalSyncClientDiskLocations();

        /**
         * Get SharePoint's "root folder" used for offline SharePoint files. Similar to "%USERPROFILE%\MySharePoint\SkyDrivePrivate\"
         * @return the local path (without file://).
         */
        String getOfflineRootFsPath();

        /**
         * Is the file system path a path containing offline file used by a SkyDrive pro client?
         * @param path the path
         * @return true if so.
         */
        Boolean isSkyDriveProPath(String path);

        /**
         * Is the file system path a path containing offline file used by a SharePoint Library?
         * @param path the path
         * @return true if so.
         */
        Boolean isSharePointPath(String path);

        /**
         * Is the file system path a path containing offline file used for OneDrive for business with Team Site support offline Library?
         * @param path the path
         * @return true if so.
         */
        Boolean isOneDriveTeamSitePath(String path);
    }
}
