using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.common.messages;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.cookieshelper;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Sign-in cookies (J28): the cookies helper (006 BrowserCookies, a ContentSiteCookieHandler) is told which sites sign
    // in through the browser; the sign-in browser hands it the cookies it captured with the StoreCookie command (a
    // SENDCOMMAND routed by context name through the engine's application listener), and the site's requests then
    // carry them.
    public class AuthenticationTests
    {
        private const string Site = "https://portal.test/sites/a";

        // The add-in's sign-in dialog service (029 AuthenticationDialogBridge), which the add-in registers before the
        // engine starts; its browser holds no cookies here.
        private sealed class SignInDialog : java.lang.Object, com.daltedor.obvaro.bridge.IAuthenticationDialogBridge
        {
            public void openAuthenticationDialog(com.daltedor.obvaro.data.AuthenticationContext ctx) { }
            public void openBrowserWindow(string url, string title, int width, int height, string cookies, string parentHandle, bool fixedWidth, bool fixedHeight) { }
            public string getCookies(string url) => null;
            public string getString(string propertyName) => null;
            public bool isTrue(string propertyName) => false;
        }

        static AuthenticationTests()
        {
            com.daltedor.obvaro.bridge.BridgeContainer.Register<com.daltedor.obvaro.bridge.IAuthenticationDialogBridge>(new SignInDialog());
        }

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

        [Fact]
        public void CookiesCapturedAtSignInGoWithTheRequestsForTheSitesDocuments()
        {
            BrowserCookies cookies = signedInThroughTheBrowser();

            // As the browser helper program sends it to the engine's listener window: SENDCOMMAND, context, command, args.
            EmbeddedEngine.Post("SENDCOMMAND", "BrowserCookiesMessageHandler", "StoreCookie", "FedAuth=77u/PD94; rtFa=Qk9C", Site);
            JUIUtil.syncExec(new Nothing());

            Assert.Equal(new[] { "FedAuth", "rtFa" }, names(cookies.getCookies(null, Site + "/Shared Documents/a.docx")));
            Assert.Empty(cookies.getCookies(null, "https://portal.test/sites/b/a.docx"));
        }

        [Fact]
        public void ASiteSignedOutFromNoLongerGetsTheCookies()
        {
            BrowserCookies cookies = signedInThroughTheBrowser();
            JDirectMessage.handleCommand(new[] { "StoreCookie", "BrowserCookiesMessageHandler", "FedAuth=77u/PD94", Site });

            cookies.unregisterAuthentication(Site, false);

            Assert.Empty(cookies.getCookies(null, Site + "/Shared Documents/a.docx"));
        }
    }
}
