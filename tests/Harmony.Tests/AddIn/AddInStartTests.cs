using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.daltedor.configurations;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.AddIn.Utils;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using com.daltedor.obvaro.bridge.outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The COM add-in as the Outlook stand-in starts it (see Outlook), its ribbon, and the module
    /// list it loads from Modules.xml and the Addins registry key. The add-in keeps its settings in
    /// the user's registry under Software\Daltedor (the test profile's); the entries a test registers are put back as they were.
    /// </summary>
    public class AddInStartTests : IDisposable
    {
        private const string SharePointGuid = "{AE725767-D442-496E-867D-4650BD155BF5}";
        private const string GoogleDocsGuid = "{6B4F2C2A-5D0B-4C43-9E0E-2F4D8E5C1A77}";
        private const string AddinsKey = @"Software\Daltedor\Harmony\Addins";
        private readonly List<Harmony.Tests.Programs.KeptKey> _registered = new List<Harmony.Tests.Programs.KeptKey>();

        public void Dispose()
        {
            _registered.Reverse();
            _registered.ForEach(kept => kept.Dispose());
        }

        /// <summary>An entry under the Addins key, as a module installer writes it.</summary>
        private void RegisterModule(string name, string version, string guid, string friendlyName = null)
        {
            _registered.Add(new Harmony.Tests.Programs.KeptKey(AddinsKey + @"\" + name, "Assembly", "FriendlyName", "Path", "Type", "Version", "Guid"));
            using (var key = Registry.CurrentUser.CreateSubKey(AddinsKey + @"\" + name))
            {
                key.SetValue("Assembly", "TestModules");
                key.SetValue("FriendlyName", friendlyName ?? name);
                key.SetValue("Path", @"C:\Modules\TestModules.dll");
                key.SetValue("Type", "Test.Module");
                key.SetValue("Version", version);
                key.SetValue("Guid", guid);
            }
        }

        private class OtherAddIn : IDTExtensibility2
        {
            public void OnConnection(object application, ext_ConnectMode mode, object addIn, ref Array custom) { }
            public void OnDisconnection(ext_DisconnectMode mode, ref Array custom) { }
            public void OnAddInsUpdate(ref Array custom) { }
            public void OnStartupComplete(ref Array custom) { }
            public void OnBeginShutdown(ref Array custom) { }
        }

        private class Entry : COMAddIn
        {
            public string ProgId { get { return "Daltedor.HarmonyAddIn"; } }
            public string Guid { get { return SharePointGuid; } }
            public bool Connect { get; set; }
        }

        [Fact]
        public void AtStartUp_InitRunsToItsEnd_TheModuleOfModulesXmlStartsTheEngineOnItsThread_AndTheExplorerGetsTheSidebarPane()
        {
            Harmony.Tests.Engine.EmbeddedEngine.Start();

            Assert.True(Outlook.Initialized);
            Assert.True(Outlook.AddIn.ShouldBeLoaded);
            Assert.Equal("Daltedor.Harmony.SpinMoudle.Module", Outlook.Module.GetType().FullName);
            Assert.IsType<com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener>(SidebarMessageBridge.GetHandler(0));
            Assert.Equal("Spin engine", org.eclipse.swt.widgets.Display.getDefault().getThread().getName());
            Assert.Equal(0L, com.daltedor.sharepoint.sidebar.rcphost.Application.getEmbeddedParentPid()); // no host process to watch
            Assert.True(Outlook.Run(() => PreferencesTests.All(System.Windows.Forms.Control.FromHandle(Outlook.Explorer.Handle))
                .OfType<Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx>().Single().Parent.Visible));
            // The module's sidebar panel asked the engine for its sidebar window (OPENNEWWINDOW): the engine's shell is
            // put into the panel and fills it, the engine reported its sidebar initialized, and the window's session
            // for saving to SharePoint is there.
            Assert.True(Outlook.Module.IsAvailable(true));
            var shell = com.daltedor.sharepoint.sidebar.SideBarViewPart.getMainSidebarView(false).getSite().getShell();
            var panel = Outlook.Run(() => System.Windows.Forms.Control.FromHandle(Daltedor.Native.Win32.GetParent(new IntPtr(shell.handle))));
            Assert.Equal("Daltedor.Harmony.SpinMoudle.SpinControl", panel.GetType().FullName);
            org.eclipse.swt.graphics.Point size = null;
            com.daltedor.common.JUIUtil.syncExec(new Harmony.Tests.Engine.StandaloneSidebar.Runner(() => size = shell.getSize()));
            Assert.Equal(Outlook.Run(() => panel.Size), new System.Drawing.Size(size.x, size.y));
            Assert.NotNull(Outlook.Run(() => Outlook.AddIn.GetOutlookWindow(Outlook.Explorer).CurrentSession));
            // Outlook is told never to disable the add-in: the start puts it on Outlook's list of add-ins kept enabled.
            using (var kept = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\16.0\Outlook\Resiliency\DoNotDisableAddinList"))
                Assert.Equal(1, kept?.GetValue("Outlook.Sidebar.AddInShim"));
        }

        // The user turns the add-in off (Outlook disconnects it, as closed by the user) in an Outlook of its own (see
        // RegistryUpkeepTests): the SharePoint module's disposal stops the engine its start launched, whose thread ends.
        [Fact]
        public void TurnedOff_TheModuleStopsTheEngineItStarted()
        {
            Outlook.Start();
            Harmony.Tests.Eclipse.Isolated.Run("add-in turned off", () => RegistryUpkeepTests.RunOutlook(entry =>
            {
                Daltedor.Harmony.SpinMoudle.SpinManager.blockUntilSpinStarts(); // the engine is available
                java.lang.Thread engine = org.eclipse.swt.widgets.Display.getDefault().getThread();
                entry.Connect = false;
                Assert.False(engine.isAlive(), "The engine still runs.");
            }));
        }

        [Fact]
        public void WithTheOtherPackageAddInConnected_TheOneOfTheNewestModuleRuns_AndThisOneStaysIdle()
        {
            RegisterModule("SharePoint", "1.0", SharePointGuid);
            RegisterModule("GoogleDocs", "2.0", GoogleDocsGuid);
            var outlook = new ApplicationClass(); // a second Outlook, with both add-ins
            try
            {
                outlook.OpenExplorer();
                outlook.ConnectAddIn(new OtherAddIn(), "Daltedor.GoogleDocsAddIn", GoogleDocsGuid);
                var addin = new HarmonyAddIn();

                // This add-in's connection makes its own shared settings provider.
                using (global::Harmony.Tests.Config.SettingsTests.KeepSharedProvider())
                {
                    var entry = outlook.ConnectAddIn(addin, "Daltedor.HarmonyAddIn", SharePointGuid);

                    Assert.True(entry.Connect);
                    Assert.False(addin.ShouldBeLoaded);
                    Assert.Null(addin.Modules);
                    Assert.False(addin.HarmonyGroup_Visible(new Engine.WebTabsTests.RibbonControl("HarmonyGroup", null)));
                }
            }
            finally
            {
                outlook.Quit();
            }
        }

        // Office asks the add-in for each window kind's ribbon; its labels come from the items of their id (the suffix
        // after '_' names the item). A selection the user changes in the main window refreshes the ribbon.
        [Fact]
        public void Ribbon_IsServedPerWindowKindWithTheProductName_ItsLabelsComeFromTheItemsOfTheirId_AndASelectionRefreshesIt()
        {
            Outlook.Start();
            var addin = Outlook.AddIn;

            var productName = addin.ConfigurationProvider.BrandingConfiguration.ProductName;
            var explorerUi = addin.GetCustomUI("Microsoft.Outlook.Explorer");
            Assert.Contains("label=\"" + productName + "\"", explorerUi);
            Assert.Contains("id=\"SaveMessageMenu\"", explorerUi);
            Assert.Contains("id=\"CheckSaveMessageButton_NewMail__btn\"", addin.GetCustomUI("Microsoft.Outlook.Mail.Compose"));
            Assert.Equal(string.Empty, addin.GetCustomUI("Microsoft.Outlook.Contact"));
            Assert.Equal("Save Message", addin.Button_Label(new Engine.WebTabsTests.RibbonControl("SaveMessageButton_Explorer", null)));
            Assert.Equal(string.Empty, addin.Button_Label(new Engine.WebTabsTests.RibbonControl("SaveMessageMenuX", null)));

            var draft = Outlook.Run(() => (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem));
            Outlook.Run(() => draft.Save()); // in Drafts
            System.Threading.Thread.Sleep(600); // the refresh the add-in repeats 400 ms after an earlier selection, over
            int invalidations = Outlook.Application.Ribbon.Invalidations;
            try
            {
                Outlook.Run(() => Outlook.Explorer.Select(draft));
                Assert.Equal(invalidations + 1, Outlook.Application.Ribbon.Invalidations);
            }
            finally
            {
                Outlook.Run(() => { Outlook.Explorer.Select(); draft.Delete(); draft.Delete(); }); // to Deleted Items, and out of it
            }
        }

        [Fact]
        public void ModuleInfos_AreSortedByVersion_SameModuleOnce()
        {
            var xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(xml, "<Modules>" +
                "<ModuleInfo Assembly='A' Type='T.One' FriendlyName='One' Version='2.5' Guid='" + SharePointGuid + "'/>" +
                "<ModuleInfo Assembly='A' Type='T.Two' FriendlyName='Two' Version='no version'/></Modules>");
            RegisterModule("TestOne", "1.0", GoogleDocsGuid, "Docs");
            RegisterModule("TestTwo", "1", GoogleDocsGuid, "Docs");
            // (an entry turned off with a number, and one without its Version, are left out; the others still load)
            RegisterModule("TestOff", "3", GoogleDocsGuid, "Off");
            RegisterModule("TestBroken", "4", GoogleDocsGuid, "Broken");
            using (var key = Registry.CurrentUser.CreateSubKey(AddinsKey + @"\TestOff")) key.SetValue("Disabled", 1);
            using (var key = Registry.CurrentUser.CreateSubKey(AddinsKey + @"\TestBroken")) key.DeleteValue("Version");
            try
            {
                var infos = ModuleInfoLoader.GetModuleInfos(xml, true, false).Where(i => i.Assembly == "A" || i.Assembly == "TestModules").ToList();
                Assert.Equal(new[] { "Two", "Docs", "One" }, infos.Select(i => i.FriendlyName));
                Assert.Equal(new Version(0, 0), infos[0].ModuleVersion);
                Assert.Equal(ModuleScope.User, infos[1].Scope);
                Assert.Equal(@"C:\Modules", infos[1].Path.Replace('/', '\\'));
            }
            finally
            {
                File.Delete(xml);
            }
        }
    }
}
