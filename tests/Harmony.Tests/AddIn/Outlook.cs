using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Microsoft.Office.Interop.Outlook;
using Harmony.Tests.Engine;
using Module = Daltedor.Harmony.SpinMoudle.Module;

namespace Harmony.Tests.AddIn
{
    // Outlook at start-up, once per test process: the Outlook stand-in with one explorer window on a thread of its own
    // (Outlook's UI thread, running its message loop), and the add-in connected there as Outlook connects it. Its Init
    // loads the SharePoint module, whose SpinManager starts the sidebar engine on the engine's own thread; the engine
    // starts once per process, so every test of the add-in, the module or the engine works with this start. The
    // profile it runs in is prepared first (EmbeddedEngine.PrepareProfile).
    internal static class Outlook
    {
        internal const string ProgId = "Daltedor.HarmonyAddIn";
        internal const string Guid = "{AE725767-D442-496E-867D-4650BD155BF5}";
        private const string HarmonyKey = @"HKEY_CURRENT_USER\Software\Daltedor\Harmony";
        private static readonly object Gate = new object();
        private static Control _ui;

        internal static ApplicationClass Application { get; private set; }
        internal static ExplorerClass Explorer { get; private set; }
        internal static HarmonyAddIn AddIn { get; private set; }
        /// <summary>Whether Init ran to its end (it ends by raising OnHarmonyInit).</summary>
        internal static bool Initialized { get; private set; }

        /// <summary>
        /// The licence-status service the installation names ("IP Server URL", which HarmonyConfig reads once a process):
        /// the stand-in on this machine, one for the process, made before the add-in's Init reports to it.
        /// </summary>
        internal static Analytics.StatusServer StatusServer { get; private set; }

        /// <summary>The SharePoint module the add-in loaded from Modules.xml.</summary>
        internal static Module Module => AddIn.Modules.OfType<Module>().Single();

        internal static void Start()
        {
            lock (Gate)
            {
                if (AddIn != null) return;
                EmbeddedEngine.PrepareProfile();
                // The add-in's loader bases its domain in the add-in's folder, where its XmlConfigurator attribute reads
                // log4net.config; the tests run in the runner's domain, so the add-in's configuration is read from there.
                // Then, as the loader does (ManagedAggregator), the log goes to the user's data folder, which settles that
                // folder first: an enterprise profile's folder is moved to the roaming one and its logs back, once, before
                // the add-in logs (moved later, a line logged meanwhile starts a new log and the moved one stays behind).
                log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(typeof(HarmonyAddIn).Assembly.Location), "log4net.config")));
                Daltedor.Harmony.Config.LogHandler.FixLogFileLocation(null);
                // The setting is put back when the process ends.
                object statusUrl = Microsoft.Win32.Registry.GetValue(HarmonyKey, "IP Server URL", null);
                StatusServer = new Analytics.StatusServer();
                Microsoft.Win32.Registry.SetValue(HarmonyKey, "IP Server URL", StatusServer.Url);
                AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                {
                    using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Daltedor\Harmony", true))
                    {
                        if (key == null) return;
                        if (statusUrl == null) key.DeleteValue("IP Server URL", false);
                        else key.SetValue("IP Server URL", statusUrl);
                    }
                };
                var connected = new ManualResetEvent(false);
                Exception failed = null;
                var thread = new Thread(() =>
                {
                    try
                    {
                        _ui = new Control();
                        _ui.CreateControl();
                        Application = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);
                        Explorer = (ExplorerClass)Application.OpenExplorer();
                        var addIn = new HarmonyAddIn();
                        addIn.AddHandler<OnHarmonyInit>((s, e) => Initialized = true);
                        Application.ConnectAddIn(addIn, ProgId, Guid);
                        AddIn = addIn;
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                    connected.Set();
                    if (failed == null) System.Windows.Forms.Application.Run();
                }) { IsBackground = true, Name = "Outlook" };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                connected.WaitOne();
                if (failed != null) throw new InvalidOperationException("Outlook did not start.", failed);
            }
        }

        /// <summary>
        /// Waits until the engine is loaded (its main listener holds bridge slot 0) and the module has taken that in: on
        /// Outlook's thread it pushed Outlook's proxy (the engine then uses proxies) and theme to the engine; and until
        /// the engine has opened the explorer's sidebar window and reported its sidebar initialized.
        /// </summary>
        internal static void WaitForEngine()
        {
            Start();
            for (int i = 0; i < 300 && !(com.daltedor.obvaro.bridge.outlook.SidebarMessageBridge.GetHandler(0) != null
                                         && com.daltedor.common.Activator.getProxyService()?.isProxiesEnabled() == true
                                         && Module.IsAvailable(true)); i++)
                Thread.Sleep(100);
            Run(() => { });
            Xunit.Assert.True(Module.IsAvailable(true) && com.daltedor.common.Activator.getProxyService().isProxiesEnabled(), "The engine did not become available.");
        }

        /// <summary>Runs the action on Outlook's UI thread, as a user's action there would.</summary>
        internal static void Run(Action action) => _ui.Invoke(action);

        internal static T Run<T>(Func<T> function) => (T)_ui.Invoke(function);

        /// <summary>Starts the action on Outlook's UI thread without waiting, as for a click that opens a modal window.</summary>
        internal static void Post(Action action) => _ui.BeginInvoke(action);

        /// <summary>The add-in's settings under these keys, put back when disposed (a key that was not there goes again).</summary>
        internal static IDisposable Settings(params string[] keys)
        {
            var settings = AddIn.ConfigurationProvider.Settings;
            var values = keys.Select(settings.getValue).ToArray();
            return new Restore(() =>
            {
                for (int i = 0; i < keys.Length; i++)
                    if (settings.getValue(keys[i]) != values[i]) settings.setValue(keys[i], values[i]);
            });
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action _restore;
            public Restore(Action restore) { _restore = restore; }
            public void Dispose() => _restore();
        }
    }
}
