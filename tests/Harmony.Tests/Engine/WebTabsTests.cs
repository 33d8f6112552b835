using System;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.sharepoint.sidebar;
using BrowserHost = com.daltedor.sharepoint.sidebar.controls.BrowserHost;
using com.daltedor.sharepoint.sidebar.messaging;
using BrowserHostArgs = Obvaro.BrowserHost.BrowserHostArgs;
using Daltedor.Harmony;
using Daltedor.Harmony.OutlookSidebar;
using Microsoft.Office.Interop.Outlook;
using Outlook = Harmony.Tests.AddIn.Outlook;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The web tabs (J27).
    public class WebTabsTests
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        // The K2 worklist tab (K2Tab, a BrowserHostTab) of a message window's sidebar, made at that sidebar's start with K2
        // integration and its worklist page provisioned, runs harmon.ie.BrowserHost.exe (021) on the page once the user
        // selects it: on the window's listener, under the context of the tab's browser host, which the listener's
        // SENDCOMMAND(SYNC) handlers find in the sidebar. (K2Tab answers no page command: BrowserHostTab's commandSync.)
        [Fact]
        public void AWebTabRunsTheBrowserHostOnItsPageForItsSidebar()
        {
            EmbeddedEngine.Start();
            string k2 = K2Configuration.K2Integration.getSettingsValue(), worklist = K2Configuration.K2WorklistUrl.getSettingsValue();
            string mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            K2Configuration.K2Integration.setValue(true);
            K2Configuration.K2WorklistUrl.setValue(Sp.Root + "k2/worklist");
            Inspector inspector = null;
            try
            {
                using (var program = new RecordingProgram("harmon.ie.BrowserHost.exe"))
                {
                    var mail = Outlook.Run(() => (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem));
                    Outlook.Run(() => mail.Display());
                    inspector = mail.GetInspector;
                    var window = Outlook.Run(() => (IWidgetHost)Outlook.AddIn.GetOutlookWindow(inspector));
                    Outlook.Run(() => Outlook.AddIn.Button_Toggle(new RibbonControl("OuterShowHarmony", inspector), true)); // the ribbon's toggle
                    var control = Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)window.GetWidget(Outlook.Module).Control);
                    control.WaitInitialized();
                    var view = ((MessageListener)SidebarMessageBridge.GetHandler(control.MsgHandle.ToInt64())).getSidebar();
                    // the user selects it (the tab control takes no click of its own: the sidebar selects its tabs)
                    SidebarPart.OnUiThread(() => view.selectTab(view.getTab(SideBarMessages_DoNotTranslate.K2TabName)));

                    BrowserHostArgs args = BrowserHostArgs.Parse(program.Arguments());
                    Assert.Equal(control.MsgHandle.ToInt64(), args.OwnerHWND.ToInt64());
                    Assert.Equal(Sp.Root + "k2/worklist", args.Url);
                    Assert.IsType<BrowserHost>(view.getProperties().getProperty(args.ExternalContext));
                }
            }
            finally
            {
                if (inspector != null) Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, mode);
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
