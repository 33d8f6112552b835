/*
 * Holds per-provider settings as overridable properties with defaults. SharePointProviderConfig
 * turns on subsites, user views, custom visible fields, My Site and the extended profile, and
 * picks its short name from the Microsoft Teams setting.
 */
using System.Drawing;
using Daltedor.Harmony.SpinMoudle.Properties;
using com.daltedor.configurations;
using Daltedor.Utils;

namespace Daltedor.Harmony.SpinMoudle
{
    abstract class SpinProviderConfig
    {
        /// <summary>
        /// Every subclass must implement this; it receives the host and the module being
        /// initialized.
        /// </summary>
        public abstract void OnInit(IHarmony harmony, Module module);

        /// <summary>
        /// Default icon is the spin_logo fabric icon at size 32, fetched again on each get.
        /// </summary>
        public virtual Image SitesIcon { get { return FabricIconsManager.getImage(FabricIconsManager.InternalIcons.spin_logo, 32); } }
        public abstract string StaticShortName { get; }
        /// <summary>
        /// The name and label overrides return null unless a subclass supplies text.
        /// </summary>
        public virtual string ProductNameOverride { get { return null; } }
        public virtual string FullProductNameOverride { get { return null; } }
        public virtual string SitesLabelOverride { get { return null; } }
        public virtual string ModuleNameOverride { get { return null; } }
        public virtual string ConversionLinksHeader { get { return DisplayStrings.DocumentLinks; } }

        public virtual bool HasUserViews  { get { return false; } }
        public virtual bool HasCustomVisibleFields { get { return false; } }
        public virtual bool HasSubSites { get { return false; } }
        /// <summary>
        /// HasDocumentOptions and ShowLicensePrefs default to true; the other flags default to
        /// false.
        /// </summary>
        public virtual bool HasDocumentOptions { get { return true; } }
        public virtual bool HasMySite { get { return false; } }
        public virtual bool ShowExtendedProfile { get { return false; } }
        public virtual bool ShowLicensePrefs { get { return true; } }
        public virtual bool AlwaysEnableVisibleColumns { get { return false; } }
        public virtual bool SupportsCloudSites { get { return false; } }

        public virtual string AddSiteOverride { get { return DisplayStrings.SharepointPrefs_AddSite; } } 
        public virtual string AddCloudOverride { get { return DisplayStrings.SharepointPrefs_AddCloud; } }


    }


    class SharePointProviderConfig : SpinProviderConfig
    {
        /// <summary>
        /// SharePoint needs no setup at init.
        /// </summary>
        public override void OnInit(IHarmony harmony, Module module)
        {
        }

        public override string StaticShortName
        {
            get
            {
                // Re-evaluated on every access, so the name follows the current
                // Office365Configuration.SupportMicrosoftTeams value.
                return Office365Configuration.SupportMicrosoftTeams.isTrue() ? DisplayStrings.SharePointServerTypeName : DisplayStrings.SharePointEntServerTypeName;
            }
        }

        public override bool HasSubSites
        {
            get { return true; }
        }

        public override bool HasUserViews
        {
            get { return true; }
        }

        public override bool HasCustomVisibleFields
        {
            get { return true; }
        }

        public override bool HasMySite
        {
            get { return true; }
        }

        public override bool ShowExtendedProfile
        {
            get { return true; }
        }
    }    
}
