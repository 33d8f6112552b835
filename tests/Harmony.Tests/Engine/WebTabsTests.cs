using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.obvaro.bridge.outlook;
using BrowserHost = com.daltedor.sharepoint.sidebar.controls.BrowserHost;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;
using BrowserHostArgs = Obvaro.BrowserHost.BrowserHostArgs;
using YammerPlugin = Obvaro.BrowserHost.YammerPlugin;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Micro-blogging and the web tabs (J27).
    public class WebTabsTests
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        // The tab behind the page (YammerTab answers the page's synchronous commands).
        private sealed class Tab : java.lang.Object, SendCommandOperationSync.Listener
        {
            public string commandSync(string commandName, string[] commandArgs) => commandName + ":" + string.Join(",", commandArgs);
        }

        // A web tab's browser host (BrowserHost, as BrowserHostTab makes it in the sidebar window of Outlook's main window)
        // starts harmon.ie.BrowserHost.exe (021) on the page; the program reads the command line with BrowserHostArgs and
        // sends the page's commands to the window's listener it names, under the host's context.
        [Fact]
        public void AWebTabRunsTheBrowserHostOnItsPageAndAnswersThePagesCommands()
        {
            long listener = EmbeddedEngine.Window().ToInt64();
            using (var program = new RecordingProgram("harmon.ie.BrowserHost.exe"))
            {
                Shell shell = null;
                BrowserHost host = null;
                JUIUtil.syncExec(new StandaloneSidebar.Runner(() =>
                {
                    shell = new Shell();
                    host = new BrowserHost(EmbeddedEngine.View(), new Composite(shell, 0), BrowserHostPlugins.YammerPlugin, new Tab(), false, true);
                    host.navigate("https://www.yammer.test/embed?network=corp");
                }));
                try
                {
                    BrowserHostArgs args = BrowserHostArgs.Parse(program.Arguments());
                    Assert.Equal(listener, args.OwnerHWND.ToInt64());
                    Assert.Equal("https://www.yammer.test/embed?network=corp", args.Url);
                    Assert.Equal(host.getInstanceId(), args.ExternalContext);
                    Assert.False(args.AllowContextMenu);
                    Assert.True(args.HideJsErrors && args.SendCommandSync);
                    Assert.IsType<YammerPlugin>(Assert.Single(args.plugins));
                    Assert.Null(args.authArgs);

                    IDirectMessage send = SidebarMessageBridge.GetDirectHandler(args.OwnerHWND.ToInt64(), "SENDCOMMANDSYNC");
                    Assert.Equal("getGroups:corp", send.Handle(new[] { args.ExternalContext, "getGroups", "corp" }));
                }
                finally
                {
                    JUIUtil.syncExec(new StandaloneSidebar.Runner(shell.dispose));
                }
            }
        }

        // The status box of the personal control (UpdateStatusOperation) posts through the running engine's social server
        // cache (the sidebar's site is its social server) and its MicroBloggerManager; a SharePoint 2013+ site takes it as
        // a status post of the user's feed.
        [Fact]
        public void AStatusIsPostedToTheUsersFeed()
        {
            EmbeddedEngine.Start();
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(Sp.Config());
            try
            {
                SitesTests.settle();
                UserProfileHelper.getSocialServerCache().getMicroBloggerManager().updateStatus("Ann's out of office", null);

                Assert.Equal("Ann's out of office", (string)Sp.Data().Elements("user").First().Attribute("status"));
                Assert.Equal("Ann's out of office", Sp.Data().Elements("post").Last().Value);
            }
            finally
            {
                SitesTests.removeAllSites();
            }
        }
    }
}
