/*
 * Opens a URL through the InternetBrowserProvider from ExtensionsHelper; the shorter overloads
 * supply the class logger, an empty title and normalize=true, then delegate to the four-argument
 * method.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar
{
    public class WebUtils
    {
        private static Logger Log = Logger.getLogger(typeof(WebUtils).FullName);

        public static void browseTo(string url, string title)
        {
            WebUtils.browseTo(url, title, WebUtils.Log);
        }

        public static void browseTo(string url, string title, Logger LOG)
        {
            WebUtils.browseTo(url, title, LOG, true);
        }

        public static void browseTo(string url, string title, Logger LOG, bool normalize)
        {
            if (normalize)
            {
                url = WebHelpers.normalizeUrl(url, true);
            }
            LogUtils.LogMethodInfo(LOG, "browseTo", url);
            InternetBrowserProvider ietabProvider = ExtensionsHelper.getInternetBrowserProvider();
            // If no provider is available, the failure is only logged as severe and the method
            // returns without opening anything or throwing.
            if (ietabProvider == null)
            {
                LOG.severe("Could not load InternetBrowser Provider");
                return;
            }
            ietabProvider.open(url, null, null, title);
        }

        /// <summary>
        /// This goes through the three-argument overload, so the URL is still normalized.
        /// </summary>
        public static void browseTo(string url)
        {
            WebUtils.browseTo(url, "", WebUtils.Log);
        }
    }
}
