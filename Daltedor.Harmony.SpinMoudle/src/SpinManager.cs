using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.utils;
using log4net;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// Runs the sidebar engine inside the host process. The engine is started on its own STA
    /// thread the way the stand-alone loader starts it (system properties, then the Equinox
    /// launcher); it is loaded once its main listener ("MailIntegrationListenerEmbedded") has
    /// registered the bridge slot 0, and initialized once it answers ISSIDEBARINITIALIZED.
    /// The engine classes are reached by name, so nothing here binds to the engine assemblies.
    /// </summary>
    static class SpinManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string LauncherType = "org.eclipse.equinox.launcher.Main, Eclipse";
        private const string FrameworkPropertiesType = "org.eclipse.osgi.framework.internal.core.FrameworkProperties, Eclipse";
        private const string FrameworkAdaptorType = "EclipseLoader.AssemblyFrameworkAdaptor, eclipse-clr";
        private const string ClassLoadingHookType = "EclipseLoader.AssemblyClassLoadingHook";
        private const string LogAdapterType = "EclipseLoader.AdapterToLog4Net, eclipse-clr";
        private const string UiUtilType = "com.daltedor.common.JUIUtil, Harmony";
        private const int PollInterval = 200;

        private static readonly ManualResetEvent Started = new ManualResetEvent(false);
        private static Module _module;
        private static IntPtr _listener;
        private static Thread _engineThread;
        private static ISidebarMessageBridge _engine;
        private static volatile bool _stopping;

        /// <summary>
        /// Raised on the module's thread once the engine answers messages.
        /// </summary>
        public static event Action SpinAvailable;

        /// <summary>
        /// Raised on the module's thread once the engine reports its sidebar initialized.
        /// </summary>
        public static event Action SpinInitialized;

        /// <summary>
        /// The folder of the engine's assemblies and native libraries (SWT, IKVM).
        /// </summary>
        public static string BinFolder
        {
            get { return Path.GetDirectoryName(typeof(SpinManager).Assembly.Location); }
        }

        public static void initSpinManger(Module module, string theme, IntPtr inboundListenerHwnd)
        {
            _module = module;
            _listener = inboundListenerHwnd;
            _stopping = false;
        }

        /// <summary>
        /// True while the engine's main listener is registered, so messages reach the engine.
        /// </summary>
        public static bool IsSpinLoaded()
        {
            return SidebarMessageBridge.GetHandler(0L) != null;
        }

        /// <summary>
        /// Returns once the engine is available, or once starting it has failed.
        /// </summary>
        public static void blockUntilSpinStarts()
        {
            Started.WaitOne();
        }

        public static void StartSpin()
        {
            if (_engineThread != null)
                return;
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEngineAssembly;
            _engineThread = Localize.CreateThread("Spin engine", RunEngine);
            _engineThread.IsBackground = true;
            _engineThread.Start();
            Thread watcher = Localize.CreateThread("Spin watcher", WatchEngine);
            watcher.IsBackground = true;
            watcher.Start();
        }

        public static void StopSpin()
        {
            _stopping = true;
            Started.Set();
            try
            {
                // The engine's listener as it registered: the module may have taken it from the bridges first.
                if (_engine != null)
                    _engine.GetDirectMessageHandler(SidebarMessageBridge.SHUTDOWN).Handle(new string[0]);
            }
            catch (Exception e)
            {
                Log.Warn("Failed to shut the engine down.", e);
            }
            if (_engineThread != null && !_engineThread.Join(5000))
                Log.Warn("The engine did not stop in time.");
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveEngineAssembly;
            _engineThread = null;
            _engine = null;
        }

        /// <summary>
        /// The engine thread: the loader's start-up, run in this process as an embedded window.
        /// </summary>
        private static void RunEngine()
        {
            try
            {
                string binFolder = BinFolder;
                java.lang.System.setProperty("osgi.frameworkParentClassloader", "current");
                java.lang.System.setProperty("osgi.adaptor", EngineType(FrameworkAdaptorType).AssemblyQualifiedName);
                java.lang.System.setProperty("daltedor.library.path", binFolder);
                string loggingConfig = Path.Combine(binFolder, "logging.properties");
                if (File.Exists(loggingConfig))
                    java.lang.System.setProperty("java.util.logging.config.file", loggingConfig);
                var logAdapter = Activator.CreateInstance(EngineType(LogAdapterType)) as java.util.logging.Handler;
                if (logAdapter != null)
                    java.util.logging.Logger.getLogger("").addHandler(logAdapter);
                java.lang.System.setProperty("osgi.hook.configurators.include", ClassLoadingHookType);
                EngineType(FrameworkPropertiesType).GetMethod("setProperty", new[] { typeof(string), typeof(string) })
                    .Invoke(null, new object[] { "osgi.noShutdown", "true" });
                SetEmbeddedState();

                // No "-parent": the engine runs in this process, so there is no host process to watch.
                string[] args = { "-install", binFolder, "-daltedor.library.path", binFolder };
                EngineType(LauncherType).GetMethod("main", new[] { typeof(string[]) }).Invoke(null, new object[] { args });
            }
            catch (Exception e)
            {
                Log.Error("The sidebar engine could not be run.", e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>
        /// The engine's own flags for an embedded sidebar; nothing else in the engine sets them.
        /// </summary>
        private static void SetEmbeddedState()
        {
            Type ui = EngineType(UiUtilType);
            IHarmony harmony = _module.Harmony;
            ui.GetField("EMBEDDED_WINDOW").SetValue(null, true);
            ui.GetField("ENTERPRISE").SetValue(null, harmony.IsEnterprise);
            ui.GetField("IKVM").SetValue(null, true);
            ui.GetField("OUTLOOK_2007").SetValue(null, harmony.IsO2K7);
            string[] version = (harmony.Application.Version ?? string.Empty).Split('.');
            ui.GetField("OUTLOOK_VERSION").SetValue(null, string.Join(".", version.Take(2).ToArray()));
        }

        /// <summary>
        /// Waits for the engine's main listener, binds it to the inbound listener window, then
        /// waits for the sidebar to finish initializing.
        /// </summary>
        private static void WatchEngine()
        {
            try
            {
                Thread engine = _engineThread;
                while (!_stopping && !IsSpinLoaded())
                {
                    if (engine == null || !engine.IsAlive)
                    {
                        Log.Error("The sidebar engine stopped before its listener started.");
                        return;
                    }
                    Thread.Sleep(PollInterval);
                }
                _engine = SidebarMessageBridge.GetHandler(0L);
                if (_stopping)
                    return;
                MSGWrapper.SetOutlookListnerWindow(_listener.ToInt64().ToString());
                Started.Set();
                Raise(SpinAvailable);
                while (!_stopping && !IsInitialized())
                    Thread.Sleep(PollInterval);
                if (!_stopping)
                    Raise(SpinInitialized);
            }
            finally
            {
                // Waiters are released whatever happened, so none waits for an engine that failed.
                Started.Set();
            }
        }

        private static bool IsInitialized()
        {
            try
            {
                return MSGWrapper.IsSidebarInitialized();
            }
            catch (Exception e)
            {
                Log.Debug("Sidebar initialization state unknown.", e);
                return false;
            }
        }

        private static void Raise(Action handler)
        {
            if (handler == null)
                return;
            Control invoker = _module != null ? _module.Invoker : null;
            if (invoker != null && invoker.IsHandleCreated)
                invoker.BeginInvoke(handler);
            else
                handler();
        }

        /// <summary>
        /// Finds an engine type among the loaded assemblies first, then by its assembly name in
        /// the bin folder.
        /// </summary>
        private static Type EngineType(string assemblyQualifiedName)
        {
            string typeName = assemblyQualifiedName.Split(',')[0].Trim();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                    return type;
            }
            return Type.GetType(assemblyQualifiedName, true);
        }

        private static Assembly ResolveEngineAssembly(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            foreach (string extension in new[] { ".dll", ".exe" })
            {
                string path = Path.Combine(BinFolder, name + extension);
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }
            return null;
        }
    }
}
