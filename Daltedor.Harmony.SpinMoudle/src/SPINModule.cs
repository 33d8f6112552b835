/*
 * Plugs a SPIN-based provider into the Harmony host as a module: the constructor builds the
 * provider configuration, and Init, which must run before most members because they read _harmony,
 * registers bridges, ribbon items and host events, then starts SPIN through SpinManager. SPIN
 * later calls back through SpinAvailable and SpinInitialized, which push proxy and theme settings
 * and mark the module as fully initialized. Windows, preferences and the About box are handled
 * through host events wired in Init. Teardown runs in two stages: DisposeManaged releases
 * trackers, bridges and SPIN, and DisposeNative unloads native libraries unless the host reported
 * an exit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Word;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using EventArgs = System.EventArgs;
using System.Collections.Generic;
using System.Linq;
using Daltedor.Harmony.SaveAttachments;

namespace Daltedor.Harmony.SpinMoudle
{
	public class Module : DisposableBase, IGoEnterpriseModule
	{
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Window name handed to MSGWrapper.Init during Init.
		/// </summary>
		public const string OutlookMailListenerWindowName = "MailIntegrationListenerEmbedded";

		private IHarmony _harmony;
		private InboundMessageListener _inboundMessageListener;
		/// <summary>
		/// Set by the OnHarmonyExit handler registered in Init and read only by DisposeNative,
		/// which skips native unloading when it is true.
		/// </summary>
		private bool _outlookExit;
		/// <summary>
		/// Backing field for the lazily created RegistrationManager property.
		/// </summary>
		private IRegistrationManager _registrationManager;
        private ISaveAttachmentsSupport _saveAttachmentsesSupport;
		private SidebarHotkeyListenerHook _keepHookAlive;
		private ILicenseManager _licenseManager;
        /// <summary>
        /// Set only by the SpinInitialized callback; IsAvailable(true) requires it.
        /// </summary>
        private bool _isSpinInitialized;
        public OutlookRules.FolderTracker FolderTracker { get; private set; }
        /// <summary>
        /// Created in Init and forced to create its handle, so ShowSubscriptionLicenseMessageBox
        /// can marshal form creation onto the thread that built it.
        /// </summary>
        public Control Invoker { get; set; }
	    /// <summary>
	    /// Any exception from InitSettingsProvider is swallowed, which leaves ProviderConfig unset
	    /// in that case; ShortName, Name and Init all read it.
	    /// </summary>
	    public Module()
	    {
            try
            {
	            InitSettingsProvider();
            }
            catch{}
	    }
	
		#region IModule Members

        /// <summary>
        /// Gets whether SPIN is available
        /// Can be called from outside a module context (from the context of Outlook's process)
        /// </summary>
        public bool Available
		{
			get
			{
                return IsAvailable(false);
			}
		}

        /// <summary>
        /// With afterInit false only the SPIN load state counts; with true the SpinInitialized
        /// callback must also have fired, so a loaded but not yet initialized SPIN gives false.
        /// </summary>
        public bool IsAvailable(bool afterInit)
        {
            return SpinManager.IsSpinLoaded() && (!afterInit || _isSpinInitialized);
        }

		public string ShortName
		{
            get { return ProviderConfig.StaticShortName; }
		}

		/// <summary>
		/// Case-insensitive substring match against either of the two server type display names, so
		/// any name containing one of them matches.
		/// </summary>
		public bool HasShortName(string name)
		{
            return 
                name.ContainsIgnoreCase(Properties.DisplayStrings.SharePointServerTypeName) ||
                name.ContainsIgnoreCase(Properties.DisplayStrings.SharePointEntServerTypeName);
		}


		public string Name
		{
            // The override wins when it is non-null; otherwise, for product "X" and short name
            // "Y", the result is "X for Y", which needs _harmony to be set by Init.
            get { return ProviderConfig.ModuleNameOverride ?? string.Format("{0} for {1}", _harmony.ConfigurationProvider.BrandingConfiguration.ProductName, ShortName); }
		}

        public string ProductName
        {
            get{return _harmony.ConfigurationProvider.BrandingConfiguration.ProductName;}
        }

		public IRegistrationManager RegistrationManager
		{
			// Created on first access from ProductName and Name, so it must not be read before
			// Init assigns _harmony.
			get { return _registrationManager ?? (_registrationManager = _harmony.GetRegistrationManager(ProductName, Name)); }
		}

        internal UsageReporter UsageReporter { get; private set; }
		

		
		public void BeforeShutdown(CancelEventArgs args) {}

		public ILicenseManager LicenseManager
		{
			get { return _licenseManager; }
		}

        internal SpinProviderConfig ProviderConfig { get; private set; }
        
		/// <summary>
		/// Replaces ProviderConfig and pushes its product name overrides into ProductUtils so later
		/// name lookups see them.
		/// </summary>
		private void InitSettingsProvider()
		{            
            ProviderConfig = new SharePointProviderConfig();
            ProductUtils.OverrideFamilyProductNames(ProviderConfig.ProductNameOverride, ProviderConfig.FullProductNameOverride);
		}

		#endregion

		public IHarmony Harmony
		{
			get { return _harmony; }
		}

		/// <summary>
		/// Order matters: _harmony is set first because RegistrationManager and UsageReporter
		/// depend on it, and the inbound listener is created before initSpinManger because its
		/// window handle is passed there.
		/// </summary>
		public void Init(IHarmony harmony)
		{
			_harmony = harmony;
            UsageReporter = new UsageReporter(harmony, RegistrationManager);
			Invoker = new Control();
			Invoker.CreateControl();

		    _inboundMessageListener = new InboundMessageListener(this);
            BridgeContainer.Register<IMailPropertiesBridge>(_inboundMessageListener);
            //Init External configuration Provider.
            ProviderConfig.OnInit(harmony, this);
            // The contact bridge is registered only when people views are enabled or emails are
            // always marked.
            if(SocialConfiguration.EnablePeopleViews.isTrue() || harmony.ConfigurationProvider.EmailConfiguration.AlwaysMarkEmails)
	            BridgeContainer.Register("ContactBridge", new Bridge.OutlookBridge(harmony));
            
            BridgeContainer.Register("OutlookFoldersBridge", new Bridge.OutlookFoldersBridge(harmony));
		    // The hook bridge is registered only for non-enterprise hosts.
		    if (!harmony.IsEnterprise)
                BridgeContainer.Register("HookBridge", new Bridge.HookBridge(RegistrationManager));
		    var authBridge = new Bridge.AuthenticationDialogBridge();
		    BridgeContainer.Register<IAuthenticationDialogBridge>(authBridge);
            // Runs when the host raises OnHarmonyInit and reports a SidebarInit record that
            // includes browser details read back from the authentication bridge.
            var authHandler = new EventHandler<OnHarmonyInit>((s, e) =>
            {
                var edition = Office365Configuration.SupportMicrosoftTeams.isTrue() ? "Microsoft 365" : "Enterprise";
                var stats = harmony.Statistics;
                var ci = CultureUtils.getCultureInfo(Daltedor.Utils.UIUtil.LanguageId);
                // The parent culture name is reduced to one of three supported prefixes: "fr"
                // gives "fr", while "es" matches none and falls back to "en".
                var uiLang = (ci.Parent ?? ci).Name;
                uiLang = (new[] { "en", "fr", "de" })
                    .FirstOrDefault(l => CultureUtils.StartsWithIgnoreCase(uiLang, l)) ?? "en";
                MixpanelGate.Track(new SidebarInit
                {
                    ProductEdition = edition,
                    InnerBrowserType = authBridge.getString("IAuthenticationDialogBridge.BrowserType"),
                    InnerBrowserVersion = authBridge.getString("IAuthenticationDialogBridge.BrowserVersion"),
                    Language = uiLang,
                    Theme = ThemeUtils.IsHighContrast() ? "High Contrast" : ThemeUtils.IsDarkMode() ? "Dark" : "Light"
                });
            });
            _harmony.AddHandler<OnHarmonyInit>(authHandler);
		    FolderTracker = new OutlookRules.FolderTracker(this);
            _licenseManager = new LicenseManager(_harmony, RegistrationManager, Name);
			MSGWrapper.Init(OutlookMailListenerWindowName);			
			// The event handlers are attached after initSpinManger and before StartSpin is called.
			SpinManager.initSpinManger(this, GetTheme(), ((DisposableNativeWindow)_inboundMessageListener).Handle);
            SpinManager.SpinAvailable += SpinManager_SpinAvailable;
            SpinManager.SpinInitialized += SpinManager_SpinInitialized;
			SpinManager.StartSpin();

			_harmony.WindowCreated += OnOutlookHostCreated;

			_harmony.OpenPreferencesEvent += PreferenceHost_OpenEvent;
			//Enable AboutBox customization
			_harmony.OpenAboutBox += OpenAboutBox;

			var config = new Preferences.AnalyticsConfiguration(_harmony.ConfigurationProvider.Settings);
			// The usage-log command is added only when the interval is positive and a target email
			// is set.
			if(config.Interval > 0 && config.TargetEmail.NotEmpty())                        
			{
                var cmd = new Utils.BasicUICommand("SendUsageLog", Properties.DisplayStrings.Send_Usage_Information, UIUtil.scaleImage(null, Properties.Resources.SendUsage), 150);
				cmd.Executed += (s, e) => SendUsageReport();
				_harmony.UICommands.Add(cmd);
			}
            _keepHookAlive = new SidebarHotkeyListenerHook(harmony, this, true);
         
			// Stores the exit flag that DisposeNative checks.
			_harmony.AddHandler<OnHarmonyExit>(
				(x, outlookExit) => _outlookExit = outlookExit.Value);


            _saveAttachmentsesSupport = new SaveAttachmentsSupport(_harmony, UploadableType.Msg);
		            
		    _harmony.RegisterRibbonItem(new ShowLocationButton(_harmony));
            _harmony.RegisterRibbonItem(new VerifyLinksAccessButton(_harmony));
		    // The save-message menu is always registered; the two buttons below depend on
		    // HideSaveMessageButton.
		    _harmony.RegisterRibbonItem(new SaveMessageMenu(_harmony, _saveAttachmentsesSupport));
		    if (!harmony.ConfigurationProvider.EmailConfiguration.HideSaveMessageButton)
		    {
		        _harmony.RegisterRibbonItem(new SaveAttachmentsButton(_harmony, _saveAttachmentsesSupport));
		        _harmony.RegisterRibbonItem(new SaveMessageMenuButton(_harmony, _saveAttachmentsesSupport));
		    }
            if(!harmony.ConfigurationProvider.EmailConfiguration.HideSaveOnSendButton)
                _harmony.RegisterRibbonItem(new CheckSaveMessageButton(_harmony));

		    // SendRegistrationEmail is attached only while registration is still needed.
		    if (RegistrationManager.NeedsRegistration)
				RegistrationManager.Registered += SendRegistrationEmail;

			RunOutlookRules();

			Log.InfoFormat("{0} started initializing", Name);
		}

	    /// <summary>
	    /// Runs only on enterprise hosts when OutlookDropFolders is not false; failures are logged
	    /// so that Init can continue.
	    /// </summary>
	    private void RunOutlookRules()
	    {
            if (!_harmony.IsEnterprise || SidebarConfiguration.OutlookDropFolders.isFalse()) 
                return;

	        try
	        {
	            FolderTracker.InitRootFolder();
	            FolderTracker.RunOutlookRules(false);
	        }
	        catch (Exception x)
	        {
	            Log.Error("Could not initialize FolderTracker.", x);
	        }

	    }

		/// <summary>
		/// Returns early without detaching when not yet registered, so a later Registered event
		/// tries again; otherwise the finally block detaches it after one attempt, whether or not
		/// the send succeeds.
		/// </summary>
		private void SendRegistrationEmail(object sender, EventArgs eventArgs)
		{
			if(!RegistrationManager.IsRegistered)
				return;
			try
			{
                var mail = (Microsoft.Office.Interop.Outlook.MailItem)_harmony.Application.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                // The install GUID is appended directly after the formatted subject.
                mail.Subject = string.Format(Properties.Resources.RegistrationSubject, Name) + RegistrationManager.InstallGuid;
                string signature = GetNewMessageSignature(mail);                
                // The signature HTML, or an empty string, is appended after the body text.
                mail.HTMLBody = string.Format(Properties.Resources.RegistrationBodyText, Name) + signature;                
                mail.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                mail.To = Properties.Resources.RegistrationEmail;                
                Utils.MailUtils.SafeSend(mail);
			}
			catch(Exception e)
			{
				Log.Error("A registration email has not sent.", e);
			}
			finally
			{
				RegistrationManager.Registered -= SendRegistrationEmail;
			}
		}


        /// <summary>
        /// Reads the new-message signature name through the Word editor of the mail's inspector. On
        /// the IsO2K13 branch, a name is taken only when exactly one signature entry exists; zero
        /// or several entries leave it empty.
        /// </summary>
        private string GetNewMessageSignature(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            var document = (Document) mail.GetInspector.WordEditor;
            Microsoft.Office.Interop.Word.Application wordApp = document.Application;
            EmailOptions options = wordApp.EmailOptions;
            EmailSignature emailSignature = options.EmailSignature;
            string newMsgSig = string.Empty;
            if (_harmony.IsO2K13)
            {
                int count = emailSignature.EmailSignatureEntries.Count;
                if (count == 1)
                {
                    newMsgSig =
                        emailSignature.EmailSignatureEntries.Cast<EmailSignatureEntry>()
                            .Select(s => s.Name).First();
                }
            }
            else
            {
				//this code is not valid for Outlook 2013 and up, since it returns the name of the signature template
                //only in case its a htm (legacy) signature.
                newMsgSig = emailSignature.NewMessageSignature;
            }

            // An empty name returns an empty string without touching the file system.
            return newMsgSig != string.Empty ? ReadSignature(newMsgSig) : string.Empty;
        }

        /// <summary>
        /// Looks for &lt;AppData&gt;\Microsoft\Signatures\&lt;name&gt;.htm and returns an empty
        /// string if the folder or file is missing or any step throws.
        /// </summary>
        private static string ReadSignature(string name)
        {
            try
            {
                var file = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Signatures");
                var dirInfo = new DirectoryInfo(file);
                if (!dirInfo.Exists)
                {
                    return string.Empty;
                }

                FileInfo[] file1 = dirInfo.GetFiles(name + ".htm");
                if (file1.Length == 0)
                {
                    return string.Empty;
                }
                using (var sr = new StreamReader(file1[0].FullName, System.Text.Encoding.Default))
                {
                    string src = sr.ReadToEnd();
                    if (src.NotEmpty())
                    {
                        // Rewrites relative references to the signature's companion "_files"
                        // folder as absolute file URIs. For example, "Work.htm" gives "Work", so
                        // "Work_files/" becomes the full URI of the folder ending in
                        // "Work_files/".
                        Uri uri = new Uri(file1[0].FullName);
                        string tempFilesFolderName = RemoveExtension(uri.Segments[uri.Segments.Length - 1]);
                        string tempFilesFolderPath = RemoveExtension(uri.AbsoluteUri);
                        src = src.Replace(tempFilesFolderName + "_files/", tempFilesFolderPath + "_files/");
                    }
                    return src;
                }
            }
            catch (Exception e)
            {
                Log.Warn("Failed to read signature.", e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Cuts at the last dot, so "a.b.htm" gives "a.b"; null, empty or dotless input is returned
        /// unchanged.
        /// </summary>
        private static string RemoveExtension(string fileName)
        {
            return (string.IsNullOrEmpty(fileName) || !fileName.Contains('.'))
                        ? fileName
                        : fileName.Substring(0, fileName.LastIndexOf('.'));
        }
        

		/// <summary>
		/// Picks a background colour by theme name and IsO2K7; any theme other than the three named
		/// falls through to the final pair.
		/// </summary>
		internal static Color GetSpinBackground(string theme, bool isO2K7)
		{
			switch (theme)
			{
				case "Black":
					if (!isO2K7)
						return Color.FromArgb(133, 133, 133);
					return Color.FromArgb(240, 241, 242);
				case "Silver":
					if (isO2K7)
						return Color.FromArgb(240, 241, 242);
					return Color.FromArgb(233, 237, 241);
				case "Blue":
					if (isO2K7)
						return Color.FromArgb(227, 239, 255);
					return Color.FromArgb(205, 220, 237);
			}
			return isO2K7 ? Color.FromArgb(227, 239, 255) : Color.FromArgb(233, 237, 241);
		}

		internal Color GetSpinBackground(string theme)
		{
			return GetSpinBackground(theme, _harmony.IsO2K7);
		}

		/// <summary>
		/// Sends a usage report first when the disabled-by-user value is "1". It then releases the
		/// folder tracker, bridges, listener and SpinControl, runs the base disposal, and calls
		/// StopSpin last.
		/// </summary>
		protected override void DisposeManaged()
		{
			if(UsageConfiguration.GetUsageConfig(UsageInfo.ObvaroDisabledByUser).GetValue() == "1")
				UsageReporter.Report(true);
			
            FolderTracker.Dispose();
			_saveAttachmentsesSupport = null;
			BridgeContainer.Dispose();
			_inboundMessageListener.Dispose();
			SpinControl.StaticDispose();
			base.DisposeManaged();
			SpinManager.StopSpin();
		}

		/// <summary>
		/// Skipped entirely when the host reported an exit. Otherwise it builds four library names
		/// for each of the four packages plus three fixed names, 19 in all, and unloads each from
		/// SpinManager.BinFolder.
		/// </summary>
		protected override void DisposeNative()
		{
			//workaround for Outlook 2003 non complete exit problem:
			if(_outlookExit)
				return;
			string[] packages = new[] {"3448", "3449", "3452", "3550"};
			var dlls = new List<string>();
			foreach (var package in packages)
			{
				dlls.Add(string.Format("swt-awt-win32-{0}", package));
				dlls.Add(string.Format("swt-gdip-win32-{0}", package));
				dlls.Add(string.Format("swt-wgl-win32-{0}", package));
				dlls.Add(string.Format("swt-win32-{0}", package));
			}
			dlls.AddRange(new[] {"ikvm-native", "jWinHttp", "Shell32Lib"});
			foreach (var dll in dlls)
			{
				Win32Utils.UnloadNativeLib(Path.Combine(SpinManager.BinFolder, dll));
			}
		}

		/// <summary>
		/// Ignores both arguments and copies the current proxy settings into MSGWrapper, so
		/// SpinManager_SpinAvailable can call it with nulls.
		/// </summary>
		private static void OnProxySettingsSaving(object sender, CancelEventArgs e)
		{
			var proxySettings = Daltedor.Harmony.Preferences.ProxySettings.Default;
			MSGWrapper.SaveProxySettings((int) proxySettings.ProxySettingsType,
										 proxySettings.HttpProxy,
										 proxySettings.httpProxyPort,
										 proxySettings.HttpsProxy,
										 proxySettings.httpsProxyPort,
										 proxySettings.SocksProxy,
										 proxySettings.SocksProxyPort,
										 proxySettings.ProxyAuthUser,
										 proxySettings.ProxyAuthPassword,
										 proxySettings.NonProxyHosts);
		}

		private static void SendUsageReport()
		{
			MSGWrapper.SendUsageLogs();
		}

		/// <summary>
		/// The form is created and shown on the Invoker's thread, with the given native window
		/// wrapped as its owner.
		/// </summary>
		private void ShowSubscriptionLicenseMessageBox(nint window, DateTime expiredDate)
		{
            Log.Debug("SubscriptionLicenseExpiredMessageBox: window handle is " + window);
			Daltedor.Windows.Forms.FormsExt.Invoke(this.Invoker, new MethodInvoker(() =>
				{
					var form = new Preferences.SubscriptionLicenseExpiredMessageBox(_harmony.ConfigurationProvider.BrandingConfiguration, expiredDate);
                    form.Show(new Win32WindowWrapper(window));  
				}));
		}

		/// <summary>
		/// An "Unknown" theme maps to "Blue" when IsO2K7 and to "Silver" otherwise; any other theme
		/// passes through unchanged.
		/// </summary>
		private string GetTheme()
		{
			if (_harmony.ThemeManager.Theme == "Unknown")// < v7 return 'Unknown' theme..
			    return _harmony.IsO2K7
				    ? "Blue"
				    : "Silver";
		    return _harmony.ThemeManager.Theme;
		}

        /// <summary>
        /// The interceptor is constructed before the null check, so it receives the window even
        /// when that is null or has no main window.
        /// </summary>
        private void OnOutlookHostCreated(object sender, WindowCreatedArgs e)
        {
            //Outlook Mail Interceptor
            new OutlookWindowInterceptor(this, e.OutlookWindow);

            if (e.OutlookWindow == null || e.OutlookWindow.MainWindow == IntPtr.Zero)
                return;

            // The warning runs on its own thread because it waits until SPIN has started.
            Localize.StartThread("Show Expired License Warning", () =>
            {
                SpinManager.blockUntilSpinStarts();
                ShowExpiredLicenseWarning(e.OutlookWindow.MainWindow);
            });
        }

		private void OpenAboutBox(object sender, EventArgs e)
		{
			if (sender is AboutBox)
			{
				((AboutBox)sender).LicenseInformation = this.LicenseManager.GetLicenseInformation(true);
			}
		}

		/// <summary>
		/// Adds no pages until SPIN is loaded. The license page is added only on enterprise hosts
		/// whose provider config enables it.
		/// </summary>
		private void PreferenceHost_OpenEvent(object sender, EventArgs e)
		{
            if (!SpinManager.IsSpinLoaded())
                return;

			var host = (IPreferenceHost)sender;

			var rulesConfig = new Preferences.AdvancedPrefs(this)
								{
									TabIndex = 30
								};
			host.Add(rulesConfig, rulesConfig);

			bool enableMultiSite = MSGWrapper.GetBrandingProperty(BrandingProperties.EnableMultiSites).IsTrue();

		    var configuration = new Preferences.SitesConfiguration(_harmony.ConfigurationProvider.Settings);
            var sharepointPrefs = new Preferences.SharepointPrefs(this, configuration, enableMultiSite);
			host.Add(Properties.DisplayStrings.General, sharepointPrefs, sharepointPrefs);

			if(_harmony.IsEnterprise && ProviderConfig.ShowLicensePrefs)
			{
				var license = new Preferences.LicensePrefs(LicenseManager);
				host.Add(Properties.DisplayStrings.License, license, license);
			}
		}
        /// <summary>
        /// Acts only on enterprise hosts. A dialog appears only when license information exists,
        /// the product is not licensed and a grace period is active; an unlicensed product outside
        /// the grace period shows nothing.
        /// </summary>
        private void ShowExpiredLicenseWarning(nint window)
        {
			if (_harmony.IsEnterprise)
			{
				ProductLicenseInformation productLicenseInformation = MSGWrapper.GetProdcutLicenseInformation();
				if (productLicenseInformation == null)
				{
                    return;
				}
				if (productLicenseInformation.IsProdcutLicensed)
				{
					return;
				}
				if (productLicenseInformation.InGracePeriod)
				{
					ShowSubscriptionLicenseMessageBox(window, productLicenseInformation.GraceExpirationDate);
					return;
				}
			}
        }

		#region spin events
        /// <summary>
        /// Ignores callbacks that arrive during or after disposal. It subscribes to future proxy
        /// saves, pushes the current proxy settings once right away, applies the theme, and
        /// refreshes the host.
        /// </summary>
        void SpinManager_SpinAvailable()
        {
            if (IsDisposed || InDisposing)
                return;

            Log.Debug("Spin module is available");
            Daltedor.Harmony.Preferences.ProxySettings.Default.SettingsSaving += OnProxySettingsSaving;
            OnProxySettingsSaving(null, null);
            MSGWrapper.SetTheme(_harmony.ThemeManager.Theme, _harmony.IsO2K7, IntPtr.Zero);
            _harmony.Invalidate();
		}

        /// <summary>
        /// Sets the flag that IsAvailable(true) checks, then invalidates the host so it refreshes.
        /// </summary>
        private void SpinManager_SpinInitialized()
        {
            _isSpinInitialized = true;
            _harmony.Invalidate();
        }
		#endregion
	}

    /// <summary>
    /// Payload sent through MixpanelGate.Track by the OnHarmonyInit handler in Init.
    /// </summary>
    [MarketingAttribute]
    class SidebarInit
    {
        public string InnerBrowserType { get; set; }
        public string InnerBrowserVersion { get; set; }
        public string ProductEdition { get; set; }
        public string Language { get; set; }
        public string Theme{get;set;}
    }
}
