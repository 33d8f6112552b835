using System;
using System.Linq;
using com.daltedor.configurations;
using Daltedor.Harmony;
using Harmony.Tests.Engine;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A4 "Open in" context menu from the add-in's start (see Outlook): in an open message window, the link under the
    /// caret in the message's Word editor, with links rewritten by the mail provider's safe-links protection unwrapped
    /// to the address they stand for, is offered when the window's validators accept it (the module's asks the engine
    /// whether the link is on a site of its list: the SharePoint stand-in's site, added for the test, with the default
    /// to the social server turned off by the administrator, as in LinksTests). Picking it opens the message window's
    /// sidebar on the link.
    /// </summary>
    [Collection("SidebarMessageBridge")]
    public class OpenInContextMenuTests : IDisposable
    {
        private readonly string _site = FakeSharePointSite.Instance.Site;
        private readonly Programs.KeptKey _social;

        public OpenInContextMenuTests()
        {
            EmbeddedEngine.Start();
            _social = new Programs.KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + @"\AllowDefaultToSocialServer", "");
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Profile.PrefsPath + @"\AllowDefaultToSocialServer", "", "false");
        }

        public void Dispose() => _social.Dispose();

        /// <summary>Opens a message with a link to href and right-clicks in it: whether the menu offers "Open in"; then,
        /// with pick, picks it and gives the address the message window's sidebar shows.</summary>
        private static (bool Shown, string Shows) OpenIn(string href, bool pick = false)
        {
            SitesTests.addSite();
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            mail.HTMLBody = "<html><body><a href=\"" + href + "\">the doc</a> and more text</body></html>";
            Outlook.Run(() => mail.Display());
            var inspector = mail.GetInspector;
            var window = Outlook.Run(() => (IWidgetHost)Outlook.AddIn.GetOutlookWindow(inspector));
            var keys = IHarmonyConfiguration.SidebarInspector;
            string mode = keys.getProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName);
            try
            {
                bool shown = Outlook.Run(() => Outlook.AddIn.Button_Visible(new WebTabsTests.RibbonControl("OpenInObvaroMenuItem", inspector)));
                if (!pick) return (shown, null);
                Outlook.Run(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl("OpenInObvaroMenuItem", inspector)));
                var control = Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)window.GetWidget(Outlook.Module).Control);
                var view = ((com.daltedor.sharepoint.sidebar.messaging.MessageListener)com.daltedor.obvaro.bridge.outlook.SidebarMessageBridge
                    .GetHandler(control.MsgHandle.ToInt64())).getSidebar();
                for (int i = 0; i < 300 && view.getCurrentLocation()?.getFullUrl() != Uri.UnescapeDataString(href); i++)
                    System.Threading.Thread.Sleep(100);
                return (shown, view.getCurrentLocation()?.getFullUrl());
            }
            finally
            {
                Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                keys.setProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName, mode);
                SitesTests.removeAllSites();
            }
        }

        [Fact]
        public void ALinkOnAListedSiteUnderTheCaretIsOffered_SafeLinksUnwrapped()
        {
            Assert.True(OpenIn(_site + "/Docs/a.docx").Shown);
            Assert.True(OpenIn("https://eur01.safelinks.protection.outlook.com/?url=" + Uri.EscapeDataString(_site + "/Docs/a b.docx") + "&amp;data=05%7C01").Shown);
            // a link elsewhere, a protection link without a url parameter, and a url parameter on another host stay as
            // they are: none is on the site
            Assert.False(OpenIn("https://elsewhere.example/sites/a/Docs/a.docx").Shown);
            Assert.False(OpenIn("https://eur01.safelinks.protection.outlook.com/?data=1").Shown);
            Assert.False(OpenIn("https://elsewhere.example/r?url=" + Uri.EscapeDataString(_site + "/Docs/a.docx")).Shown);
        }

        // The link goes into a library whose name has a space: the link's address comes escaped, the library's own not,
        // and the sidebar still finds the library and opens the folder.
        [Fact]
        public void PickingIt_OpensTheMessageWindowsSidebarOnTheLink()
        {
            Assert.Equal((true, _site + "/Shared Documents/General"), OpenIn(_site + "/Shared%20Documents/General", true));
        }
    }
}
