using System;
using System.IO;
using ca.beq.util.win32.registry;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.settings;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The sidebar engine as the Outlook add-in runs it: started by the add-in's own start (see AddIn/Outlook), where the
    // SharePoint module's SpinManager launches the OSGi framework on the engine's thread with the engine's bundles, runs
    // the rcphost application and its workbench, and counts the engine as loaded once its main listener holds bridge
    // slot 0.
    // The add-in and the engine share one settings store, the profile's HKCU Software\Daltedor\Prefs; the engine's
    // configuration and data areas are a temp folder, which goes when the process ends.
    internal static class EmbeddedEngine
    {
        private static readonly object Gate = new object();
        private static bool _prepared;

        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
        internal static readonly IMergedSettingsProvider Settings =
            new MergedSettings(new com.daltedor.common.settings.RegistrySettings(RootKey.HKEY_CURRENT_USER, Profile.PrefsPath), null);

        // The profile the add-in and its engine start in (see Profile), one whose engine has run before (the
        // first-run removal of the browser's sign-in cookies is done), whose tenant's Graph and sign-in services (read
        // once, at their first use) are the fake server by the name localhost (TeamsTests), whose user has installed no
        // licence (a trial user: the analytics' chat service's trial contact goes to its fixed address, which the product
        // gives no setting for, and fails quietly offline), with the Titus classification integration on (OnSendTests),
        // with the social tab on (the people tab's Updates feed, SidebarStoresTests) and its people views (the add-in
        // then hands the engine the contacts of the mails Outlook sends, SidebarStoresTests), and with the engine's
        // configuration and data areas in a temp folder. Each value goes back as found when the process ends (one the
        // profile had not, removed).
        internal static void PrepareProfile()
        {
            lock (Gate)
            {
                if (_prepared) return;
                _prepared = true;
                Directory.CreateDirectory(Path.Combine(Root, "configuration"));
                EventHandler cleanUp = (s, e) => { try { Directory.Delete(Root, true); } catch (IOException) { } };
                AppDomain.CurrentDomain.ProcessExit += cleanUp;
                AppDomain.CurrentDomain.DomainUnload += cleanUp;
                Action putBack = null;
                AppDomain.CurrentDomain.ProcessExit += (s, e) => putBack();
                Action<string, string> keep = (key, name) =>
                {
                    string found = Settings.getProperty(key, name);
                    putBack += () => Settings.setProperty(key, name, found);
                };
                keep(@"BrowserAuthentication\remove-login-cookies-on-first-run", null);
                putBack += new global::Harmony.Tests.Programs.KeptKey(Profile.PrefsPath + @"\BrowserAuthentication").Dispose;
                foreach (string name in new[] { "ClientId", "GraphAPIUrl", "LoginUrl" })
                    keep("Office365GraphInfo", name);
                foreach (string key in new[] { "EnableTitusIntegration", "EnableSocialTab", "EnablePeopleViews", "Interval", "UsageLogsTargetFolder", "TargetEmail" })
                    keep(key, null);
                // Written through the provider the add-in's start makes next (its ConfigurationProvider, of the edition
                // the profile gives), the one found put back.
                using (global::Harmony.Tests.Config.SettingsTests.KeepSharedProvider())
                {
                    BaseConfigurationElement.InitializeSettingsProvider(Daltedor.Harmony.Config.HarmonyConfig.IsEnterprise);
                    Settings.setProperty(@"BrowserAuthentication\remove-login-cookies-on-first-run", null, "false");
                    Office365Configuration.Office365GraphClientId.setValue(FakeSharePointSite.TenantClientId);
                    Office365Configuration.Office365GraphEndpoint.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                    Office365Configuration.Office365GraphLoginUrl.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                    EmailConfiguration2.EnableTitusIntegration.setValue(true);
                    SocialConfiguration.EnableSocialTab.setValue(true);
                    SocialConfiguration.EnablePeopleViews.setValue(true);
                    // Usage logs provisioned (a delivery interval, target folder and address), so the engine keeps its usage
                    // log and the add-in's start offers Send Usage Information in its options drop-down.
                    Settings.setProperty("Interval", null, "30");
                    Settings.setProperty("UsageLogsTargetFolder", null, Path.Combine(Root, "sent"));
                    Settings.setProperty("TargetEmail", null, "usage-logs@localhost");
                }
                java.lang.System.setProperty("osgi.configuration.area", Path.Combine(Root, "configuration"));
                java.lang.System.setProperty("osgi.instance.area", Path.Combine(Root, "workspace"));
                java.lang.System.setProperty("osgi.user.area", Root);
            }
        }

        // Starts Outlook with the add-in once per process, waits for its engine and the sidebar window of Outlook's main
        // window.
        internal static void Start() => Window();

        // The sidebar window the engine opened in Outlook's main window at the add-in's start (SpinControl's
        // OPENNEWWINDOW): the handle of its listener, to which the add-in sends that window's commands.
        internal static IntPtr Window()
        {
            Harmony.Tests.AddIn.Outlook.WaitForEngine();
            var control = Harmony.Tests.AddIn.Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)((Daltedor.Harmony.IWidgetHost)
                Harmony.Tests.AddIn.Outlook.AddIn.GetOutlookWindow(Harmony.Tests.AddIn.Outlook.Explorer)).GetWidget(Harmony.Tests.AddIn.Outlook.Module).Control);
            control.WaitInitialized();
            Assert.NotEqual(IntPtr.Zero, control.MsgHandle);
            return control.MsgHandle;
        }

        // That window's sidebar view.
        // On the sidebar's thread: the user right-clicks the row of the sidebar's tree (which selects it) and picks the
        // menu's item.
        internal static void ChooseOnRow(org.eclipse.swt.widgets.TreeItem row, string item)
        {
            org.eclipse.swt.widgets.Tree tree = row.getParent();
            tree.setSelection(row);
            tree.notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event { item = row });
            org.eclipse.swt.graphics.Point at = tree.toDisplay(row.getBounds(1).x + 2, row.getBounds(1).y + 2);
            tree.notifyListeners(org.eclipse.swt.SWT.MenuDetect, new org.eclipse.swt.widgets.Event { x = at.x, y = at.y });
            StandaloneSidebar.Choose(tree.getMenu(), item);
        }

        // The names of that window's sidebar listing's rows.
        internal static string[] Rows()
        {
            string[] names = null;
            SidebarPart.OnUiThread(() => names = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(View().getSharepointExplorer().getTree().getItems(),
                r => (r.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName())));
            return names;
        }

        // The row of that window's sidebar listing named so, once it is listed.
        internal static org.eclipse.swt.widgets.TreeItem ListedRow(string name)
        {
            org.eclipse.swt.widgets.TreeItem row = null;
            Harmony.Tests.Programs.Wait.Until(() =>
            {
                SidebarPart.OnUiThread(() => row = System.Linq.Enumerable.FirstOrDefault(View().getSharepointExplorer().getTree().getItems(),
                    r => (r.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName() == name));
                return row != null;
            });
            return row;
        }

        // The user right-clicks the row and picks the entry of the menu's Copy submenu.
        internal static void ChooseCopy(org.eclipse.swt.widgets.TreeItem row, string entry) => SidebarPart.OnUiThread(() =>
        {
            ChooseOnRow(row, com.daltedor.sharepoint.sidebar.SideBarMessages.Copy);
            StandaloneSidebar.Choose(System.Linq.Enumerable.First(row.getParent().getMenu().getItems(),
                m => m.getText() == com.daltedor.sharepoint.sidebar.SideBarMessages.Copy).getMenu(), entry);
        });

        internal static com.daltedor.sharepoint.sidebar.SideBarViewPart View() =>
            ((com.daltedor.sharepoint.sidebar.messaging.MessageListener)SidebarMessageBridge.GetHandler(Window().ToInt64())).getSidebar();
    }
}
