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
    // The sidebar engine as the Outlook add-in runs it (029 SpinManager.RunEngine): the embedded flags set, the OSGi
    // framework launched on the engine's own thread with the engine's bundles (activators, plugin.xml), then the
    // rcphost application and its workbench, and the engine counted as loaded once its main listener holds bridge
    // slot 0.
    // The add-in and the engine share one settings store (HKCU Software\Daltedor\Prefs); here it is a scratch HKCU
    // key, and the data areas are a temp folder; both go when the process ends.
    internal static class EmbeddedEngine
    {
        private static readonly object Gate = new object();
        private static Thread _engine;

        internal static readonly string SettingsKey = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
        internal static readonly IMergedSettingsProvider Settings =
            new MergedSettings(new com.daltedor.common.settings.RegistrySettings(RootKey.HKEY_CURRENT_USER, SettingsKey), null);

        // Starts the engine once per process and points both sides' settings at the scratch store.
        internal static void Start()
        {
            lock (Gate)
            {
                BaseConfigurationElement.InitializeSettingsProvider(Settings, true);
                if (_engine != null)
                {
                    com.daltedor.common.Activator.setSettingsProvider(Settings, false);
                    return;
                }
                Directory.CreateDirectory(Path.Combine(Root, "configuration"));
                EventHandler cleanUp = (s, e) =>
                {
                    Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
                    try { Directory.Delete(Root, true); } catch (IOException) { }
                };
                AppDomain.CurrentDomain.ProcessExit += cleanUp;
                // The runner loads the tests in an application domain of their own, which ends before the process.
                AppDomain.CurrentDomain.DomainUnload += cleanUp;
                // A profile the engine has run in before: the first-run removal of the browser's sign-in cookies
                // (through wininet, Windows only) is done.
                Settings.setProperty(@"BrowserAuthentication\remove-login-cookies-on-first-run", null, "false");
                // The tenant's Graph and sign-in services, read once when the engine starts: the fake server by the name
                // localhost (TeamsTests).
                Office365Configuration.Office365GraphClientId.setValue(FakeSharePointSite.TenantClientId);
                Office365Configuration.Office365GraphEndpoint.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                Office365Configuration.Office365GraphLoginUrl.setValue(FakeSharePointSite.Instance.LocalhostRoot);
                JUIUtil.EMBEDDED_WINDOW = true;
                JUIUtil.ENTERPRISE = true;
                JUIUtil.IKVM = true;
                java.lang.System.setProperty("osgi.install.area", Root);
                java.lang.System.setProperty("osgi.instance.area", Path.Combine(Root, "workspace"));
                string[] args = { "-parent", System.Diagnostics.Process.GetCurrentProcess().Id.ToString() };
                org.eclipse.core.@internal.runtime.InternalPlatform.setCommandLineArgs(args);
                var launched = new ManualResetEvent(false);
                _engine = new Thread(() =>
                {
                    try
                    {
                        if (org.eclipse.osgi.framework.@internal.core.Framework.getCurrent() == null)
                            org.eclipse.osgi.framework.@internal.core.Framework.create(args).launch();
                        // The bundles are started; the engine reads its settings only from here on.
                        com.daltedor.common.Activator.setSettingsProvider(Settings, false);
                    }
                    finally
                    {
                        launched.Set();
                    }
                    try
                    {
                        new com.daltedor.sharepoint.sidebar.rcphost.Application().run(args);
                    }
                    catch (Exception e) when (!(e is ThreadAbortException))
                    {
                        Console.WriteLine("The sidebar engine stopped: " + e);
                    }
                }) { IsBackground = true, Name = "Spin engine" };
                _engine.SetApartmentState(ApartmentState.STA);
                _engine.Start();
                launched.WaitOne();
                // The sign-in helper reads its first-run flag once, here from the store above; later tests swap the
                // add-in's settings while engine jobs still run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OAuthHelper).TypeHandle);
                for (int i = 0; i < 300 && SidebarMessageBridge.GetHandler(0L) == null; i++)
                {
                    Assert.True(_engine.IsAlive, "The engine stopped before its listener started.");
                    Thread.Sleep(100);
                }
                Assert.NotNull(SidebarMessageBridge.GetHandler(0L));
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
