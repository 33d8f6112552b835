/*
 * Entry point of the browser host process. Main sets up configuration, assembly resolution, the
 * log file and theming, checks the argument count, marks the process DPI-aware, parses the
 * arguments and runs the BrowserHost form until it closes. Any exception is logged and
 * ThemeUtils.Finit still runs afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using Daltedor.Utils;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using com.daltedor.utils.ui;

[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.config")]

namespace Obvaro.BrowserHost
{
    static class Program
    {
        [DllImport("user32.dll")]
        static extern bool SetProcessDPIAware();

        [STAThread]
        static void Main(string[] args)
        {
            com.daltedor.configurations.BaseConfigurationElement.InitializeSettingsProvider(true);
            // Registered before the log file is redirected, so a request for any log4net version
            // binds to the assembly already loaded.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_Resolve;

            // Runs before Main writes any log line, so they all go to the file under the user's
            // local data folder.
            ChangeLogFileName("file", "ObvaroBrowserHost.log");

            var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            ThemeUtils.Init();
            DPIUtils.setThreadDpiAwarenessContext(new IntPtr(DPIUtils.DPI_AWARENESS_CONTEXT_SYSTEM_AWARE));

            try
            {
                // With fewer than seven arguments the process shows usage and exits with -1 before
                // parsing.
                if (args.Length < 7)
                {
                    MessageBox.Show("usage: harmon.ie.BrowserHost.exe <listener handle> <url> <context> <app name>");
                    Environment.Exit(-1);
                }
                if (Log.IsDebugEnabled) Log.Debug("BrowserHost starting. Args: " + string.Join(", ", args));
                try
                {
                    // SetProcessDPIAware exists only from major version 6; a failure here,
                    // including the registry write, only logs a warning and startup continues.
                    if (Environment.OSVersion.Version.Major >= 6) SetProcessDPIAware();
                    SetBrowserFeaturesToSupportDpi();
                }
                catch (Exception e)
                {
                    Log.Warn("Failed init window emulation", e);
                }
                var browserArgs = BrowserHostArgs.Parse(args);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                using (var browserHost = new BrowserHost(browserArgs))
                {
                    Application.Run(browserHost);
                }
            }
            catch (Exception e1)
            {
                Log.Error(e1);
            }

            ThemeUtils.Finit();
        }


        /// <summary>
        /// Any log4net version is answered with the loaded log4net assembly; other names return
        /// null so normal resolution failure applies.
        /// </summary>
        private static Assembly CurrentDomain_Resolve(Object sender, ResolveEventArgs args)
        {
            if (args.Name.StartsWith("log4net, Version="))
                return typeof(ILog).Assembly;
            else
                return null;
        }

        /// <summary>
        /// IE reads FeatureControl values keyed by the process file name, so the current
        /// executable's name is used.
        /// </summary>
        internal static void SetBrowserFeaturesToSupportDpi()
        {
            var appName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            SetBrowserFeatureControlKey("FEATURE_96DPI_PIXEL", appName, 1);
        }
        internal static void SetBrowserFeatureControlKey(string feature, string appName, uint value)
        {
            // CreateSubKey opens the key or creates it under the current user; the value is
            // written as a DWORD.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\" + feature,
                Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (key != null)
                    key.SetValue(appName, value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }


        /// <summary>
        /// Redirects the first file appender whose name contains appenderName; ActivateOptions
        /// makes it reopen at the new path. Returns false when no appender matches, leaving logging
        /// unchanged.
        /// </summary>
        public static bool ChangeLogFileName(string appenderName, string newFilename)
        {
            var repo = LogManager.GetRepository();

            foreach (var appender in repo.GetAppenders())
            {
                if (appender.Name.Contains(appenderName) && appender is FileAppender)
                {
                    FileAppender fileAppender = appender as FileAppender;
                    fileAppender.File = Path.Combine(Daltedor.Harmony.Config.HarmonyConfig.UserLocalDataPath, newFilename);
                    fileAppender.ActivateOptions();
                    return true;
                }
            }
            return false;
        }
    }
}
