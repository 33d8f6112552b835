using com.daltedor.settings;

namespace com.daltedor.configurations
{
    /// <summary>
    /// Add-in state kept under Software\Daltedor rather than under Prefs: the sidebar windows'
    /// state, the user's e-mail and the cloud-log (Logz.io) settings. Like the other settings it
    /// reads the user hive first and the provisioned one after.
    /// </summary>
    public class IHarmonyConfiguration : BaseConfigurationElement<IHarmonyConfiguration>
    {
        private const string DaltedorPath = @"Software\Daltedor";

        private static ISettingsProvider _provider;
        private static ISettingsProvider _providerSource;

        /// <summary>
        /// Built again whenever MainProvider is replaced, so it follows InitializeSettingsProvider.
        /// </summary>
        protected override ISettingsProvider theProvider()
        {
            ISettingsProvider main = MainProvider;
            if (!ReferenceEquals(main, _providerSource))
            {
                _provider = main.createProvider(RegistryRootKeys.HKEY_DEFAULT, DaltedorPath);
                _providerSource = main;
            }
            return _provider;
        }

        /// <summary>
        /// Software\Daltedor itself; the encoded e-mail is a value there.
        /// </summary>
        private static readonly IHarmonyConfiguration DaltedorRoot = Create("");
        public static readonly IHarmonyConfiguration HarmonyEncodedEmail = DaltedorRoot.PropCreate("EncodedEmail");

        private static readonly IHarmonyConfiguration HarmonyRoot = Create("Harmony");
        /// <summary>
        /// Semicolon-separated addresses that replace the ones read from Outlook.
        /// </summary>
        public static readonly IHarmonyConfiguration CurrentEmail = HarmonyRoot.PropCreate("CurrentEmail");
        public static readonly IHarmonyConfiguration OfficeVersion = HarmonyRoot.PropCreate("OfficeVersion");
        public static readonly IHarmonyConfiguration DesktopEdition = HarmonyRoot.PropCreate("DesktopEdition");
        public static readonly IHarmonyConfiguration ObvaroLanguage = HarmonyRoot.PropCreate("ObvaroLanguage");

        /// <summary>
        /// One key per kind of Outlook window; the sidebar keeps its mode and width as properties.
        /// </summary>
        private static readonly IHarmonyConfiguration Sidebar = HarmonyRoot.KeyCreate("Sidebar");
        public static readonly IHarmonyConfiguration SidebarExplorer = Sidebar.KeyCreate("Explorer");
        public static readonly IHarmonyConfiguration SidebarInspector = Sidebar.KeyCreate("Inspector");
        public static readonly IHarmonyConfiguration SidebarActiveModule = Sidebar.PropCreate("ActiveModule");

        /// <summary>
        /// Cloud logs stay off until turned on; no token ships with the product.
        /// </summary>
        private static readonly IHarmonyConfiguration LogzioRoot = HarmonyRoot.KeyCreate("Logzio");
        public static readonly IHarmonyConfiguration EnableCloudLogs = LogzioRoot.PropCreate("Enabled", false).Cache();
        public static readonly IHarmonyConfiguration LogzioToken = LogzioRoot.PropCreate("Token").Cache();
        public static readonly IHarmonyConfiguration LogzioEndpoint = LogzioRoot.PropCreate("Endpoint", "https://listener.logz.io:8071").Cache();
        public static readonly IHarmonyConfiguration LogzioProxy = LogzioRoot.PropCreate("Proxy");
    }
}
