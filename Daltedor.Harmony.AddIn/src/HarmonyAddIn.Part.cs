using System;
using System.Diagnostics;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.Utils;
using Extensibility;
using Microsoft.Office.Core;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

namespace Daltedor.Harmony.AddIn
{
    public partial class HarmonyAddIn
    {
        #region IDTExtensibility2 implementation

        /// <summary>
        /// Outlook hands over itself and the add-in's COMAddIn entry. The UI-thread invoker is made
        /// here, so the CTP factory (which arrives next) can use it; the rest waits for Init.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _onConnectionStart = Stopwatch.GetTimestamp();
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_Resolve;
                Application = (Application)application;
                AddInInstance = (COMAddIn)addInInst;
                if (ConfigurationProvider == null)
                    ConfigurationProvider = new ConfigurationProvider(IsEnterprise);
                _officeVersion = new OfficeVersion(Application);
                _invoker = CreateInvoker();
                Log.InfoFormat("Connected to Outlook {0} ({1})", _officeVersion.Version, connectMode);

                // Loaded after Outlook started: Outlook sends no OnStartupComplete then.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup)
                    OnStartupComplete(ref custom);
            }
            catch (Exception e)
            {
                Log.Error("OnConnection failed", e);
            }
            _onConnectionEnd = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Once every add-in is connected, decides whether this one (rather than the other
        /// SharePoint/Google Docs add-in) runs, then initializes if the CTP factory is already there;
        /// otherwise CTPFactoryAvailable does it.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                Log.DebugFormat("OnConnection took {0} ms", (_onConnectionEnd - _onConnectionStart) * 1000 / Stopwatch.Frequency);
                ShouldBeLoaded = ComAddinsInitializer.Init(AddInInstance, Application.COMAddIns);
                if (!ShouldBeLoaded)
                {
                    Log.Info("Another add-in of the package is loaded; this one stays idle");
                    Invalidate();
                    return;
                }

                _startupCompleted = true;
                if (SidebarFactory != null)
                    Init();
            }
            catch (Exception e)
            {
                Log.Error("OnStartupComplete failed", e);
            }
        }

        #endregion

        /// <summary>
        /// Undoes Init and OnConnection: windows first, then the modules, the sidebar factory and
        /// the invoker.
        /// </summary>
        private void DisposeManaged()
        {
            Log.Debug("Disposing");
            if (_idleHelper != null)
                _idleHelper.Dispose();
            if (_explorerInterceptorManager != null)
                _explorerInterceptorManager.Dispose();
            if (_inspectorInterceptorManager != null)
                _inspectorInterceptorManager.Dispose();

            if (Modules != null)
                foreach (var module in Modules)
                {
                    try
                    {
                        module.Dispose();
                    }
                    catch (Exception e)
                    {
                        Log.Error(string.Format("Failed disposing module {0}", module), e);
                    }
                }

            var factory = SidebarFactory as IDisposable;
            if (factory != null)
                factory.Dispose();
            if (_invoker != null)
                _invoker.Dispose();
            Events.Dispose();

            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_Resolve;
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
        }
    }
}
