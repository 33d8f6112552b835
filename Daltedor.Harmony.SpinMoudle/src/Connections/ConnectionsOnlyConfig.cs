/*
 * Provides a spin provider configuration for a connections module. OnInit runs setup that
 * registers an SSL callback bridge and sets email and branding flags, while the property overrides
 * supply labels and an icon from ConnectionsResources plus fixed feature switches.
 */
using com.daltedor.settings;
using Daltedor.Native;
using System.Drawing;
using com.daltedor.obvaro.bridge;
using Daltedor.Harmony;

namespace Daltedor.Harmony.SpinMoudle.Connections
{
    class ConnectionsOnlyConfig : SpinProviderConfig
    {
        public override void OnInit(IHarmony harmony, Module module)
        {
	        // The module passed to OnInit is wrapped in an SslCallback and registered under the
	        // key "SSLCallback", so the bridge side can look it up by that name.
	        BridgeContainer.Register("SSLCallback", new SslCallback(module));

            // This is a static preference, so it applies process-wide rather than only to this
            // configuration object.
            Daltedor.Harmony.Preferences.EmailConfiguration.HideAddNewVersion = true;
            harmony.ConfigurationProvider.BrandingConfiguration.DisableRenameAttachment = true;
            // The documents tab is hidden when either setting is true, and each lookup defaults to
            // false, so with neither setting present the tab stays visible; for example,
            // HideFilesTab false and HideFilesCommunitiesTabs true gives true.
            harmony.ConfigurationProvider.BrandingConfiguration.HideDocumentsTab = SettingsProviderExt.getValue(
                                                                                    com.daltedor.configurations.BaseConfigurationElement.MainProvider, 
                                                                                    "IBMConnections\\HideFilesTab", false) 
                                                                                    || SettingsProviderExt.getValue(com.daltedor.configurations.BaseConfigurationElement.MainProvider, 
                                                                                    "IBMConnections\\HideFilesCommunitiesTabs", false);
        }

        public override string StaticShortName
        {
            get { return ConnectionsResources.ModuleShortName; }
        }

        public override string SitesLabelOverride
        {
            get { return ConnectionsResources.FullSitesLabelOverride; }
        }

        public override string ProductNameOverride
        {
            get { return ConnectionsResources.ProductNameOverride; }
        }

        public override string FullProductNameOverride
        {
            get { return ConnectionsResources.FullProductnameOverride; }
        }

        public override string ModuleNameOverride
        {
            // Returns the same resource as FullProductNameOverride, so the module name and the
            // full product name display identically.
            get { return ConnectionsResources.FullProductnameOverride; }
        }

        public override string ConversionLinksHeader
        {
            get { return ConnectionsResources.ConversionLinksHeader; }
        }

        public override Image SitesIcon
        {
            get
            {
                return ConnectionsResources.Connections;
            }
        }

        /// <summary>
        /// The flags from here on are constants: document options and license preferences are
        /// turned off, visible columns are always enabled and cloud sites are supported.
        /// </summary>
        public override bool HasDocumentOptions
        {
            get
            {
                return false;
            }
        }

        public override bool ShowLicensePrefs
        {
            get
            {
                return false;
            }
        }

        public override bool AlwaysEnableVisibleColumns
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsCloudSites
        {
            get
            {
                return true;
            }
        }

        public override string AddSiteOverride
        {
            get { return ConnectionsResources.AddSiteOverride; }
        }

        public override string AddCloudOverride
        {
            get { return ConnectionsResources.AddCloudOverride; }
        }
    }
}
