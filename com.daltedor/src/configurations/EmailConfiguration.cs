/*
 * Declares the email-related settings as static EmailConfiguration2 instances, along with three
 * enumeration classes whose instances are built from names. Child entries such as
 * UniqueEmailNameHash and AdHocShareAction come from PropCreate on a parent declared earlier in
 * the same class, which static initialisation order requires. AdHocShareEnum and
 * AdHocShareDefaultAccess read and write their selected value through the AdHocShare child
 * settings, converting with FromString and ToString. Listeners for setting changes attach through
 * addHandler and detach through removeHandler.
 */
using System;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
    public class EmailConfiguration2 : BaseConfigurationElement<EmailConfiguration2>
    {
        public static readonly EmailConfiguration2 ResolveMessageFieldsWithMAPI = Create("ResolveMessageFieldsWithMAPI");
        /// <summary>
        /// Takes a long default, 1L, rather than the bool defaults passed elsewhere in this class.
        /// </summary>
        public static readonly EmailConfiguration2 SaveMessageWithRDOMethod = Create("SaveMessageWithRDOMethod", 1L);
        public static readonly EmailConfiguration2 SMimeMessageSaveOnUpload = Create("SMimeMessageSaveOnUpload");
        public static readonly EmailConfiguration2 DnDReplaceWithLinksModifiesEmail = Create("DnDReplaceWithLinksModifiesEmail");
        public static readonly EmailConfiguration2 ChannelDnDReplaceWithLinks = Create("ChannelDnDReplaceWithLinks", true);
        public static readonly EmailConfiguration2 ChannelDnDSavesToTeamMailbox = Create("ChannelDnDSavesToTeamMailbox").Cache();
        public static readonly EmailConfiguration2 EnableFullRestrictions = Create("EnableFullRestrictions").Cache();
        public static readonly EmailConfiguration2 EnableEmailSearch = Create("EnableEmailSearch").Cache();
        public static readonly EmailConfiguration2 UniqueEmailName = Create("UniqueEmailName").Cache();
        public static readonly EmailConfiguration2 UniqueEmailNameHash = UniqueEmailName.PropCreate("hash").Cache();
        public static readonly EmailConfiguration2 UniqueDraftEmailName = UniqueEmailName.PropCreate("Draft", true).Cache();
        public static readonly EmailConfiguration2 UniqueDropFolderEmailName = UniqueEmailName.PropCreate("DropFolder", true).Cache();
        public static readonly EmailConfiguration2 UseMailTypesIcons = Create("UseMailTypesIcons").Cache();

        public static readonly EmailConfiguration2 EnableTitusIntegration = Create("EnableTitusIntegration");
        public static readonly EmailConfiguration2 TitusSimulatedValue = EnableTitusIntegration.PropCreate("SimulatedValue");

        /// <summary>
        /// The field is AdHocShareRoot, but the name handed to Create is "AdHocShare"; the three
        /// entries below are built from it by PropCreate and read by the enum classes further down.
        /// </summary>
        public static readonly EmailConfiguration2 AdHocShareRoot = Create("AdHocShare");
        public static readonly EmailConfiguration2 AdHocShareAction = AdHocShareRoot.PropCreate("DoShare").Cache();
        public static readonly EmailConfiguration2 AdHocShareDefaultAccess = AdHocShareRoot.PropCreate("DefaultAccess").Cache();
        public static readonly EmailConfiguration2 AdHocShareFromTeamSites = AdHocShareRoot.PropCreate("ShareFromTeamSite").Cache();

        public static void addHandler(ISettingChangeListener handler)
        {
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            // Detaching needs the same listener object used for addHandler, since the delegate is
            // matched by target and method.
            Change -= handler.OnChange;
        }
    }

    [Serializable]
    public class AdHocShareEnum : BaseHarmonyEnum<AdHocShareEnum>
    {
        /// <summary>
        /// The constructor is private, so Prompt, No and Auto are the only AdHocShareEnum
        /// instances.
        /// </summary>
        public static readonly AdHocShareEnum Prompt = new AdHocShareEnum("Prompt");

        public static readonly AdHocShareEnum No = new AdHocShareEnum("No");

        public static readonly AdHocShareEnum Auto = new AdHocShareEnum("Auto");

        private AdHocShareEnum(string name) : base(name) { }

        public static AdHocShareEnum FromSettings()
        {
            // Whenever FromString yields null for the stored value, No is returned instead, so
            // callers never receive null from here.
            return FromString(EmailConfiguration2.AdHocShareAction.getValue()) ?? No;
        }

        public void ToSettings()
        {
            // Writes the ToString result of this instance, the form FromSettings later passes to
            // FromString.
            EmailConfiguration2.AdHocShareAction.setValue(ToString());
        }
    }

    [Serializable]
    public class AdHocShareDefaultAccess : BaseHarmonyEnum<AdHocShareDefaultAccess>
    {
        public static readonly AdHocShareDefaultAccess View = new AdHocShareDefaultAccess("View");
        public static readonly AdHocShareDefaultAccess Edit = new AdHocShareDefaultAccess("Edit");

        private AdHocShareDefaultAccess(string name) : base(name) { }

        public static AdHocShareDefaultAccess FromSettings()
        {
            // Falls back to View when FromString yields null, so the method does not return null.
            return FromString(EmailConfiguration2.AdHocShareDefaultAccess.getValue()) ?? View;
        }

        public void ToSettings()
        {
            EmailConfiguration2.AdHocShareDefaultAccess.setValue(ToString());
        }
    }

    [Serializable]
    public class PromptAboutReplaceAttsOptions : BaseHarmonyEnum<PromptAboutReplaceAttsOptions>
    {
        public static readonly PromptAboutReplaceAttsOptions Always = new PromptAboutReplaceAttsOptions("Always");
        public static readonly PromptAboutReplaceAttsOptions Never = new PromptAboutReplaceAttsOptions("Never");
        public static readonly PromptAboutReplaceAttsOptions DomainsOnly = new PromptAboutReplaceAttsOptions("DomainsOnly");

        /// <summary>
        /// Private constructor: Always, Never and DomainsOnly are the only instances, and this
        /// class reads and writes no setting itself.
        /// </summary>
        private PromptAboutReplaceAttsOptions(string nameP) : base(nameP) { }
    }
}
