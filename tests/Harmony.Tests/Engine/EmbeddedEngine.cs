using System;
using System.IO;
using System.Linq;
using System.Threading;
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
        // once when the engine starts) are the fake server by the name localhost (TeamsTests), whose user installed a
        // licence (so the analytics' chat service makes no trial contact: no network), with the Titus classification
        // integration on (OnSendTests), and with the engine's configuration and data areas in a temp folder.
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
                BaseConfigurationElement.InitializeSettingsProvider(Settings, true);
                Settings.setProperty(@"BrowserAuthentication\remove-login-cookies-on-first-run", null, "false");
                Office365Configuration.Office365GraphClientId.setValue(FakeSharePointSite.TenantClientId);
                Office365Configuration.Office365GraphEndpoint.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                Office365Configuration.Office365GraphLoginUrl.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                SidebarConfiguration.Licensed.setValue(true);
                EmailConfiguration2.EnableTitusIntegration.setValue(true);
                java.lang.System.setProperty("osgi.configuration.area", Path.Combine(Root, "configuration"));
                java.lang.System.setProperty("osgi.instance.area", Path.Combine(Root, "workspace"));
            }
        }

        // Starts Outlook with the add-in once per process, waits for its engine, and points both sides' settings at the
        // profile again (tests in between may have swapped the add-in's).
        internal static void Start()
        {
            Harmony.Tests.AddIn.Outlook.WaitForEngine();
            lock (Gate)
            {
                BaseConfigurationElement.InitializeSettingsProvider(Settings, true);
                com.daltedor.common.Activator.setSettingsProvider(Settings, false);
                // The sign-in helper reads its first-run flag once, here from the profile; later tests swap the
                // add-in's settings while engine jobs still run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OAuthHelper).TypeHandle);
            }
        }

        // A command the add-in sends as a window message (MSGWrapper.UISendToSidebar): the main listener's text control
        // receives it on the engine's UI thread and hands it to its handlers; the reply comes back when the operation
        // answers.
        internal static string Post(string name, params string[] args) =>
            Post(com.daltedor.sharepoint.sidebar.SideBarViewPart.getApplicationListener(), name, args);

        // The same to a sidebar window's own listener.
        internal static string Post(com.daltedor.sharepoint.sidebar.messaging.MessageListener listener, string name, params string[] args)
        {
            var message = new Command(name, args);
            JUIUtil.asyncExec(new Runner(() => Assert.True(listener.onMessageHandlers(message), name)));
            Assert.True(message.Replied.Wait(60000), name + " got no reply");
            return message.Reply;
        }

        private sealed class Runner : java.lang.Object, java.lang.Runnable
        {
            private readonly Action _action;
            internal Runner(Action action) { _action = action; }
            public void run() => _action();
        }

        private sealed class Command : java.lang.Object, IMessage
        {
            private readonly string _name;
            private readonly string[] _params;
            internal readonly ManualResetEventSlim Replied = new ManualResetEventSlim();
            internal string Reply;

            internal Command(string name, string[] args)
            {
                _name = name;
                _params = args;
            }

            public string getCommandName() => _name;
            public string[] getParams() => _params;
            public string[] getParams(int i) => i < _params.Length ? _params.Skip(i).ToArray() : null;
            public void replySuccess() => replySuccess(null);
            public void replySuccess(string s) => answer(s ?? "");
            public void replyError(string s) => answer("***FAILED***" + s);
            public org.eclipse.swt.@internal.LONG sendReparentDialogMessage(org.eclipse.jface.dialogs.Dialog d) => null;
            public bool isReplied() => Replied.IsSet;

            private void answer(string s)
            {
                if (Replied.IsSet) return;
                Reply = s;
                Replied.Set();
            }
        }

        // A message from the add-in, the way MSGWrapper sends it in-process: the direct handler of the main listener.
        internal static string Send(string name, params string[] args)
        {
            IDirectMessage handler = SidebarMessageBridge.GetDirectHandler(0L, name);
            Assert.True(handler != null, name + " has no handler");
            return handler.Handle(args);
        }
    }
}
