using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.cookieshelper;
using Obvaro.BrowserHost;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Sign-in cookies (J28): the cookies helper (006 BrowserCookies, a ContentSiteCookieHandler) is told which sites sign
    // in through the browser; the sign-in browser hands it the cookies it captured with the StoreCookie command (a
    // SENDCOMMAND routed by context name to the listener that holds the context), and the site's requests then carry
    // them.
    public class AuthenticationTests
    {
        private const string Site = "https://portal.test/sites/a";

        private static BrowserCookies signedInThroughTheBrowser()
        {
            EmbeddedEngine.Start();
            // The one the cookies helper's bundle declares, registered once the engine's application listener is up.
            BrowserCookies cookies = ContentSiteConnection.getCookieHandlers().OfType<BrowserCookies>().Single();
            // With the credential as SiteHelper.registerAuthentication builds it (no user for browser sign-in).
            cookies.registerAuthentication(new ExtLONG(0), Site, "site-a", new SiteNetworkCredential("", "", ""), AuthenticationType.BROWSER, ContentSiteSocialType.NONE, false, false);
            return cookies;
        }

        private sealed class Nothing : java.lang.Object, java.lang.Runnable
        {
            public void run() { }
        }

        private static string[] names(KeyValue[] cookies) => Array.ConvertAll(cookies, c => c.key);

        // The sign-in page's script hands the cookies it captured to its browser host (harmon.ie.BrowserHost, started for
        // the sidebar window), which sends them to the window's listener: SENDCOMMAND, context, command, arguments.
        private static void storeCookies(string cookies)
        {
            var args = BrowserHostArgs.Parse(new[] { EmbeddedEngine.Window().ToString(), "about:blank", "BrowserCookiesMessageHandler", "app", "false", "true", "false", "-debug" });
            using (var host = new BrowserHost(args))
                host.SendCommand("StoreCookie", cookies, Site);
            JUIUtil.syncExec(new Nothing());
        }

        [Fact]
        public void CookiesCapturedAtSignInGoWithTheSitesRequestsUntilTheUserSignsOut()
        {
            BrowserCookies cookies = signedInThroughTheBrowser();

            storeCookies("FedAuth=77u/PD94; rtFa=Qk9C");

            Assert.Equal(new[] { "FedAuth", "rtFa" }, names(cookies.getCookies(null, Site + "/Shared Documents/a.docx")));
            Assert.Empty(cookies.getCookies(null, "https://portal.test/sites/b/a.docx"));

            cookies.unregisterAuthentication(Site, false);
            Assert.Empty(cookies.getCookies(null, Site + "/Shared Documents/a.docx"));
        }
    }
}
