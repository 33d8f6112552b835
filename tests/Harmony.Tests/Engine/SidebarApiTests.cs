using System;
using System.Linq;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Harmony.Tests.Programs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The automation API (J32, SidebarAPI) as its users get it: with sidebar test mode on (a tester's setting), the
    // sidebar window's toolbar, made for the site it shows, has Run Unit Tests; Execute Tests in its menu hands the API,
    // as the sidebar context, to the test runner contributed to com.daltedor.common.TestRunner (here by the tests'
    // bundle, see Runner) and runs it as a job. The runner's script opens a preview of a document, waits for the answer
    // of the preview program (started beside the engine), which appends its answers under "previewResponse<id>" in the
    // user's Prefs key (022 frmPreview.addResponse), closes the preview and clears them.
    public class SidebarApiTests
    {
        [Fact]
        public void ARunnerStartedFromRunUnitTestsWaitsForTheAnswerOfThePreviewItOpenedAndThenClearsIt() => StandaloneSidebar.Run(() =>
        {
            string testMode = UnitTestConfiguration.SidebarTestMode.getSettingsValue();
            var menus = new ShownMenus();
            var done = new ManualResetEventSlim();
            string answer = null, cleared = null, url = null;
            Exception failure = null;
            Runner.Script = sidebar =>
            {
                try
                {
                    sidebar.navigateTo(sidebar.getViewItemByName("Shared Documents"));
                    sidebar.navigateTo(sidebar.getViewItemByName("General"));
                    var image = (DocumentItem)sidebar.getViewItemByName("logo.png");
                    url = image.getAccessUrl();
                    string id = sidebar.showPreview(image);
                    answer = sidebar.waitPreviewResponse(id, null, 30);
                    sidebar.closePreview();
                    StandaloneSidebar.Until(() => !sidebar.isPreviewOpen());
                    sidebar.deletePreviewResponse(id);
                    cleared = sidebar.waitPreviewResponse(id, null, 0.1);
                }
                catch (Exception e) { failure = e; }
                done.Set();
            };
            using (new KeptKey(Profile.PrefsPath, "previewWindowHandle", "previewWindowIsModal", "previewPopupOwnerWindowHandle",
                "previewProcessMemory", "KeepPreviewWindowOpen"))
            {
                try
                {
                    UnitTestConfiguration.SidebarTestMode.setValue(true);
                    AtSiteAgain();
                    StandaloneSidebar.OnUi(() =>
                    {
                        Display.getCurrent().addFilter(SWT.Show, menus);
                        Press("Run Unit Tests");
                    });
                    // (chosen after this, as a message the sidebar shows there waits for the user)
                    com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => StandaloneSidebar.Choose(menus.Last, "Execute Tests (*)")));
                    Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "The test runner did not finish");
                }
                finally
                {
                    StandaloneSidebar.OnUi(() => Display.getCurrent().removeFilter(SWT.Show, menus));
                    Runner.Script = null;
                    UnitTestConfiguration.SidebarTestMode.setValue(testMode);
                    AtSiteAgain();
                }
            }
            Assert.Null(failure);
            Assert.StartsWith("previewtype_image" + url, answer);
            Assert.Equal("", cleared);
        });

        // The window showing the site with its toolbar made anew: All Locations on the toolbar, then the site.
        private static void AtSiteAgain()
        {
            StandaloneSidebar.AtSite();
            StandaloneSidebar.OnUi(() => Press(SideBarMessages.AllLocationsSearchMenuEntry));
            StandaloneSidebar.AtSite();
        }

        // On the UI thread: a click on the button of the window's toolbar.
        private static void Press(string text)
        {
            Func<ToolItem, bool> button = i => (i.getData() as org.eclipse.jface.action.ActionContributionItem)?.getAction().getText() == text;
            StandaloneSidebar.Find<ToolBar>(StandaloneSidebar.View.getSite().getShell(), b => b.getItems().Any(button))
                .getItems().First(button).notifyListeners(SWT.Selection, new Event());
        }

        // The menu a button dropped down.
        internal sealed class ShownMenus : java.lang.Object, Listener
        {
            internal Menu Last;
            public void handleEvent(Event e) => Last = e.widget as Menu ?? Last;
        }

        // A tester's test runner, contributed to com.daltedor.common.TestRunner by the bundle com.daltedor.test
        // (bundles/com.daltedor.test/plugin.xml, embedded in this assembly, where the engine's framework finds bundles):
        // the sidebar sets its context (IProperties) and runs it; it runs the test's script on the API it was given.
        public sealed class Runner : com.daltedor.utils.PropertyBag, java.lang.Runnable
        {
            internal static Action<SidebarAPI> Script;

            public void run() => Script?.Invoke((SidebarAPI)getProperty("com.daltedor.sharepoint.sidebar.rcphost.sidebarContext"));
        }
    }
}
