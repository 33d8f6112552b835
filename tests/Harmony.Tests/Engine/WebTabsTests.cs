using System;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.tabs;
using Daltedor.Harmony;
using Daltedor.Harmony.OutlookSidebar;
using DynWebView = Daltedor.Native.DynWebView;
using Win32 = Daltedor.Native.Win32;
using Harmony.Tests.Programs;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using Control = System.Windows.Forms.Control;
using Outlook = Harmony.Tests.AddIn.Outlook;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The web tabs (J27).
    public class WebTabsTests
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        // The K2 worklist tab (K2Tab, a BrowserHostTab) of a main window's sidebar, made at that sidebar's start with K2
        // integration and its worklist page provisioned, shows its page when the user chose it as start page: on the
        // Advanced tab of the preferences opened from the ribbon, "K2 Worklist" (offered with K2 integration on), applied;
        // the main window the user opens next starts its sidebar on it (the start page counts in main windows only, once a
        // tab was kept from an earlier session). Its browser host control runs harmon.ie.BrowserHost.exe (021) beside the
        // engine, which hands its browser window to the window's listener (HOSTWINDOW), and the control puts that window
        // into the tab and sizes it to its panel (SET_SIZE). When the window closes, the control closes the host (CLOSE)
        // and the browser window goes with it. (The page's address is not seen: Mono's browser control has no engine and
        // loads nothing.)
        [Fact]
        public void TheK2StartPageShowsTheBrowserHostsWindowUntilItsMainWindowCloses()
        {
            EmbeddedEngine.Start();
            string k2 = K2Configuration.K2Integration.getSettingsValue(), worklist = K2Configuration.K2WorklistUrl.getSettingsValue();
            string mode = IHarmonyConfiguration.SidebarExplorer.getProperty(Sidebar.SidebarModeValueName);
            string startPage = SidebarConfiguration.StartPage.getSettingsValue();
            var provider = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider();
            string kept = provider.getProperty(SideBarViewPart.SELECTED_TAB_NAME_PROPERTY);
            K2Configuration.K2Integration.setValue(true);
            K2Configuration.K2WorklistUrl.setValue(Sp.Root + "k2/worklist");
            // an earlier session ended on the documents tab
            provider.setProperty(SideBarViewPart.SELECTED_TAB_NAME_PROPERTY, EmbeddedEngine.View().getDocumentTab().getTabId());
            Explorer explorer = null;
            // The host runs in this process (Runtime.exec): it sets its browser's DPI feature for its program name, makes
            // the shared settings provider its own and renames the log's file.
            var log = log4net.LogManager.GetRepository().GetAppenders().OfType<log4net.Appender.FileAppender>().First(a => a.Name == "file");
            string logFile = log.File;
            try
            {
                using (new KeptKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_96DPI_PIXEL",
                    System.IO.Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)))
                using (Harmony.Tests.Config.SettingsTests.KeepSharedProvider())
                {
                    Harmony.Tests.AddIn.PreferencesTests.InTheDialog(find => Outlook.Run(() =>
                    {
                        var choice = (System.Windows.Forms.ComboBox)find("cmbStartPage");
                        Harmony.Tests.AddIn.PreferencesTests.OpenTabOf(choice);
                        choice.SelectedItem = choice.Items.Cast<System.Collections.Generic.KeyValuePair<StartPageEnum, string>>()
                            .Single(p => p.Key == StartPageEnum.K2Worklist);
                        ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick();
                    }));
                    explorer = Outlook.Run(() => Outlook.Application.OpenExplorer());
                    var window = Outlook.Run(() => (IWidgetHost)Outlook.AddIn.GetOutlookWindow(explorer));
                    Outlook.Run(() => Outlook.AddIn.Button_Toggle(new RibbonControl("ShowHarmony", explorer), true)); // the ribbon's toggle
                    var control = Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)window.GetWidget(Outlook.Module).Control);
                    control.WaitInitialized();
                    var view = ((MessageListener)SidebarMessageBridge.GetHandler(control.MsgHandle.ToInt64())).getSidebar();
                    var tab = (SidebarTab)view.getTab(SideBarMessages_DoNotTranslate.K2TabName);
                    ISidebarTab selected = null;
                    SidebarPart.OnUiThread(() => selected = view.getSelectedTab());
                    Assert.Same(tab, selected);

                    // The host's browser, a window below the tab's, as large as the panel it was put into.
                    IntPtr browser = IntPtr.Zero;
                    Wait.Until(() =>
                    {
                        Win32.EnumChildWindows(new IntPtr(tab.getControl().handle), (child, _) =>
                            (browser = Control.FromHandle(child) is DynWebView ? child : IntPtr.Zero) == IntPtr.Zero, IntPtr.Zero);
                        Rectangle panel = null;
                        SidebarPart.OnUiThread(() => panel = ((Composite)tab.getControl().getDisplay().findWidget(Win32.GetParent(browser).ToInt64()))?.getClientArea());
                        return panel != null && Control.FromHandle(browser).Size == new System.Drawing.Size(panel.width, panel.height);
                    });

                    Outlook.Run(() => explorer.Close());
                    explorer = null;
                    Wait.Until(() => !Win32.IsWindow(browser));
                }
            }
            finally
            {
                if (explorer != null) Outlook.Run(() => explorer.Close());
                log.File = logFile;
                log.ActivateOptions();
                IHarmonyConfiguration.SidebarExplorer.setProperty(Sidebar.SidebarModeValueName, mode);
                SidebarConfiguration.StartPage.setValue(startPage);
                provider.setProperty(SideBarViewPart.SELECTED_TAB_NAME_PROPERTY, kept);
                K2Configuration.K2Integration.setValue(k2);
                K2Configuration.K2WorklistUrl.setValue(worklist);
            }
        }

        internal class RibbonControl : Microsoft.Office.Core.IRibbonControl
        {
            public RibbonControl(string id, object context) { Id = id; Context = context; }
            public string Id { get; }
            public object Context { get; }
            public string Tag => null;
        }
    }
}
