/*
 * Lets other parts of the application push cookies and typed credentials into the cached HostInfo
 * records through direct messages. The constructor registers the handler under the
 * "BrowserCookiesMessageHandler" property of the global application listener; if that listener is
 * missing, the handler is only logged and receives nothing. command looks hosts up with the exact,
 * non-walking getCachedHostInfo, so the URL argument must match a registered, normalized key.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.common.messages;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        public class BrowserCookiesMessageHandler : java.lang.Object, JDirectMessage.DirectMessageListener
        {
            internal BrowserCookies bc;

            public BrowserCookiesMessageHandler(BrowserCookies bc)
            {
                this.bc = bc;
                ICommonMessageListener globalApplicationMessageListener = JDirectMessage.getGlobalApplicationMessageListener();
                if (globalApplicationMessageListener == null)
                    BrowserCookies.LOG.severe("BrowserCookies.BrowserCookiesMessageHandler: global listener not initialized");
                else
                    globalApplicationMessageListener.getProperties().setProperty("BrowserCookiesMessageHandler", this);
            }

            /// <summary>
            /// The two command checks are independent; a StoreCookie command falls through to the
            /// StorePostData test and returns there.
            /// </summary>
            public virtual void command(string commandName, string[] commandArgs)
            {
                if ("StoreCookie".Equals(commandName))
                {
                    // Expected layout: argument 0 is the cookie string and argument 1 is the site
                    // URL; the parsed list replaces the host's cached cookies.
                    string siteUrl = commandArgs[1];
                    BrowserCookies.HostInfo cachedHostInfo = this.bc.getCachedHostInfo(siteUrl);
                    if (cachedHostInfo != null)
                        cachedHostInfo.setCookies(JWebUtil.parseCookies(commandArgs[0]));
                    else
                        BrowserCookies.LOG.severe(JTextUtil.format("BrowserCookies.BrowserCookiesMessageHandler.StoreCookie: host info for {0} not found", new object[1]
            {
              siteUrl
            }));
                }
                if (!"StorePostData".Equals(commandName))
                    return;
                // Expected layout: arguments 1 to 3 are user, password and site URL; the new
                // credential gets an empty domain, and HostInfoSiteCredentials marks it dirty only
                // when it differs.
                string user = commandArgs[1];
                string password = commandArgs[2];
                string credentialsSiteUrl = commandArgs[3];
                BrowserCookies.HostInfo postDataHostInfo = this.bc.getCachedHostInfo(credentialsSiteUrl);
                if (postDataHostInfo != null)
                    postDataHostInfo.setNetworkCredentials(new SiteNetworkCredential(user, password, ""));
                else
                    BrowserCookies.LOG.severe(JTextUtil.format("BrowserCookies.BrowserCookiesMessageHandler.StorePostData: host info for {0} not found", new object[1]
            {
              credentialsSiteUrl
            }));
            }
        }
    }
}
