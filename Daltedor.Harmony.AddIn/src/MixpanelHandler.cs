/*
 * Sends usage analytics through MixpanelGate. OnInit hooks the add-in's start and exit events. At
 * start, when a usage email exists and analytics are enabled, the gate is initialised with trial
 * and version properties. Then user profile properties are set, settings tracking is scheduled,
 * and sidebar mode changes on every Outlook window are tracked. SettingsTracker reports all
 * current configuration values once, then each later change, filtering values by tracking mode.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Utils;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Utils;
using System;

namespace Daltedor.Harmony.AddIn
{
    class MixpanelHandler 
    {
        const string oldLicFile = "SharePointIntegratorForNotes.lic"; // old name. Must stay for long time.
        /// <summary>
        /// onInit looks for both license file names in the parent of the assembly's folder when the
        /// licensed setting is off.
        /// </summary>
        const string newLicFile = "ObvaroEnterpriseEdition.lic"; 

        /// <summary>
        /// Only registers handlers: the gate is initialised when OnHarmonyInit fires and shut down
        /// on OnHarmonyExit.
        /// </summary>
        public static void OnInit(IHarmony addin)
        {
            addin.AddHandler<OnHarmonyInit>((x, o) => onInit(addin));
            addin.AddHandler<OnHarmonyExit>((s, o) => MixpanelGate.Shutdown());
        }

        /// <summary>
        /// Uses filename as a GetFiles search pattern and reports whether any file matches.
        /// </summary>
        static bool isFileInDir(string filename, string dir)
        {
            DirectoryInfo d = new DirectoryInfo(dir);
            FileInfo[] files = d.GetFiles(filename);
            if (files != null && files.Length > 0)
                return true;
            return false;
        }
           
        static void onInit(IHarmony addin)
        {
            // Only the first usage email is used; when there is none, nothing is tracked.
            string email = MailUtils.GetUsageCurrentEmails(addin).FirstOrDefault();
            // track
            if (CultureUtils.NotEmpty(email) && UsageConfiguration.MixpanelEnabled.isTrue())
            {
                bool licensed = SidebarConfiguration.Licensed.isTrue();
                if (!licensed)
                {
                    // try find LIC file. Big chance it's trial and ASTools without lic
                    FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    // Searches the parent of the directory holding the executing assembly and
                    // accepts either license name.
                    if (isFileInDir(newLicFile, fi.Directory.Parent.FullName) ||
                         isFileInDir(oldLicFile, fi.Directory.Parent.FullName))
                        licensed = true;
                }
                IDictionary<string, object> initProps = new Dictionary<string, object>();
                // Trial is the inverse of the licensed result, and both properties are passed to
                // Init.
                initProps["$Trial"] = !licensed;
                initProps["$ProductVersion"] = addin.Statistics.ProductVersion;

                // Init comes before the PeopleSet and Track calls made by the steps that follow.
                MixpanelGate.Init(addin.Proxy, email, initProps);

                // identify user and set user properties
                SetPersonProperties(addin);
                AddEventHandlers(addin);
            }
        }

        static void SetPersonProperties(IHarmony addin)
        {
            ProductStatistics s = addin.Statistics;

            SidebarStateInfo sidebarState = new SidebarStateInfo();
            CultureInfo officeCulture = CultureUtils.getCultureInfo(HarmonyAddIn.GetOutlookUILanguage(addin.Application));
            // Uses the parent culture's name, so fr-CA is reported as fr.
            string officeLanguage = (officeCulture.Parent ?? officeCulture).Name;

            CultureInfo frozenHarmoineCulture = CultureUtils.getCultureInfo(Daltedor.Utils.UIUtil.LanguageId);
            string frozenHarmoineLanguage = (frozenHarmoineCulture.Parent ?? frozenHarmoineCulture).Name;
            // The reported UI language is limited to en, fr or de by prefix match; for example, de
            // stays de, while es falls back to en.
            var uiLang = new[] { "en", "fr", "de" }.FirstOrDefault(l => CultureUtils.StartsWithIgnoreCase(frozenHarmoineLanguage, l)) ?? "en";

            MixpanelGate.PeopleSet(
                new SidebarInfo
                {
                    DesktopVersion = s.ProductVersion,
                    OfficeVersion = s.OfficeVersion,
                    OfficeType = s.OfficeType,
                    DesktopEdition = Office365Configuration.SupportMicrosoftTeams.isTrue() ? "Microsoft 365" : "Enterprise",
                    DotNetVersion = s.DotNetVersion,
                    OutlookBitness = s.OfficeBitness,
                    OsBitness = s.OsBitness,
                    OsVersion = s.OsVersion.VersionString,
                    SidebarStateBehavior = SidebarStateBehavior.FromSettings().ToString(),
                    ExplorerLastState = sidebarState.ExplorerLastState,
                    InspectorLastState = sidebarState.InspectorLastState,
                    OfficeLanguage = officeLanguage,
                    ObvaroLanguage = uiLang,

                });
            // Constructing the tracker schedules the settings report; the instance itself is not
            // kept.
            new SettingsTracker(addin);
        }

        static void AddEventHandlers(IHarmony addin)
        {
            // lastState is captured by the closure and shared by the handlers of all windows.
            var lastState = new SidebarStateInfo();
            AddWidgetHostHandler<SidebarModeChanged>(addin, (s, e) =>
            {
                var newState = new SidebarStateInfo();

                // A change is tracked unless it comes from Closed and the stored sidebar state is
                // unchanged.
                if (e.OldMode != SidebarMode.Closed || !newState.Equals(lastState))
                    MixpanelGate.Track(new SidebarStateChange
                    {
                        OutlookWindow = (s as ISidebar).WidgetHost.OutlookWindow.IsExplorer ? "Explorer" : "Inspector",
                        State = e.NewMode.ToString()
                    });

                // Profile properties are sent again only when the state differs from the last one
                // seen.
                if (!newState.Equals(lastState))
                    MixpanelGate.PeopleSet(newState);
                lastState = newState;
            });
        }

        /// <summary>
        /// Attaches the handler to the windows that already exist and to each window created later.
        /// </summary>
        static void AddWidgetHostHandler<T>(IHarmony addin, EventHandler<T> handler) where T: EventArgs
        {
            foreach (var w in addin.GetOutlookWindows())
                (w as IWidgetHost).AddHandler(handler);
            addin.AddHandler<WindowCreatedArgs>((o, e) => (e.OutlookWindow as IWidgetHost).AddHandler(handler));
        }
    }

    internal partial class SettingsTracker : ISettingChangeListener
    {
        public SettingsTracker(IHarmony addin)
        {
            // The report runs through MixpanelGate.schedule under a label, not inside the
            // constructor.
            MixpanelGate.schedule("Tracking provisioning data", TrackAllSettings);
        }

        /// <summary>
        /// For each of the eleven configuration classes, this first registers the tracker as a
        /// listener, then passes all current prefs to TrackProvisionedPrefa; later changes arrive
        /// through OnChange.
        /// </summary>
        private void TrackAllSettings()
        {
            SidebarConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<SidebarConfiguration>.getAllPrefs());

            Office365Configuration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<Office365Configuration>.getAllPrefs());

            BrowserAuthenticationConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<BrowserAuthenticationConfiguration>.getAllPrefs());

           DNDConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<DNDConfiguration>.getAllPrefs());

            EmailConfiguration2.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<EmailConfiguration2>.getAllPrefs());

            GlobalSitesConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<GlobalSitesConfiguration>.getAllPrefs());

            NavigationConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<NavigationConfiguration>.getAllPrefs());

            SocialConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<SocialConfiguration>.getAllPrefs());

            SupportEmailConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<SupportEmailConfiguration>.getAllPrefs());

            UploadConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<UploadConfiguration>.getAllPrefs());

            ViewConfiguration.addHandler(this);
            TrackProvisionedPrefa(BaseConfigurationElement<ViewConfiguration>.getAllPrefs());
        }

        public void OnChange(ISettingsEnum elem)
        {
            // Any failure is caught and ignored, so a settings change never throws out of this
            // listener.
            try
            {
                var trackProperties = new Dictionary<string, object>();
                // NotAllowed settings are never sent, and UsageOnly settings send only "Used" in
                // place of the value.
                var ctm = elem is BaseConfigurationElement ? (elem as BaseConfigurationElement).trackingMode : ConfigurationTrackingMode.Allow;
                if (ctm == ConfigurationTrackingMode.NotAllowed)
                    return; // skip tracking

                var val =
                    ctm == ConfigurationTrackingMode.UsageOnly ? "Used" :
                    elem.getValue();

                // A value beginning with http in any letter case is replaced by a fixed label
                // instead of being sent.
                if (CultureUtils.StartsWithIgnoreCase(val, "http"))
                    val = "Provisioned Url";
                    
                // The event carries the element name with its value, plus the configuration type
                // name; for example, an UploadConfiguration element yields Configuration =
                // UploadConfiguration.
                trackProperties[elem.ToString()] = val;
                trackProperties["Configuration"] = elem.GetType().Name;

                MixpanelGate.Track("SettingsChange", trackProperties);
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Profile properties sent with PeopleSet from SetPersonProperties.
    /// </summary>
    class SidebarInfo
    {
        public string DesktopVersion { get; set; }
        public string DesktopEdition { get; set; }
        public string OfficeVersion { get; set; }
        public string OfficeType { get; set; }
        public string DotNetVersion { get; set; }
        public string OutlookBitness { get; set; }
        public string OsBitness { get; set; }
        public string OsVersion { get; set; }
        public string SidebarStateBehavior { get; set; }
        public string ExplorerLastState { get; set; }
        public string InspectorLastState { get; set; }
        public string OfficeLanguage { get; set; }
        public string ObvaroLanguage { get; set; }
    }

    /// <summary>
    /// Event payload tracked on sidebar mode changes, naming the window kind and the new mode.
    /// </summary>
    [Marketing]
    class SidebarStateChange
    {
        public string OutlookWindow { get; set; }
        public string State { get; set; }
    }
}
