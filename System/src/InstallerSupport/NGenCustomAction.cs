/*
 * Installer custom action that precompiles the configured assemblies with ngen.exe and removes
 * their native images again. Install stores the full paths under a key in the installer's saved
 * state. Commit, Uninstall and Rollback read that list back and run ngen once per path, so Install
 * must have filled the same state first. Per-assembly ngen runs happen only when the constructor
 * was told the user is an admin. Process failures are logged, not thrown, so the install goes on.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using InstallerSupport.Properties;

namespace InstallerSupport
{
    /// <summary>
    /// Custom Action to perform ngen on desired assemblies during install.
    /// </summary>
    public class NGenCustomAction
    {
        /// <summary>
        /// Key under which Install stores the path list that RunNgen reads.
        /// </summary>
        private const string NgenKey = "NgenCAArgs";
        private static readonly ILog Log = LogWrapper.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _binFolder;
        private readonly bool _isAdmin;

        /// <summary>
        /// ngen.exe from the directory of the running CLR, so images are built for that runtime.
        /// </summary>
        private static readonly string NgenExe = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe");

        public NGenCustomAction(string binFolder, bool isAdmin)
        {
            _binFolder = binFolder;
            _isAdmin = isAdmin;

            Log.Debug("NGen: " + NgenExe);
        }

        /// <summary>
        /// ngenCommand is a format string whose {0} receives each stored path; the assemblies are
        /// processed one after another, each waited on.
        /// </summary>
        private void RunNgen(IDictionary savedState, string ngenCommand)
        {
            if (!_isAdmin)
            {
                Log.Warn("ngen does not run. No permissions.");
                return;
            }
            
            StringCollection ngenPendingRollBackAssemblies = (StringCollection) savedState[NgenKey];

            foreach (string pendingAssembly in ngenPendingRollBackAssemblies)
            {
                string commandArguments = string.Format(ngenCommand, pendingAssembly);
            
                var si = new ProcessStartInfo(NgenExe, commandArguments) {WindowStyle = ProcessWindowStyle.Hidden};

                StartProcess(si, true);
            }
        }

        /// <summary>
        /// Exceptions from starting or waiting on the process are logged and swallowed.
        /// </summary>
        private static void StartProcess(ProcessStartInfo si, bool wait)
        {
            try
            {
                Log.Debug(">>>>" + NgenExe + " " + si.Arguments);
                using (Process p = Process.Start(si))
                {
                    if (wait)
                        p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Failed to ngen " + si.Arguments, ex);
            }
        }

        public void Install(IDictionary savedState)
        {
            Log.Debug(">>>> RunNgen: install");

            savedState[NgenKey] = GetAssembliesFullNames();
        }

        private StringCollection GetAssembliesFullNames()
        {
            var fullNames = new StringCollection();

            foreach (string assm in Settings.Default.AssembliesForNgen)
            {
                fullNames.Add(GetFullName(assm));
            }

            return fullNames;
        }

        /// <summary>
        /// Joins with the folder given to the constructor, not the binFolder passed to Commit or
        /// CreateConfigFile.
        /// </summary>
        private string GetFullName(string assm)
        {
            return Path.Combine(_binFolder, assm);
        }

        public void CreateConfigFile(bool is64Bit, string binFolder)
        {
            bool _requireBothCfgs = true;

            // The file is overwritten each time and written as UTF-8.
            string configFile = Path.Combine(binFolder, "eclipse-clr.exe.config");

			using (var writer = new StreamWriter(configFile, false, Encoding.UTF8))
			{
			  writer.Write(_requireBothCfgs ? Resources.DotNet4Config : Resources.DotNet2Config);
			}
        }

		public void Commit(IDictionary savedState, string binFolder, bool backgroundNGen)
		{
            // With binFolder "C:\App" and backgroundNGen true, the first Format gives install
            // /ExeConfig:"C:\App\eclipse-clr.exe" /queue:1 "{0}". The doubled braces survive as
            // {0} for RunNgen's per-path Format.
            RunNgen(savedState, string.Format("install /ExeConfig:\"{0}\" {1} \"{{0}}\""
                , Path.Combine(binFolder, "eclipse-clr.exe"), backgroundNGen ? "/queue:1" : string.Empty));

			Log.Debug(">>>> RunNgen: commit");

		    // Runs queued priority-1 work now and waits, whatever the admin flag.
		    if (!backgroundNGen)
		    {
                var si = new ProcessStartInfo(NgenExe, "executeQueuedItems 1") { WindowStyle = ProcessWindowStyle.Hidden };

		        StartProcess(si, true);
		    }
		}

	    public void Uninstall(IDictionary savedState)
        {
            Log.Debug(">>>> RunNgen: uninstall");

            // Uninstall and Rollback remove native images for the same recorded list.
            RunNgen(savedState, "uninstall \"{0}\"");
        }

        public void Rollback(IDictionary savedState)
        {
            Log.Debug(">>>> RunNgen: rollback");

            RunNgen(savedState, "uninstall \"{0}\"");
        }
    }
}
