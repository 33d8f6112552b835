/*
 * Notification update service whose web proxy is built from the given proxy settings by
 * SPSiteFactory.GetWebProxy; all other arguments pass through unchanged.
 */
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.utils;
namespace com.daltedor.contentlibrary.proxy
{
    public class NotificationUpdateServiceProxy : NotificationUpdateService
    {
        public NotificationUpdateServiceProxy(string restUri, string email, string productName,
                string buildVersion, bool isFree,SiteWebProxyData proxyData) : base(restUri, email, productName, buildVersion,
            isFree,SPSiteFactory.GetWebProxy(proxyData))
        {

        }

    }
}
