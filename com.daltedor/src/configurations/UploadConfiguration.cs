/*
 * Declares the upload settings as static configuration elements, some cached, some nested under a
 * parent element, some with a default value passed as the second argument. SmimeBehaviorEnum
 * converts the SMIMEBehavior setting to and from one of three named values. A chain of reader
 * classes reads values from a settings provider under Software\Daltedor plus a subpath. Each
 * reader turns what it finds into "0", "1", "2" or null, and subclasses change either the source
 * of the value or how it is turned into a string.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using com.daltedor.utils;
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class UploadConfiguration : BaseConfigurationElement<UploadConfiguration>
    {
        /// <summary>
        /// Subscribes the listener's OnChange to the Change event; the event keeps a reference to
        /// the handler until removeHandler is called with the same handler.
        /// </summary>
        public static void addHandler(ISettingChangeListener handler)
        {
            Change += handler.OnChange;
        }
        public static void removeHandler(ISettingChangeListener handler)
        {
            Change -= handler.OnChange;
        }

        /// <summary>
        /// Static initializers run in textual order, so an element built from another field with
        /// PropCreate or KeyCreate must stay below that field, or the call is made on null and type
        /// initialization fails.
        /// </summary>
        public static readonly UploadConfiguration UseMsgSubjectAsName = Create("UseMsgSubjectAsName").Cache();
        public static readonly UploadConfiguration DisableOfflineMsgUpload = Create("DisableOfflineMsgUpload");
        /// <summary>
        /// int.MaxValue as the default means no practical cap applies until the setting is given a
        /// value.
        /// </summary>
        public static readonly UploadConfiguration MaxUploadItems = Create("MaxUploadItems", int.MaxValue);
        public static readonly UploadConfiguration MarkUploadedMessage = Create("MarkUploadedMessage", true).Cache();
        public static readonly UploadConfiguration SetCategoryOnUploadedMessage = Create("SetCategoryOnUploadedMessage", true).Cache();
        public static readonly UploadConfiguration SetIconOnUploadedMessage = Create("SetIconOnUploadedMessage", true).Cache();
        /// <summary>
        /// A child property of SetIconOnUploadedMessage with 100 as its default, so it relies on
        /// the field above being initialized first.
        /// </summary>
        public static readonly UploadConfiguration SetIconOnUploadedMessageTimeout = SetIconOnUploadedMessage.PropCreate("Timeout", 100).Cache();
        public static readonly UploadConfiguration PreferDocumentIDs = Create("PreferDocumentIDs").Cache();
        public static readonly UploadConfiguration AutoPDFSave = Create("AutoPDFSave").Cache();
        public static readonly UploadConfiguration AutoAttachmentSave = Create("AutoAttachmentSave").Cache();
        public static readonly UploadConfiguration UploadEmptyFolders = Create("UploadEmptyFolders", true).Cache();
        public static readonly UploadConfiguration RefreshNewDocumentBeforeCheckIn = Create("RefreshNewDocumentBeforeCheckIn").Cache();

        public static readonly UploadConfiguration UseSearchUploadPicker = Create("UseSearchUploadPicker");
        public static readonly UploadConfiguration UseSearchUploadPickerCustomScope = UseSearchUploadPicker.PropCreate("CustomScope").Cache();
        public static readonly UploadConfiguration CustomScopeDisplayName = UseSearchUploadPicker.PropCreate("CustomScopeDisplayName").TrackUsageOnly();
        public static readonly UploadConfiguration DefaultContentType = Create("DefaultContentType").TrackUsageOnly();
        public static readonly UploadConfiguration DefaultContentTypeEmail = DefaultContentType.KeyCreate("Email", "Email|E-mail");

        public static readonly UploadConfiguration EditPropertiesByUpload = Create("EditPropertiesByUpload", true);

        public static readonly UploadConfiguration RetentionLabel = Create("RetentionLabel");
        /// <summary>
        /// RetentionLabel has one child built with KeyCreate and two built with PropCreate.
        /// </summary>
        public static readonly UploadConfiguration RetentionLabelPolicy = RetentionLabel.KeyCreate("Policy");
        public static readonly UploadConfiguration RetentionLabelInHeader = RetentionLabel.PropCreate("InHeader");
        public static readonly UploadConfiguration RetentionLabelFiltered = RetentionLabel.PropCreate("Filtered");

        public static readonly UploadConfiguration SMIMEBehavior = Create("SMIMEBehavior");

        public static readonly UploadConfiguration SetMultipleValuesText = Create("SetMultipleValuesText").TrackUsageOnly();
    }

    /// <summary>
    /// Wraps the SMIMEBehavior setting as one of the three named instances below.
    /// </summary>
    public class SmimeBehaviorEnum : BaseHarmonyEnum<SmimeBehaviorEnum>
    {
        public static SmimeBehaviorEnum SmimeAskBehavior = new SmimeBehaviorEnum("Ask");
        public static SmimeBehaviorEnum SmimeEncryptedBehavior = new SmimeBehaviorEnum("Encrypted");
        public static SmimeBehaviorEnum SmimeUnencryptedBehavior = new SmimeBehaviorEnum("Unencrypted");

        public SmimeBehaviorEnum(string name) : base(name)
        {
        }
        
        public static SmimeBehaviorEnum FromSettings()
        {
            // Falls back to Ask whenever FromString returns null for the stored text.
            return FromString(UploadConfiguration.SMIMEBehavior.getValue()) ?? SmimeAskBehavior;
        }

        /// <summary>
        /// Round-trips with FromSettings only as long as FromString accepts the text that ToString
        /// produces.
        /// </summary>
        public void ToSettings()
        {
            UploadConfiguration.SMIMEBehavior.setValue(this.ToString());
        }
    }

    /*
     * Settings from the Daltedor key
     */
    class DaltedorReader : IValueProvider
    {
        private const string DaltedorPath = "Software\\Daltedor";

        protected readonly ISettingsProvider Provider;
        protected readonly string Key, PropName;

        /// <summary>
        /// The root is appended under Software\Daltedor. Subclasses add their own segment, for
        /// example Harmony\Sidebar.
        /// </summary>
        protected DaltedorReader(string root, string key, string propName)
        {
            // The provider path is Software\Daltedor\ plus root, for example
            // Software\Daltedor\Harmony\Sidebar for SidebarReader. The hex literal is above
            // int.MaxValue, so unchecked is required to convert it to the negative int that
            // createProvider takes.
            Provider = BaseConfigurationElement.MainProvider.createProvider(
			        unchecked((int)0x80000006),
                    DaltedorPath + "\\" + root);

            Key = key;
            PropName = propName;
        }

        public virtual string GetValue()
        {
            // Returns null when no provider was created. With a PropName it reads that property of
            // Key; otherwise it reads Key's own value.
            return Provider != null ? ((PropName != null) ? Provider.getProperty(Key, PropName) : Provider.getValue(Key)) : null;
        }
    }

    class HarmonyReader : DaltedorReader
    {
        protected HarmonyReader(string root, string key, string propName) : base ("Harmony\\" + root, key, propName) {}
    }

    class SidebarReader : HarmonyReader
    {
        /// <summary>
        /// Both instances read the SidebarMode property of their key, Explorer or Inspector, under
        /// Harmony\Sidebar.
        /// </summary>
        internal static readonly SidebarReader Explorer = new SidebarReader("Explorer"), Inspector = new SidebarReader("Inspector");

        protected SidebarReader(string key) : base("Sidebar", key, "SidebarMode") {}

        public override string GetValue()
        {
            var raw = base.GetValue();
            if (raw != null)
            {
                // The match ignores case, so "Collapsed" gives "2". Any other text falls through
                // to null, as does a missing value.
                switch (raw.ToLowerInvariant())
                {
                    case "closed": return "0";
                    case "normal": return "1";
                    case "collapsed": return "2";
                }
            }

            return null;
        }
    }

    class PrefsReader : DaltedorReader
    {
        internal static readonly PrefsReader HideSaveMessageButton = new PrefsReader("HideSaveMessageButton");
        internal static readonly PrefsReader ReplaceAttachmentsWithLinks = new PrefsReader("ReplaceAttachmentsWithLinks");

        /// <summary>
        /// A null propName makes the base read the plain value of key under
        /// Software\Daltedor\Prefs.
        /// </summary>
        protected PrefsReader(string key) : base("Prefs", key, null) {}

        public override string GetValue()
        {
            bool raw, ret = true;
            // Works on the text from GetRelevantValue, for example "True" gives "1", "false" gives
            // "0", and "yes" or null fails TryParse and gives null.
            return bool.TryParse(GetRelevantValue(), out raw) ? (raw == ret ? "1" : (raw == !ret ? "0" : null)) : null;
        }

        /// <summary>
        /// Subclasses override this to change where the text comes from while keeping the
        /// bool-to-"1"/"0" conversion in GetValue.
        /// </summary>
        protected virtual string GetRelevantValue()
        {
            return base.GetValue();
        }
    }

    class ProvisionedReader : PrefsReader
    {
        internal static readonly ProvisionedReader HideSaveMessageButton = new ProvisionedReader("HideSaveMessageButton");
        internal static readonly ProvisionedReader ReplaceAttachmentsWithLinks = new ProvisionedReader("ReplaceAttachmentsWithLinks");

        protected ProvisionedReader(string key) : base(key) {}

        protected override string GetRelevantValue()
        {
            // A provider that is not an IMergedSettingsProvider yields null here, so GetValue then
            // returns null too.
            return Provider is IMergedSettingsProvider ? ((IMergedSettingsProvider)Provider).getProvisionedValue(Key) : null;
        }
    }

    class ProvisionedReadOnlyReader : ProvisionedReader
    {
        internal static readonly ProvisionedReadOnlyReader HideSaveMessageButton = new ProvisionedReadOnlyReader("HideSaveMessageButton");
        internal static readonly ProvisionedReadOnlyReader ReplaceAttachmentsWithLinks = new ProvisionedReadOnlyReader("ReplaceAttachmentsWithLinks");

        /// <summary>
        /// The constructor is private, so only the two static instances exist.
        /// </summary>
        private ProvisionedReadOnlyReader(string key) : base(key) {}

        public override string GetValue()
        {
            // base.GetValue runs PrefsReader's conversion on the provisioned text. A parsable
            // provisioned bool gives "1" when that key is provisioned read-only and "0" otherwise,
            // whatever the bool itself says; absent or unparsable text gives null.
            return base.GetValue() != null ? (Provider is IMergedSettingsProvider && ((IMergedSettingsProvider)Provider).isProvisionedReadOnly(Key) ? "1" : "0") : null;
        }
    }
}
