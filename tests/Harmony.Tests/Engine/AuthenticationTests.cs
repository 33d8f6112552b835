using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using Obvaro.BrowserHost;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Sign-in cookies (J28): a site that signs in through the browser is registered with the cookie handlers (006
    // BrowserCookies, the one its bundle declares) when the sidebar adds it; the sign-in browser hands the handler the
    // cookies it captured with the StoreCookie command (a SENDCOMMAND routed by context name to the listener that holds
    // the context), and the handler gives them to the site's connections until the site is removed.
    public class AuthenticationTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public AuthenticationTests()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
        }

        public void Dispose() => SitesTests.removeAllSites();

        private sealed class Nothing : java.lang.Object, java.lang.Runnable
        {
            public void run() { }
        }

        // The sign-in page's script hands the cookies it captured to its browser host (harmon.ie.BrowserHost, started for
        // the sidebar window), which sends them to the window's listener: SENDCOMMAND, context, command, arguments.
        private void storeCookies(string cookies)
        {
            var args = BrowserHostArgs.Parse(new[] { EmbeddedEngine.Window().ToString(), "about:blank", "BrowserCookiesMessageHandler", "app", "false", "true", "false", "-debug" });
            using (var host = new BrowserHost(args))
                host.SendCommand("StoreCookie", cookies, _sp.Site);
            JUIUtil.syncExec(new Nothing());
        }

        // What the cookie handlers give a connection to the address.
        private static string[] cookiesFor(string url) =>
            ContentSiteConnection.getCookieHandlers().SelectMany(h => h.getCookies(null, url)).Select(c => c.key).ToArray();

        [Fact]
        public void CookiesCapturedAtSignInAreGivenToTheSitesConnectionsUntilTheSiteIsRemoved()
        {
            ISiteConfiguration site = _sp.Config();
            site.setBrowserAuthentication(true);
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(site);
            SitesTests.settle();

            storeCookies("FedAuth=77u/PD94; rtFa=Qk9C");

            Assert.Equal(new[] { "FedAuth", "rtFa" }, cookiesFor(_sp.Site + "/Docs/a.docx"));
            Assert.Empty(cookiesFor(_sp.Root + "sites/b/a.docx"));

            SitesTests.removeAllSites();
            Assert.Empty(cookiesFor(_sp.Site + "/Docs/a.docx"));
        }
    }
}
