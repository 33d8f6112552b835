/*
 * Runs a COM add-in inside Outlook, serving as both its connection object and the Office ribbon
 * and task-pane callback target. The constructor only creates the event dispatcher. The real setup
 * happens in Init, which CTPFactoryAvailable calls once startup is flagged complete. Init
 * configures locale, proxy, UI commands, modules, ribbon items, window interceptor managers, an
 * idle hook and registry settings, then fires OnHarmonyInit. Public window queries such as
 * CanClose, attachment checks and save invokers route Inspector and Explorer objects to their
 * interceptors. Before Init, or when no interceptor exists, they fall back to null, false or true.
 * OnDisconnection fires an exit event and disposes except on host shutdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Daltedor.Harmony.AddIn.Conversion;
using Daltedor.Harmony.AddIn.Preferences;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.AddIn.SaveAttachments;
using Daltedor.Harmony.AddIn.Utils;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Extensibility;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Native;
using Daltedor.Utils;
using System.Windows.Forms.Design;
using Daltedor.Windows.Forms;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

namespace Daltedor.Harmony.AddIn
{
    [Guid("AE725767-D442-496E-867D-4650BD155BF5")]
    [ProgId("Daltedor.HarmonyAddIn")]
    public partial class HarmonyAddIn : RibbonExtensibility, IDTExtensibility2, IHarmony, IEventsProvider, ICustomTaskPaneConsumer, IDisposable
    {
        /// <summary>
        /// File name joined with AssemblyFolder in CurrentDomain_Resolve to find the utils assembly
        /// that sits beside the add-in DLL.
        /// </summary>
        private const string JavaUtils = "com.daltedor.utils.dll";
        /// <summary>
        /// The {0} placeholder takes MajorVersion. With "16.0" the key becomes
        /// Software\Microsoft\Office\16.0\Outlook\Resiliency\DoNotDisableAddinList under HKCU,
        /// where PreventDisablingObvaroAddin writes a DWORD.
        /// </summary>
        private const string OutlookWhiteListRegistryKey = @"Software\Microsoft\Office\{0}\Outlook\Resiliency\DoNotDisableAddinList";
        /// <summary>
        /// Formatted with the Office major version. It holds the RenderForMonitorDpi value that
        /// IsOutlookMultiMonitorRenderOptimizedMode reads and SetOutlookMultiMonitorRenderMode
        /// writes.
        /// </summary>
        private const string OutlookOptionsRegistryKey = @"Software\Microsoft\Office\{0}\Outlook\Options";
        /// <summary>
        /// Name of the DWORD value written under the resiliency key; the value is set to 1.
        /// </summary>
        private const string ObvaroAddinShimVal = "Outlook.Sidebar.AddInShim";

        private readonly static ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Stays null until Init creates it, which is why GetInterceptor, FindInterceptor and
		/// GetOutlookWindows test it before use.
		/// </summary>
		private ExplorerInterceptorManager _explorerInterceptorManager;
        private OutlookIdleHelper _idleHelper;
        private InspectorInterceptorManager _inspectorInterceptorManager;
        private IAttachmentsLocations _locations;
        private IOfficeVersion _officeVersion;
        private IWebProxy _proxy;
        private SaveAttachments2K7 _saveAttachments2K7;
        private SaveAttachmentsSupport _saveAttachmentsesSupport;
        /// <summary>
        /// CTPFactoryAvailable runs Init only when this is already true.
        /// </summary>
        private bool _startupCompleted;
        /// <summary>
        /// Invoke forwards delegates to this control, so they run on the thread that created its
        /// handle; see CreateInvoker for how that handle is made.
        /// </summary>
        private Control _invoker;

        private long _onConnectionStart;
        private long _onConnectionEnd;

        /// <summary>
        /// See <see cref="IHarmony.NewInterceptorEnabled"/>
        /// </summary>
        public bool NewInterceptorEnabled { get; set; }
        
        /// <summary>
        /// See <see cref="IHarmony.Events"/>
        /// </summary>
        public EventsDispatcher Events { get; private set; }        

        /// <summary>
        /// Creates only the event dispatcher and turns the interceptor flag on. Modules, managers
        /// and ribbon items wait for Init, because they need the Application and the task pane
        /// factory.
        /// </summary>
        public HarmonyAddIn()
        {
            Events = new EventsDispatcher();
            NewInterceptorEnabled = true;
        }

        /// <summary>
        /// Raised by OnOpenAboutBox with the AboutBox form as sender, before the dialog is shown,
        /// so subscribers can adjust it.
        /// </summary>
        public event EventHandler OpenAboutBox;
        /// <summary>
        /// Init's SettingsSaving handler fires an EventArgs&lt;IWebProxy&gt; carrying the rebuilt
        /// proxy through FireEvent.
        /// </summary>
        public event EventHandler<EventArgs<IWebProxy>> ProxyChanged
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }     

        /// <summary>
        /// Exposed by reference through GraphData, so callers add and remove locations on this same
        /// list.
        /// </summary>
        private readonly List<ILocation> _graphData = new List<ILocation>();

        /// <summary>
        /// Returns window invoker control
        /// </summary>
        public Control Invoker
        {
            get
            {
                return _invoker;
            }
        }

        /// <summary>
        /// Synchronous: the calling thread blocks until the delegate has run on the invoker
        /// control's thread.
        /// </summary>
        public void Invoke(MethodInvoker m)
        {            
            _invoker.Invoke(m);
        }

        internal COMAddIn AddInInstance { get; private set; }

        /// <summary>
        /// Returns true if this instance is disposed
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Returns list of modules in Harmony framework
        /// </summary>
        public IEnumerable<IModule> Modules { get; private set; }

        /// <summary>
        /// Returns CTP factory
        /// </summary>
        internal ISidebarFactory SidebarFactory { get; private set; }

        #region ICustomTaskPaneConsumer implementation

        /// <summary>
        /// Office supplies the custom task pane factory here. It is wrapped immediately, but Init
        /// runs only if startup has already completed, so the sidebar factory exists before modules
        /// load.
        /// </summary>
        public void CTPFactoryAvailable(ICTPFactory factory)
        {
            SidebarFactory = new SidebarFactory(this, factory);
            if (_startupCompleted)
                Init();
        }        

        #endregion

        /// <summary>
        /// Runs Dispose(true). IsDisposed makes repeated calls return at once, so DisposeManaged
        /// runs at most once.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Switches the thread's DPI awareness to the configured mode, creates the control's
        /// window, then restores the previous context returned by the first call. The window keeps
        /// that awareness while the thread goes back to its old one. When the optimized render mode
        /// is off, both calls return IntPtr.Zero and change nothing.
        /// </summary>
        private Control CreateInvoker()
        {
            IntPtr initContext = InitDpiForUIThread((IntPtr)DPIConfiguration.DPIAwarenessModeNet.getInt());
            var control = new Control();
            // Forces the window handle to exist now. Control.Invoke needs a handle to marshal
            // calls to this thread.
            control.CreateControl();
            InitDpiForUIThread(initContext);
            return control;
        }

        /// <summary>
        /// Returns the previous thread DPI context so the caller can pass it back to restore it.
        /// Returns IntPtr.Zero without touching the thread when the render-optimized mode is off.
        /// </summary>
        public IntPtr InitDpiForUIThread(IntPtr ctx)
        {
            if (IsOutlookMultiMonitorRenderOptimizedMode(_officeVersion))
            {
                return DPIUtils.setThreadDpiAwarenessContext(ctx);
            }
            else return IntPtr.Zero;
        }

        public List<ILocation> GraphData
        {
            get
            {
                return _graphData;
            }
        }

        /// <summary>
        /// LCID of Outlook's UI language, for example 1033 for English (United States); Init passes
        /// it to UIUtil.SetUILanguage.
        /// </summary>
        public static int GetOutlookUILanguage(Application application) => application.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI);

        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {           
            try
            {
                if (Log.IsDebugEnabled)
                    Log.DebugFormat("OnDisconnect called with mode {0}", disconnectMode);

                // After a failed Init, ShouldBeLoaded is false, so disconnection skips the usage
                // count, the exit event and Dispose.
                if (!ShouldBeLoaded) return;
                
                // Only a user-initiated unload is counted in usage statistics.
                if (disconnectMode == ext_DisconnectMode.ext_dm_UserClosed)
                    UsageConfiguration.Increment(UsageInfo.ObvaroDisabledByUser);

                // The exit event's flag tells subscribers whether Outlook itself is shutting down.
                this.FireEvent(new OnHarmonyExit(disconnectMode == ext_DisconnectMode.ext_dm_HostShutdown));

                // On host shutdown the instance is left undisposed here; every other disconnect
                // mode disposes it.
                if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                    Dispose();
            }
            catch (Exception ex)
            {
                Log.Error("OnDisconnection failed", ex);
            }
        }

        public event EventHandler<LicenseArgs> LicenseEvent
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        /// <summary>
        /// Wraps Outlook's active window in a RefDisposer so its COM reference is released when the
        /// using block ends. Returns the interceptor for an Inspector or Explorer, and null for any
        /// other window type.
        /// </summary>
        public IWidgetHost ActiveWidgetHost
        {
            get
            {
                using (var activeItem = Application.ActiveWindow().RefDisposer())
                {                    
                    if (activeItem.Item is Inspector)
                    {
                        return _inspectorInterceptorManager.GetInterceptor((Inspector)activeItem.Item);
                    }

                    if (activeItem.Item is Explorer)
                    {
                        return _explorerInterceptorManager.GetInterceptor((Explorer)activeItem.Item);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the HWND of Outlook's active window so dialogs such as the preferences form can be
        /// owned by it. The COM window reference is released after the handle is read.
        /// </summary>
        public Win32WindowWrapper ActiveWindowWrapper
        {
            get
            {
                var activeWindow = Application.ActiveWindow();
                using (new RefDisposer(activeWindow))
                    return new Win32WindowWrapper(ComUtils.GetHwnd(activeWindow));
            }
        }

        public Application Application { get; private set; }

        public Bitness Bitness
        {
            get
            {
                // IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one.
                return IntPtr.Size == 8 ? Bitness.X64 : Bitness.X86;
            }
        }

        public IConfigurationProvider ConfigurationProvider { get; private set; }

        public bool IsEnterprise
        {
            get
            {
                return HarmonyConfig.IsEnterprise;
            }
        }

        /// <summary>
        /// True only when the stored enterprise status string parses to the disabled status.
        /// </summary>
        public bool IsBlocked
        {
            get
            {                
                return LicenseStatusEnum.disabled.Equals(LicenseStatusEnum.parse(HarmonyConfig.EnterpriseStatus));
            }
        }

        public override bool IsO2K7
        {
            get
            {
                return _officeVersion.OfficeType == OfficeVersionEnum.Office2007;
            }
        }

        public bool IsO2K10
        {
            get
            {
                return _officeVersion.OfficeType == OfficeVersionEnum.Office2010;
            }
        }

        public bool IsO2K13
        {
            get
            {
                // Uses >= so it also holds for every later enum value, for example
                // Office2016OrLater, unlike the == checks beside it.
                return _officeVersion.OfficeType >= OfficeVersionEnum.Office2013;
            }
        }

        public bool IsO2K16
        {
            get
            {
                return _officeVersion.OfficeType == OfficeVersionEnum.Office2016OrLater;
            }
        }

        public OfficeVersionEnum OfficeType
        {
            get
            {
                return _officeVersion.OfficeType;
            }
        }

        /// <summary>
        /// Acts only for major versions "15.0" and "16.0". It returns false when the value is
        /// already present as written by this add-in. Otherwise it writes DWORD 1 under the HKCU
        /// resiliency key and returns the result of that write.
        /// </summary>
        private bool PreventDisablingObvaroAddin()
        {
            string[] supportedVersions = new[]
                {
                    "15.0",
                    "16.0"
                };
            if (@supportedVersions.Contains(MajorVersion) == false) return false;


            var keyPath = string.Format(OutlookWhiteListRegistryKey, MajorVersion);
            if (RegistryUtils.IsRegistryValueSetByObvaro(Registry.CurrentUser, keyPath, ObvaroAddinShimVal))
                return false;
 
             return RegistryUtils.SetRegistryValue(Registry.CurrentUser, keyPath, ObvaroAddinShimVal, 1, RegistryValueKind.DWord, true);
        }

        const string RenderForMonitorDpiVal = "RenderForMonitorDpi";
        /// <summary>
        /// Builds of Outlook below this version skip the render-mode logic entirely.
        /// </summary>
        static readonly Version OutlookStartDpiVersion = new Version("16.0.0.10228");

        /// <summary>
        /// Returns false without changes when there is no Explorer, the compatibility setting is
        /// off, Outlook is older than OutlookStartDpiVersion, the value was already written by this
        /// add-in, or DPIUtils.isRelease1709 is false. Otherwise it informs the user, writes the
        /// given mode and unloads the add-in.
        /// </summary>
        private bool SetOutlookMultiMonitorRenderMode(int mode)
        {
            if (Application.Explorers.Count == 0 || SidebarConfiguration.SetOutlookCompatibilityMode.isFalse() ||
                _officeVersion.Version < OutlookStartDpiVersion) return false;

            string regkey = string.Format(OutlookOptionsRegistryKey, MajorVersion);

            if (RegistryUtils.IsRegistryValueSetByObvaro(Registry.CurrentUser, regkey, RenderForMonitorDpiVal) || !DPIUtils.isRelease1709()) return false;

            string productName = ConfigurationProvider.BrandingConfiguration.FullProductName;

            string helpUrl = "https://docs.example/documentation/sharepoint/outlook/gettingstarted#windows1709dpi";
            // The message is shown before the registry write, so the user sees it even if the
            // write fails.
            MessageBoxEx.Show(productName, string.Format(DisplayStrings.CompatibilityMode1709Message, productName), helpUrl, MessageBoxButtons.OK);

            bool retval = RegistryUtils.SetRegistryValue(Registry.CurrentUser, regkey, RenderForMonitorDpiVal, mode, RegistryValueKind.DWord, true);
            // Disconnects this add-in from Outlook once the value is written; the rest of Init
            // still runs in this call.
            AddInInstance.Connect = false;

            return retval;
        }

        /// <summary>
        /// For Outlook builds at or above the threshold, the setting counts as on unless it is
        /// stored as an int of 0 or less. Examples: absent gives true, 1 gives true, 0 gives false.
        /// Older builds always give false. Init calls SetOutlookMultiMonitorRenderMode(0) only when
        /// this is true, and the 0 written there makes later reads false.
        /// </summary>
        public static bool IsOutlookMultiMonitorRenderOptimizedMode(IOfficeVersion officeVersion)
        {
            if (officeVersion.Version >= OutlookStartDpiVersion)
            {
                string keyPath = string.Format(OutlookOptionsRegistryKey, officeVersion.Major);
                object val = RegistryUtils.GetRegistryValue(Registry.CurrentUser, 
                    keyPath, RenderForMonitorDpiVal);
                return !(val is int) || (int)val > 0;
            }
            else return false;
        }

        /// <summary>
        /// Returns attachment locations
        /// </summary>
        public IAttachmentsLocations Locations
        {
            // Created on first read and reused afterwards.
            get
            {
                if (_locations == null)
                    _locations = new AttachmentsLocations();
                return _locations;
            }
        }

        /// <summary>
        /// Returns major version of office
        /// </summary>
        public string MajorVersion
        {
            get
            {
                return _officeVersion.Major;
            }
        }

        public IEnumerable<IModuleInfo> ModuleInfos { get; private set; }

        /// <summary>
        /// Keeps modules that are not INoSidebarModule, plus the one whose ShortName equals the
        /// literal. If exactly one remains, its ShortName is used; with zero or two or more, the
        /// branding's full product name is used.
        /// </summary>
        public string Name
        {
            get
            {
                var resultModules = Modules.Where(m => !(m is INoSidebarModule) || m.ShortName == "Google Docs");
                return (resultModules != null && resultModules.Count() == 1)
                            ? resultModules.First().ShortName
                            : ConfigurationProvider.BrandingConfiguration.FullProductName;
            }
        }

        /// <summary>
        /// Built lazily on first read; Init's SettingsSaving handler later replaces the cached
        /// value.
        /// </summary>
        public IWebProxy Proxy
        {
            get
            {
                if (_proxy != null) return _proxy;
                _proxy = CreateProxy();
                return _proxy;                
            }
        }

        /// <summary>
        /// An override of "Default" (any case) selects system settings, "Direct" selects a direct
        /// connection, and any other non-empty text is used as a manual proxy URL. An empty
        /// override is turned into null so the stored ProxySettings type applies.
        /// </summary>
        private static IWebProxy CreateProxy()
        {
            var customProxy = SidebarConfiguration.ProxyOverride.getValue();

            customProxy = customProxy != string.Empty ? customProxy : null;

            var proxySettings = ProxySettings.Default;
            var proxySettingsType = proxySettings.ProxySettingsType;

            //force to default
            if (customProxy != null)
            {
                proxySettingsType = "Default".EqualsIgnoreCase(customProxy)
                                     ? ProxySettingsType.UseIESettings 
                                     : "Direct".EqualsIgnoreCase(customProxy) 
                                        ? ProxySettingsType.Direct
                                        : ProxySettingsType.UseManual;
            }

            Log.DebugFormat("Creating new proxy of type {0}", proxySettingsType);
            switch (proxySettingsType)
            {
                case ProxySettingsType.UseIESettings:
                    return WebRequest.GetSystemWebProxy();
                case ProxySettingsType.UseManual:
                    // Manual mode with neither a configured HTTPS proxy host nor an override falls
                    // back to the system proxy.
                    if (proxySettings.HttpsProxy.isEmpty() && customProxy.isEmpty()) return WebRequest.GetSystemWebProxy();
                    var url = customProxy ?? string.Format("http://{0}:{1}", proxySettings.HttpsProxy, proxySettings.httpsProxyPort);                    

                    // Starts with an empty bypass list. The setting is split on commas without
                    // trimming each entry, so "a, b" yields "a" and " b".
                    var noProxy = new string[0];
                    var nonProxyHosts = proxySettings.NonProxyHosts.Trim();                    
                    if (nonProxyHosts.NotEmpty()) 
                        noProxy = nonProxyHosts.Split(','); 
                    
                    // Explicit credentials only when a user name is set; otherwise the process's
                    // default credentials are used.
                    var creds = proxySettings.ProxyAuthUser.NotEmpty() 
                                    ? new ProxyCredentials(proxySettings.ProxyAuthUser, proxySettings.ProxyAuthPassword)
                                    : CredentialCache.DefaultCredentials;
                    
                    // The second argument sets BypassOnLocal, so local addresses skip the proxy.
                    return new WebProxy(url, true, noProxy, creds);
                default:
                    // Direct and any other type get a WebProxy with no address, which sends
                    // requests without a proxy.
                    return new WebProxy();
            }
        }

        /// <summary>
        /// Returns theme manager
        /// </summary>
        public IThemeManager ThemeManager { get; private set; }

        /// <summary>
        /// Returns Ui commands for option form to display
        /// </summary>
        public IList<IUICommand> UICommands { get; private set; }

        public event EventHandler OpenPreferencesEvent;

        public event EventHandler<WindowCreatedArgs> WindowCreated
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        /// <summary>
        /// Defaults to true for unknown window types or when no interceptor exists; only an
        /// interceptor can refuse closing.
        /// </summary>
        public bool CanClose(object activeWindow)
        {
            if (activeWindow is Inspector)
            {                
                var interceptor = GetInterceptor((Inspector)activeWindow);
                if (interceptor != null)
                    return interceptor.CanClose();
            }

            if (activeWindow is Explorer)
            {                
                var interceptor = GetInterceptor((Explorer)activeWindow);
                if (interceptor != null)
                    return interceptor.CanClose();
            }

            return true;
        }

        /// <summary>
        /// Empty before Init creates the managers. Otherwise it is a lazy concatenation of explorer
        /// windows followed by inspector windows.
        /// </summary>
        public IEnumerable<IOutlookWindow> GetOutlookWindows()
        {
            return _explorerInterceptorManager != null
                           ? _explorerInterceptorManager.OutlookWindows.Concat(_inspectorInterceptorManager.OutlookWindows)
                           : new IOutlookWindow[0];
        }

        public IOutlookWindow GetOutlookWindow(Inspector inspector)
        {
            return GetInterceptor(inspector);
        }

        public IOutlookWindow GetOutlookWindow(Explorer explorer)
        {
            return GetInterceptor(explorer);
        }

        public IRegistrationManager GetRegistrationManager(string productName, string moduleName)
        {
            return new RegistrationManager(productName, moduleName);
        }

        /// <summary>
        /// A null result means the save is aborted. An Inspector gets an invoker unless its
        /// interceptor reports it cannot close. An Explorer needs an interceptor that can close and
        /// an item built from its current selection.
        /// </summary>
        public ISaveAttachmentsInvoker GetSaveAttachmentsInvoker(object activeWindow, AttachmentSelection selection)
        {            
            if (activeWindow is Inspector)
            {
                Log.Debug("activeWindow is Inspector");
                var inspectorInterceptor = GetInterceptor((Inspector)activeWindow);
                if (inspectorInterceptor != null && !inspectorInterceptor.CanClose())
                {
                    Log.Debug("CheckCanClose returned false, aborting SaveAttachments");
                    return null;
                }
                return new InspectorSaveAttachmentsInvoker(inspectorInterceptor, selection);
            }

            if (activeWindow is Explorer)
            {
                Log.Debug("activeWindow is Explorer");
                var explorer = (Explorer)activeWindow;
                var explorerInterceptor = GetInterceptor(explorer);
                if (explorerInterceptor == null) return null;
                if (!explorerInterceptor.CanClose())
                {
                    Log.Debug("CheckCanClose returned false, aborting SaveAttachments");
                    return null;
                }

                // COM objects registered with RefSave are released when this using block ends,
                // after the invoker has been built.
                using (var refComDisposer = new RefDisposer())
                {
                    // When the caller supplies no selection, the attachment selection is taken
                    // from the Explorer.
                    if (selection == null)
                        selection = explorer.GetAttachmentSelection().RefSave(refComDisposer);

                    var item = explorerInterceptor.CreateFromSelection(explorer.Selection);
                    if (item == null) return null;
                    return new ExplorerSaveAttachmentsInvoker(explorerInterceptor, selection, item);
                }
            }

            return null;
        }

        public bool HasSupportedAttachments(object activeWindow, bool includeMsg)
        {
            Log.DebugFormat("Checking if has supported attachments, Include Msg: {0}", includeMsg);
            if (activeWindow is Inspector)
            {                
                var interceptor = GetInterceptor((Inspector)activeWindow);
                // An Inspector without an interceptor counts as having no supported attachments.
                return interceptor != null && interceptor.HasSupportedAttachments(interceptor.OutlookItem, includeMsg);
            }              
            
            if (activeWindow is Explorer)
            {                
                var explorerInterceptor = GetInterceptor((Explorer)activeWindow);
                if (explorerInterceptor == null)
                {
                    return false;
                }

                // The item built from the selection is disposed as soon as the check returns.
                using (var item = explorerInterceptor.CreateFromSelection())
                {
                    if (item == null)
                    {
                        return false;
                    }
                    return explorerInterceptor.HasSupportedAttachments(item, includeMsg);
                }
            }

            return false;
        }

        /// <summary>
        /// An Inspector and an Explorer are checked in turn. Any other window, or a missing
        /// interceptor or item, yields false.
        /// </summary>
        public bool IsFromObvaro(object activeWindow)
        {
            IOutlookItem outlookItem = null;
            if (activeWindow is Inspector)
            {                
                var interceptor = GetInterceptor((Inspector)activeWindow);
                outlookItem = interceptor != null ? interceptor.OutlookItem : null;
            }

            if (activeWindow is Explorer)
            {                
                var explorerInterceptor = GetInterceptor((Explorer)activeWindow);
                outlookItem = explorerInterceptor != null ? explorerInterceptor.OutlookItem : null;
            }

            return outlookItem != null && outlookItem.IsFromObvaro;
        }

        /// <summary>
        /// Subscribers to OpenPreferencesEvent receive the form as sender before it opens, owned by
        /// the active Outlook window. The form is disposed once Open returns.
        /// </summary>
        public void OpenPreferences()
        {
            using (var form = new HarmonyPreferncesForm(ConfigurationProvider))
            {
                var eventHandler = OpenPreferencesEvent;
                if (eventHandler != null)
                {
                    eventHandler(form, EventArgs.Empty);
                }
                form.Open(ActiveWindowWrapper);                
            }
        }

        /// <summary>
        /// <see cref="IHarmony.CreateOutlookItem"/>
        /// </summary>
        public IOutlookItem CreateOutlookItem(object item)
        {
            return OutlookItem.Create(item, this);
        }

        public override Image HarmonyGroup_Image(IRibbonControl control)
        {
            // Scaled once and cached in _obvaroBigImage. The branding's 32x32 icon is preferred
            // and the resource image is the fallback.
            return _obvaroBigImage ?? (_obvaroBigImage = UIUtil.scaleImage(null, ConfigurationProvider.BrandingConfiguration.ObvaroIcon32x32 ?? Resources.HarmonyBig));
        }

        public override string GetCustomUI(string ribbonId)
        {
            if (ConfigurationProvider == null)
                ConfigurationProvider = new ConfigurationProvider(IsEnterprise);
            // The brand name is substituted into the ribbon XML in two steps, and the order
            // matters. Ampersands are doubled first so the ribbon does not read them as
            // accelerator marks. Then every ampersand is escaped for XML. For example, "A&B"
            // becomes "A&&B" and then "A&amp;&amp;B". The provider is created here if GetCustomUI
            // runs before anything else has set it.
            return base.GetCustomUI(ribbonId).Replace("harmon.ie", ConfigurationProvider.BrandingConfiguration.ProductName.DoubleAmpersand().Replace("&", "&amp;"));
        }

        #region Private members

        private Image _obvaroBigImage;

        /// <summary>
        /// Null before Init has created the inspector manager.
        /// </summary>
        internal InspectorInterceptor FindInterceptor(Predicate<Inspector> predicate)
        {
            return _inspectorInterceptorManager != null ? _inspectorInterceptorManager.FindInterceptor(predicate) : null;
        }

        internal override InspectorInterceptor GetInterceptor(Inspector inspector)
        {
            return _inspectorInterceptorManager != null ? _inspectorInterceptorManager.GetInterceptor(inspector) : null;
        }

        internal ExplorerInterceptor GetInterceptor(Explorer explorer)
        {
            return _explorerInterceptorManager != null ? _explorerInterceptorManager.GetInterceptor(explorer) : null;
        }

        /// <summary>
        /// IsDisposed makes this idempotent. The finalizer path (disposing false) only sets the
        /// flag. The explicit path releases managed resources and suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;            

            if (disposing)
            {
                DisposeManaged();
                GC.SuppressFinalize(this);
            }

            IsDisposed = true;
        }

        #region Event handlers

        private static Assembly CurrentDomain_Resolve(object sender, ResolveEventArgs args)
        {
            Log.DebugFormat("Trying to resolve {0}.", args.Name);
            // Requests for this type name load the utils assembly from the add-in folder when it
            // exists, and otherwise use the assembly that holds ConditionalTraceListener.
            if (args.Name == "com.daltedor.utils.ConditionalTraceListener")
            {
                string path = Path.Combine(AssemblyFolder, JavaUtils);
                return (File.Exists(path) ? Assembly.LoadFrom(path) : typeof(com.daltedor.utils.log.ConditionalTraceListener).Assembly);
            }

            // Any request for a "System" assembly, whatever its version, gets the already loaded
            // assembly that defines Socket. Returning null at the end lets the runtime report the
            // load failure.
            if (args.Name.StartsWith("System, Version="))
                return typeof(Socket).Assembly;
            
            Log.DebugFormat("Failed to resolve {0}.", args.Name);

            return null;
        }

        /// <summary>
        /// Only logs the exception and its stack trace; nothing here changes how the runtime
        /// handles the crash.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error("CurrentDomain_UnhandledException", (Exception)e.ExceptionObject);
            Log.Error(((Exception)e.ExceptionObject).StackTrace);
        }

        #endregion

        private static string AssemblyFolder
        {
            get
            {
                // Directory of the add-in DLL, used for the utils assembly and for
                // Resources\Modules.xml.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }
        
        public ProductStatistics Statistics { get; set; }

        /// <summary>
        /// Checks that an encoding exists for the current culture's OEM code page. If that throws,
        /// it switches to en-US (OEM code page 437) and reads the encoding again.
        /// </summary>
        static void SetupLocaleInfo()
        {
            int codePage = CultureInfo.CurrentCulture.TextInfo.OEMCodePage;
            Encoding enc;   
            try
            {
                enc = Encoding.GetEncoding(codePage);
            }
            catch (Exception)
            {
                Log.ErrorFormat("Unsupported GLOBAL culture info \"{0}\" OEMCodePage={1}", CultureInfo.CurrentCulture.Name, codePage);

                var testCulture = new CultureInfo("en-US");
                try
                {
                    var cultureType = testCulture.GetType();
                    // Looks up CultureInfo's static CurrentCulture property by reflection and sets
                    // it with a null target. Any failure is only logged, and the thread culture
                    // below is still set.
                    System.Reflection.PropertyInfo pi = cultureType.GetProperty("CurrentCulture");
                    pi.SetValue(null, testCulture, null);
                }
                catch(Exception test)
                {
                    Log.ErrorFormat("Failed to set GLOBAL CultureInfo {0}", test);
                }

                Thread.CurrentThread.CurrentCulture = testCulture;
                codePage = CultureInfo.CurrentCulture.TextInfo.OEMCodePage;
                enc = Encoding.GetEncoding(codePage);
            }   
        }

        /// <summary>
        /// The order matters. UICommands must exist before LoadModules sorts them, modules load
        /// before ribbon items and interceptor managers are created, and the explorer manager
        /// receives the inspector manager. Any exception disables loading, deletes a config file
        /// found to be corrupt, and asks the user to restart.
        /// </summary>
        private void Init()
        {
            try
            {

                SetupLocaleInfo();
                CreateInitHandlers();

                RedemptionCleaner.CleanOrphanRegistryKeys();

                System.Windows.Forms.Application.EnableVisualStyles();
                
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                UIUtil.SetUILanguage(() => GetOutlookUILanguage(Application));
                
                UIUtil.SetUICulture();

                // Right-to-left layout stays on only if it was already on and configuration allows
                // RTL languages.
                BiDiForm.IsRightToLeft = BiDiForm.IsRightToLeft && SidebarConfiguration.SupportsRTLLanguages.isTrue();

                // Called with false, so the Options command and its separator are included.
                InitUICommands(false);
                ThemeManager = new ThemeManager(_officeVersion);

                // Each save of the proxy settings rebuilds the proxy and publishes it to
                // ProxyChanged subscribers.
                ProxySettings.Default.SettingsSaving += (sender, e) =>
                    {
                        _proxy = CreateProxy();
                        this.FireEvent(new EventArgs<IWebProxy>(_proxy));
                    };
                Modules = LoadModules();
                InitRibbonExtensions();
                _inspectorInterceptorManager = new InspectorInterceptorManager(this);
                // Created after the inspector manager because it takes that manager as a
                // dependency.
                _explorerInterceptorManager = new ExplorerInterceptorManager(this, _inspectorInterceptorManager);
                _idleHelper = new OutlookIdleHelper();
                ReloadAddins();
                UpgradeEmailConfigurationIfNeed();

                PreventDisablingObvaroAddin();

                // When the optimized render mode is active, writes 0 so later reads report it as
                // off. See SetOutlookMultiMonitorRenderMode for when the write is skipped.
                if (IsOutlookMultiMonitorRenderOptimizedMode(_officeVersion))
                    SetOutlookMultiMonitorRenderMode(0);

                this.FireEvent(new OnHarmonyInit(this));
                Log.Debug("Done init");

            }
            catch (Exception e)
            {
                // Setting ShouldBeLoaded false makes OnDisconnection skip its work for this
                // session, and Invalidate refreshes the ribbon.
                ShouldBeLoaded = false;
                Invalidate();
                Log.Error("Exception on Init", e);

                // Check if the exception is a corrupted config error.
                String filename = null;
                // Walks the inner-exception chain and stops at the first
                // ConfigurationErrorsException that names a file. Example: Exception wrapping
                // ConfigurationErrorsException(Filename F) gives F.
                for (var ex = e as Exception; ex != null && string.IsNullOrEmpty(filename); ex = ex.InnerException)
                    filename = (ex as ConfigurationErrorsException)?.Filename;

                // If no file was named and the direct inner exception is
                // CorruptedConfigurationException, the per-user roaming-and-local config path is
                // used instead.
                if (string.IsNullOrEmpty(filename) && e.InnerException is CorruptedConfigurationException)
                    filename = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

                // Try to delete the corrupted file if required.
                PathMethods.SafeDelete(filename, Log);

                ShowRestartOutlookMessage();
            }
        }
        
        /// <summary>
        /// Hands this instance and the Office version to the statistics, analytics, logging and tip
        /// handlers before UI and modules are set up.
        /// </summary>
        private void CreateInitHandlers()
        {
            StatisticsHandler.OnInit(this, _officeVersion);
            MixpanelHandler.OnInit(this);
            LogzioHandler.OnInit(this);
            InfoTipManager.OnInit(this);
        }
        
        private void ShowRestartOutlookMessage()
        {
            // print message
            BiDiMessageBox.Show(string.Format(DisplayStrings.CorruptedConfigurationMessage, ConfigurationProvider.BrandingConfiguration.FullProductName),
                ConfigurationProvider.BrandingConfiguration.FullProductName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Runs only while the domain list is unset and writable. The user's SMTP domain is cut to
        /// its last two labels. Example: domain a.b.c.d becomes c.d, stored as "c.d, *.c.d". Errors
        /// are logged and startup continues.
        /// </summary>
        private void UpgradeEmailConfigurationIfNeed()
        {
            try
            {
                var conf = ConfigurationProvider.EmailConfiguration;
                if (conf.PromptAboutReplaceAttsDomains == null && !conf.IsPromptAboutReplaceAttsReadOnly)
                {
                    Log.Debug("Upgrade EmailConfiguration.PromptAboutReplaceAttsDomains");

                    // With no SMTP address the setting stays unset, so the next startup tries
                    // again.
                    if (string.IsNullOrEmpty(MailUtils.GetCurrentUserSMTPAddress(Application)))
                    {
                        Log.Warn("MailUtils.CurrentUserSmtpAddress is empty");
                        return;
                    }

                    string domain = com.daltedor.utils.Utils.GetDomainFromEmail(MailUtils.GetCurrentUserSMTPAddress(Application));
                    Log.Debug("Updating configuration based on domain " + domain);
                    if (domain.NotEmpty())
                    {
                        var parts = domain.Split('.');
                        if (parts.Length > 2)
                            domain = parts[parts.Length - 2] + '.' + parts[parts.Length - 1]; // take last two parts of domain

                        var replaceAttsDomains = domain + ", *." + domain;
                        Log.Debug("Set  EmailConfiguration.PromptAboutReplaceAttsDomains = \"" + replaceAttsDomains + '\"');

                        conf.PromptAboutReplaceAttsDomains = replaceAttsDomains;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error("Failed upgrade email comfiguration", ex);
            }
        }

        /// <summary>
        /// For each configured ProgId (exact, case-sensitive match), a COM add-in that is connected
        /// is disconnected and reconnected. Add-ins that are not connected are left alone, and the
        /// inner loop stops at the first match.
        /// </summary>
        private void ReloadAddins()
        {
            var addinsToReload = SidebarConfiguration.ReloadAddins.getMultiProperty();
            if (addinsToReload != null && addinsToReload.Length > 0)
            {
                foreach (var addin in Application.COMAddIns)
                {
                    if(addin is COMAddIn)
                    {
                        COMAddIn comAddin = (COMAddIn) addin;
                        foreach (var s in addinsToReload)
                        {
                            if (comAddin.ProgId.Equals(s) && comAddin.Connect)
                            {
                                comAddin.Connect = false;
                                comAddin.Connect = true;
                                break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Initializes the harmony ribbon.
        /// </summary>
        private void InitRibbonExtensions()
        {
            // With the documents tab hidden, no SaveAttachmentsSupport is created; the field stays
            // null and null is what the 2007 handler and the menu item receive.
            if (!ConfigurationProvider.BrandingConfiguration.HideDocumentsTab)
                _saveAttachmentsesSupport = new SaveAttachmentsSupport(this, UploadableType.Attachment);
                        
            Log.Debug("Adding Obvaro buttons to ribbon");
            // Office 2007 gets a SaveAttachments2K7 object in place of the three context-menu
            // items registered for later versions.
            if (IsO2K7)
            {
                _saveAttachments2K7 = new SaveAttachments2K7(Application, _saveAttachmentsesSupport);
            }
            else
            {
                RegisterRibbonItem(new SaveAttachmentsMenuItem(this, _saveAttachmentsesSupport));

                RegisterRibbonItem(new SaveMessageMenuItem(this, "SaveMessageMenuItem", Application));
                RegisterRibbonItem(new OpenInObvaroContextMenu(this, "OpenInObvaroMenuItem"));

            }

            // Passing false registers the Preferences ribbon button.
            EnableOptions(false);

            // Passed negated to the OuterShowHarmony button and unchanged to InnerShowHarmony and
            // the split button, so those two receive opposite flags.
            var showVerifyLinkButton = ConfigurationProvider.EmailConfiguration.ShowVerifyLinksRibbonButton;

            RegisterRibbonItem(new ShowHarmonyButton(this));
            RegisterRibbonItem(new ShowHarmonyButton(this, "OuterShowHarmony", !showVerifyLinkButton));
            RegisterRibbonItem(new ShowHarmonyButton(this, "InnerShowHarmony", showVerifyLinkButton));
            RegisterRibbonItem(new ShowHarmonySplitButton(this, showVerifyLinkButton));
            RegisterRibbonItem(new UnitTestsButton(this, "UnitTests"));
            
            if (!ConfigurationProvider.BrandingConfiguration.HideDocumentsTab)
                RegisterRibbonItem(new SaveAttachmentsButton(this, _saveAttachmentsesSupport));
            
            // Makes Office re-query the ribbon so the newly registered items appear.
            Invalidate();
            Log.Debug("Done adding buttons to ribbon");
        }

        /// <summary>
        /// Passing true registers nothing, which leaves the Preferences button off the ribbon.
        /// </summary>
        public void EnableOptions(bool hideOptions)
        {
            if (!hideOptions)
            {
                RegisterRibbonItem(new PreferencesButton(this));
            }
        }

        /// <summary>
        /// Used in order to get ui item.
        /// </summary>
        /// <param name="itemId">The Id of the item.</param>
        /// <returns></returns>
        public IRibbonItem GetRibbonItemById(string itemId)
        {
            // Null when no context button with that id has been registered.
            IRibbonItem item = null;
            RibbonExtensibility.GetContextButtons().TryGetValue(itemId, out item);
            return item;
        }

        public bool SupportOnlineHelp
        {
            get
            {
                return SidebarConfiguration.HelpTaskPane.isTrue();
            }
        }

        /// <summary>
        /// Initializes UI Commands (to be displayed at option form)
        /// </summary>
        public void InitUICommands(bool hideOptions)
        {
            // Replaces the whole list on each call. Weights set the order after LoadModules sorts
            // it: Options 100, separator 150, help 350, send logs 370, web page 400, about 500.
            UICommands = new List<IUICommand>();
            var optionsCommand = new OptionsCommand(this);
            optionsCommand.Executed += (s, e) => OpenPreferences();
            
            var helpCommand = new BasicUICommand("OnlineHelp", string.Format(DisplayStrings.OnlineHelp), FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Help), 350);
            helpCommand.Executed += (s, e) =>
                {
                    // When the in-pane help setting is on and a widget host is active, help opens
                    // there. Otherwise it opens the branded help URL in the default browser.
                    if (SupportOnlineHelp && ActiveWidgetHost != null)
                        ActiveWidgetHost.ShowOnlineHelp();
                    else
                    {
                        var culture = CultureUtils.getCultureInfo(UIUtil.LanguageId);
                        // {lang} becomes empty for LCID 1033 and the parent culture name
                        // otherwise. Example: fr-FR (1036) gives "fr".
                        var help = ConfigurationProvider.BrandingConfiguration.ProductURLHelp.Replace("{lang}", culture.LCID != 1033 ? culture.Parent.Name : string.Empty);
                        Uri url;
                        // Only absolute http or https URLs are launched; anything else is silently
                        // ignored.
                        var isValidUri = Uri.TryCreate(help.normalizeUrl(false), UriKind.Absolute, out url) &&
                                         (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps);

                        if (isValidUri)
                        {
                            Process.Start(url.ToString());
                        }
                    }
                };

            var aboutObvaroCommand = 
                new BasicUICommand("HarmonyOnTheWeb", string.Format(DisplayStrings.HarmonyOnTheWeb, 
                    ConfigurationProvider.BrandingConfiguration.ProductName.DoubleAmpersand()),
                    FabricIconsManager.getImage(FabricIconsManager.InternalIcons.wwwl), 400);
            aboutObvaroCommand.Executed += (s, e) => Process.Start(ConfigurationProvider.BrandingConfiguration.ProductURLAbout);

            var img = ConfigurationProvider.BrandingConfiguration.ObvaroIcon16x16 ?? 
                FabricIconsManager.getImage(FabricIconsManager.InternalIcons.SmallHarmonyWhite);

            // The branding's 16x16 icon is preferred over the built-in one and is scaled before
            // use.
            var aboutCommand = new BasicUICommand("AboutHarmony", DisplayStrings.About, UIUtil.scaleImage(null, img), 500);
            aboutCommand.Executed += (s, e) =>
            {
                using (var form = new AboutBox(this))
                {
                    OnOpenAboutBox(form, EventArgs.Empty);
                    form.ShowDialog();
                }
            };

            // With hideOptions, both the Options command and its "-" separator are left out.
            if (!hideOptions)
            {
                UICommands.Add(optionsCommand);
                UICommands.Add(new BasicUICommand("-", "-", null, 150));
            }

            UICommands.Add(helpCommand);


            var sendLogsCommand = new SendLogsCommand(this);
            sendLogsCommand.Executed += (s, e) => sendLogsCommand.OpenNewMail();
            UICommands.Add(sendLogsCommand);
            UICommands.Add(aboutObvaroCommand);
            UICommands.Add(aboutCommand);
        }
        
        /// <summary>
        /// Reads module descriptions from Resources\Modules.xml, then initializes each loaded
        /// module with this instance. A module whose Init throws is logged and dropped while the
        /// rest continue. Finally it sorts UICommands by Weight, which is why InitUICommands must
        /// run first.
        /// </summary>
        private IEnumerable<IModule> LoadModules()
        {
            var resources = Path.Combine(AssemblyFolder, "Resources");
            var modulesList = Path.Combine(resources, "Modules.xml");

            ModuleInfos = ModuleInfoLoader.GetModuleInfos(modulesList, true, false);

            var modules = new List<IModule>();
            var loader = new ModuleLoader();
            foreach (var module in loader.Load(this))
            {
                try
                {
                    module.Init(this);
                    modules.Add(module);
                    Log.InfoFormat("Module Initialized : {0}", module.GetType());
                }
                catch (Exception ex)
                {
                    var message = string.Format("Failed loading module {0}", module);
                    Log.Error(message, ex);
                }
            }
            ((List<IUICommand>)UICommands).Sort((a, b) => a.Weight.CompareTo(b.Weight));
            return modules;
        }

        private void OnOpenAboutBox(AboutBoxBase box, EventArgs e)
        {
            // Copies the delegate to a local so the null check and the call see the same handler
            // list.
            EventHandler handler = OpenAboutBox;
            if (handler != null)
            {
                handler(box, e);
            }
        }

        private void OnExitAndDispose()
        {
            // Fires the exit event with the host-shutdown flag set to true, then disposes.
            this.FireEvent(new OnHarmonyExit(true));
            Dispose();
        }
        
        #region OutlookIdleHelper class

        /// <summary>
        /// On each WinForms idle it calls PeekMessage with PM_QS_SENDMESSAGE, which lets Windows
        /// deliver pending sent messages to this thread without removing posted ones. Dispose
        /// unhooks the Idle handler.
        /// </summary>
        private class OutlookIdleHelper : IDisposable
        {
            private const int PM_QS_SENDMESSAGE = 0x400000;

            private bool _inside;

            public OutlookIdleHelper()
            {
                System.Windows.Forms.Application.Idle += Application_Idle;
            }

            public void Dispose()
            {
                System.Windows.Forms.Application.Idle -= Application_Idle;
                Log.Debug("Disposed");
            }

            private void Application_Idle(object sender, EventArgs e)
            {
                // Guards against re-entry if handling a sent message raises Idle again.
                if (_inside) return;
                _inside = true;
                try
                {
                    Win32.MSG msg;
                    msg = new Win32.MSG();
                    Win32.PeekMessage(ref msg, IntPtr.Zero, 0, 0, PM_QS_SENDMESSAGE);
                }
                finally
                {
                    _inside = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Options entry with weight 100. It is enabled only when the base state allows it and
        /// every loaded module reports itself available.
        /// </summary>
        internal class OptionsCommand : BasicUICommand
        {
            private readonly HarmonyAddIn _harmony;

            internal OptionsCommand(HarmonyAddIn harmony)
                : base("Options", DisplayStrings.Options, FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Settings), 100)
            {
                _harmony = harmony;
            }

            public override bool IsEnabled
            {
                get
                {
                    return base.IsEnabled && _harmony.IsAvailable(true);
                }
            }
        }

        internal class SendLogsCommand : BasicUICommand
        {
            private readonly HarmonyAddIn _harmony;
            internal SendLogsCommand(HarmonyAddIn harmony)
                : base("SendLogs", DisplayStrings.SendLogsMenu, FabricIconsManager.getImage(FabricIconsManager.FabricIcons.More), 370)
            {
                _harmony = harmony;
            }

            /// <summary>
            /// Runs on a separate thread: zips the log files, creates a mail item addressed to the
            /// support address with the archive attached and edition and version in the body, then
            /// opens it.
            /// </summary>
            internal void OpenNewMail()
            {
                var zipLogFileName = "obvaro.logs.zip";
                Localize.StartThread("Open Message Thread", () =>
                {
                    var file = _harmony.GetLogFilesInArchive(zipLogFileName);

                    MailItem item = (MailItem)_harmony.Application.CreateItem(OlItemType.olMailItem);
                    string edition = Daltedor.Harmony.Preferences.BrandingConfiguration.Edition;
                    var version = Daltedor.Utils.TextUtil.GetAsmVersion();

                    item = MailUtils.InterceptCommand(
                        item, DisplayStrings.SendLogsEmailSubject,
                        this.getSupportEmail(),
                        file,
                        DisplayStrings.SendLogsBodyText.format(edition, version),
                        zipLogFileName);

                    MailUtils.OpenMessage(item);
                });
            }

            public override bool IsEnabled
            {
                // Enabled and visible together, and only while the support email is not disabled
                // in configuration.
                get { return SupportEmailConfiguration.DisableSupportEmail.isFalse(); }
            }

            public override bool IsVisible
            {
                get { return SupportEmailConfiguration.DisableSupportEmail.isFalse(); }
            }

            internal string getSupportEmail()
            {
                return SupportEmailConfiguration.MainPageSupportEmail.getValue();
            }
        }

        /// <summary>
        /// Finalizer path: Dispose(false) only marks the instance disposed without touching managed
        /// objects.
        /// </summary>
        ~HarmonyAddIn()
        {
          Dispose(false);
        }

        /// <summary>
        /// Returns true when exactly one of the two known add-in GUIDs is connected. Otherwise it
        /// compares module versions. If they differ, only the add-in matching the last module
        /// info's Guid gets true; if all match, only the SharePoint GUID does. Example: versions
        /// 3,3 give true for SharePointGuid alone.
        /// </summary>
        static class ComAddinsInitializer
        {
            internal static bool Init(COMAddIn comAddIn, IEnumerable addins)
            {
                var gAddinCount = addins.Cast<COMAddIn>().Count(a => a.Connect && (
                    a.Guid.EqualsIgnoreCase(Resources.SharePointGuid) || a.Guid.EqualsIgnoreCase(Resources.GoogleDocsGuid)));

                if (gAddinCount == 1)
                {
                    return true;  //There is only one loaded.
                }
                
                var infos = ModuleInfoLoader.GetModuleInfos(null, false, true).ToArray();

                //get max version
                var maxVersion = infos.Max(m => m.ModuleVersion);

                //confirm that all modules in package have the same version
                if (!infos.All(info => info.ModuleVersion == maxVersion))
                {
                    return infos[infos.Length - 1].Guid.Equals(new Guid(comAddIn.Guid));
                }

                return comAddIn.Guid.EqualsIgnoreCase(Resources.SharePointGuid);                
            }
        }

        #endregion

        #region Saving Attachments

			internal ExplorerInterceptor GetExplorerForActiveInlineResponse(Inspector inspector)
			{
				// Null before Init; otherwise the explorer interceptor whose inline response
				// belongs to the given inspector.
				return _explorerInterceptorManager != null ? _explorerInterceptorManager.GetExplorerForActiveInlineResponse(inspector) : null;
			}

        #endregion SaveAttachments

        #region ILicencedProduct implementation

        /// <summary>
        /// Each module answers through IModuleEx.IsAvailable(afterInit) when it implements it, and
        /// through Available otherwise. An empty module list yields true.
        /// </summary>
        public bool IsAvailable(bool afterInit)
        {
            return Modules.All(m => m is IModuleEx ? ((IModuleEx)m).IsAvailable(afterInit) : m.Available);
        }

        public string GetLogFilesInArchive(string zipLogFileName)
        {
            // Only top-level *.log files in the user data folder are collected. The archive has a
            // .zip name, so it is not picked up by the *.log filter.
            var logFilePaths = Directory.GetFiles(HarmonyConfig.UserLocalDataPath, "*.log");
            var zipFilePath = HarmonyConfig.UserLocalDataPath + @"/" + zipLogFileName;
            // The zip is written in the same folder, and its full path is returned for attaching
            // to mail.
            ZipUtils.CreateZip(logFilePaths, zipFilePath);

            Log.Info($"Zip file created with size: {new FileInfo(zipFilePath).Length} bytes.");

            return zipFilePath;
        }

        #endregion
    }
}
