/*
 * Reports which users can open given URLs by calling the server's PermissionsReport service and
 * converting its answers into AccessResult objects. create probes the service version first and
 * returns null when the service fails to answer or reports a version below 4.1.
 */
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.PermissionsReport;
using com.daltedor.social;
using com.daltedor.utils.log;
using System;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPVerifyAccessManager : IVerifyAccessManager
    {
        private readonly SharePointConnection _conn;

        public static IVerifyAccessManager create(SharePointConnection conn)
        {
            try
            {
                var minVersion = new Version(conn.PermissionsReport.GetVersion());
                // Version 4.0 or any 3.x is rejected; 4.1, 4.2 and 5.0 are accepted.
                if (minVersion.Major < 4 || (minVersion.Major == 4 && minVersion.Minor < 1))
                {
                    Logger.Error("PermissionsReport service is installed but version {0} is too old!", minVersion);
                    return null;
                }
            }
            catch (Exception)
            {
                // the service is not installed probably
                return null;
            }
            return new SPVerifyAccessManager(conn);
        }

        private SPVerifyAccessManager(SharePointConnection conn)
        {
            _conn = conn;
        }

        public AccessResult[] filterByAccess(string[] urls, string[] loginNames)
        {
            // The output length follows the service's reply, one AccessResult per
            // PermissionResult, and is not checked against the input count.
            PermissionResult[] results = _conn.PermissionsReport.HasOpenPermissions(urls, loginNames);
            var converted = new AccessResult[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                PermissionResult result = results[i];
                UserPermissions[] permissions = result.Permissions;
                var userAccesses = new UserAccess[permissions.Length];
                for (int j = 0; j < userAccesses.Length; j++)
                    userAccesses[j] = new UserAccess((permissions[j].CanOpen == true), permissions[j].LoginName);
                converted[i] = new AccessResult(result.HasAnonymousAccess, result.Url, userAccesses);
            }
            return converted;
        }
    }
}
