/*
 * Holds the mail-integration settings as one shared instance, built by the static constructor.
 * Values come from two places: a settings provider, read through base-class helpers, and a
 * separate store where some flags and legacy values are kept as base64-encoded serialized objects.
 * At class load, a "Yes" attachment preference is first copied into the settings provider. The
 * constructor then upgrades the header mapping list, loads the stored flags and, if asked,
 * migrates legacy attachment and path values. Flag changes stay in memory until
 * saveMailIntegrationConfiguration writes them back and notifies listeners.
 */
using System;
using System.IO;
using com.daltedor.common.patterns;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.mail.extensions;
using com.daltedor.utils;
using java.io;
using java.lang;
using java.util.logging;
using org.eclipse.ui.services;
using Boolean = java.lang.Boolean;
using Exception = System.Exception;
using File = java.io.File;
using IOException = java.io.IOException;
using IDisposable = org.eclipse.ui.services.IDisposable;
using Level = java.util.logging.Level;
using Object = System.Object;
using OutputStream = java.io.OutputStream;
using String = System.String;
using Comparator = java.util.Comparator;

namespace com.daltedor.sharepoint.sidebar.mail
{
    public class MailIntegrationConfiguration : ProvisionedItem
    {
        /// <summary>
        /// Marker for "no value", returned by getAttachmentsActionFromPreferenceStore and
        /// getIntFromString. It is kept apart from the three action codes 0, 1 and 2.
        /// </summary>
        private const int NOTSET = -1;

        /// <summary>
        /// Each attachment action has an int code and a string form. The string form is what gets
        /// stored under AttachmentsActionKey, and getStringFromInt and getIntFromString convert
        /// between the two.
        /// </summary>
        public const int ATTACHMENTES_ASK_TO_REPLACE = 1;
        public const String ATTACHMENTES_ASK_TO_REPLACE_STR = "ATTACHMENTES_ASK_TO_REPLACE";

        public const int ATTACHMENTES_DO_NOT_REPLACE = 0;
        public const String ATTACHMENTES_DO_NOT_REPLACE_STR = "ATTACHMENTES_DO_NOT_REPLACE";

        public const int ATTACHMENTES_REPLACE_AUTO = 2;
        public const String ATTACHMENTES_REPLACE_AUTO_STR = "ATTACHMENTES_REPLACE_AUTO";

        private static readonly Logger Log = Logger.getLogger(typeof(MailIntegrationConfiguration).FullName);
        /// <summary>
        /// Assigned once in the static constructor and returned by getMailIntegrationConfiguration.
        /// </summary>
        private static readonly MailIntegrationConfiguration config;
        /// <summary>
        /// Used as a key both in the preference store, where only "Yes" counts, and in the settings
        /// provider, where it holds an action's string form.
        /// </summary>
        private const String AttachmentsActionKey = "PromptToReplaceAttachmentsWithLinks";

        private const String AttchmentActionUsableKey = "AttchmentActionUsableKey";
        private const String DefaultAttachmentsPath = "DefaultAttachmentsPath";
        private const String DefaultMailPath = "DefaultMailPath";
        private const String DontWarnCheckedOutAttachmentsKey = "DontWarnCheckedOutAttachmentsKey";
        private const String LocationsEnabledKey = "LocationsEnabledKey";
        private const String MailHeaderMappingList = "MailHeaderMappingList";
        private const String MappingKey = "MappingKey";
        private const String MailPrefixesKey = "EmailPrefixes";
        private const String ExposeBccKey = "ExposeBcc";
        private const String AddCategoriesKey = "AddCategories";
        private const String AddMetadataKey = "AddMetadata";
        private const String UploadRestrictedItemsKey = "UploadRestrictedItems";

        /// <summary>
        /// Default comma-separated prefix list, written to the settings the first time
        /// getMailPrefixes finds no value.
        /// </summary>
        private const String InternalMailPrefixes = "RE:,FW:,FWD:,FYI:,VS:,VL:,AW:,WG:,SV:,FS:,VB:,TR:";

        /// <summary>
        /// These three flags are filled by loadConfiguration from the serialized store and written
        /// back by saveConfiguration.
        /// </summary>
        private bool _areLocationsEnabled;
        private ProvisionedFavorite _defaultAttachmentsPath;
        private ProvisionedFavorite _defaultMailPath;
        private bool _dontWarnCheckedOutAttachments;
        private bool _isAttachmentActionUsable;
        private ListenerContainer _listeners;
        private ProvisionedMailHeaderMappingList _mappingList;

        private EmailConfiguration _emailConfig;

        public static MailIntegrationConfiguration getMailIntegrationConfiguration()
        {
            return config;
        }

        public virtual bool getExposeBcc()
        {
            return getBooleanValue(ExposeBccKey, false);
        }

        public virtual bool getAddMetadata()
        {
            return getBooleanValue(AddMetadataKey, false);
        }

        /// <summary>
        /// Returns null rather than an invalid favorite, so callers must handle null.
        /// </summary>
        public virtual IFavorite getDefaultAttachmentsPath()
        {
            return !_defaultAttachmentsPath.isValid() ? null : _defaultAttachmentsPath;
        }

        public virtual IFavorite getDefaultMailPath()
        {
            return !_defaultMailPath.isValid() ? null : _defaultMailPath;
        }

        public virtual String getMailPrefixes()
        {
            // A null value means nothing is stored yet, so the default is saved and later calls
            // read the stored value. An empty string is returned as it is.
            String mailPrefixString = getValue(MailPrefixesKey);
            if (mailPrefixString == null) {
                setValue(MailPrefixesKey, InternalMailPrefixes);
                return InternalMailPrefixes;
            } else
              return mailPrefixString;
        }

        /// <summary>
        /// Only "Yes", in any case, gives ASK_TO_REPLACE; null or any other text gives NOTSET. So
        /// the preference store can force asking but can never select another action.
        /// </summary>
        private static int getAttachmentsActionFromPreferenceStore()
        {
            String pref = com.daltedor.sharepoint.sidebar.Activator.getStoreProperty(AttachmentsActionKey);
            if (!java.lang.String.instancehelper_equalsIgnoreCase("Yes", pref))
                return -1;

            return ATTACHMENTES_ASK_TO_REPLACE;
        }

        private static String getStringFromInt(int value)
        {
            switch (value)
            {
                case ATTACHMENTES_DO_NOT_REPLACE:
                    return ATTACHMENTES_DO_NOT_REPLACE_STR;

                case ATTACHMENTES_ASK_TO_REPLACE:
                    return ATTACHMENTES_ASK_TO_REPLACE_STR;

                case ATTACHMENTES_REPLACE_AUTO:
                    return ATTACHMENTES_REPLACE_AUTO_STR;
            }
            // Unknown codes become an empty string, which getIntFromString reads back as NOTSET
            // and getAttachmentsAction then treats as DO_NOT_REPLACE.
            return "";
        }

        private MailIntegrationConfiguration(com.daltedor.settings.ISettingsProvider settings)
            : base(settings, "")
        {
            // The order matters: the mapping list is upgraded first, and loadConfiguration must
            // run before the legacy upgrade, because upgrade calls isAttachmentsActionReadOnly,
            // which depends on _isAttachmentActionUsable.
            _emailConfig = new EmailConfiguration(settings);

            _listeners = new ListenerContainer(typeof(ConfigChangeListener));
            _defaultMailPath = new ProvisionedFavorite(settings, DefaultMailPath);
            _defaultAttachmentsPath = new ProvisionedFavorite(settings, DefaultAttachmentsPath);
            _mappingList = new ProvisionedMailHeaderMappingList(settings, MailHeaderMappingList);

            if (_mappingList.isCallUpgrade())
            {
                // A legacy mapping stored under MappingKey is passed to the list upgrade; a
                // missing value or one of another type passes null.
                Object mapping = loadObject(MappingKey);
                _mappingList.upgrade(mapping is MailHeaderMappingList ? (MailHeaderMappingList)mapping : null);
            }

            loadConfiguration();

            if (com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().isCallUpgrade())
            {
                // Legacy values are read from the store under their old keys, and each becomes
                // null if it is missing or of the wrong type.
                Object attachmentObject = loadObject("AttachmentActtionKey");
                java.lang.Integer attachmentAction = attachmentObject is java.lang.Integer ? (java.lang.Integer)attachmentObject : null;

                attachmentObject = loadObject("AttachmentPathKey");
                com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultAttachmentsPath = attachmentObject is com.daltedor.sharepoint.sidebar.favorites.IFavorite ? (com.daltedor.sharepoint.sidebar.favorites.IFavorite)attachmentObject : null;

                attachmentObject = loadObject("MailPathKey");
                com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultMailPath = attachmentObject is com.daltedor.sharepoint.sidebar.favorites.IFavorite ? (com.daltedor.sharepoint.sidebar.favorites.IFavorite)attachmentObject : null;

                upgrade(attachmentAction, defaultAttachmentsPath, defaultMailPath);
            }
        }

        /// <summary>
        /// Returns null when the key is missing or empty, and also on any decode or deserialization
        /// failure, which is logged. When the stream had to remap old class names, the object is
        /// saved again under the same key, so later loads find the current class names.
        /// </summary>
        private static Object loadObject(String key)
        {
            String s = com.daltedor.sharepoint.sidebar.Activator.getStoreProperty(key);
            if (com.daltedor.common.JTextUtil.IsNullOrEmpty(s))
            {
                return null;
            }

            // One-element array that lets LegacyMappingInputStream report back whether it resolved
            // an old class name.
            bool[] b = new bool[] { false };
            try
            {
                var bytes = fromBase64String(s);

                var ois = new LegacyMappingInputStream(new ByteArrayInputStream(bytes), b);
                Object loaded = ois.readObject();

                if (b[0])
                {
                    saveObject(key, loaded);
                }

                return loaded;
            }
            catch (Exception exc)
            {
                Log.log(Level.SEVERE, "Loading " + key + " failed.", exc);
            }

            return null;
        }

        static MailIntegrationConfiguration()
        {
            var ss = com.daltedor.common.Activator.getSettingsProvider();

            // If the preference store holds "Yes" and the key is writable, the settings receive
            // "ATTACHMENTES_ASK_TO_REPLACE" before the instance is built.
            int attachmentsActionFromPreferenceStore = getAttachmentsActionFromPreferenceStore();
            if (attachmentsActionFromPreferenceStore != NOTSET && !ss.isReadOnly(AttachmentsActionKey))
            {
                ss.setValue(AttachmentsActionKey, getStringFromInt(attachmentsActionFromPreferenceStore));
            }

            config = new MailIntegrationConfiguration(ss);
        }

        private void loadConfiguration()
        {
            Object v = loadObject(DontWarnCheckedOutAttachmentsKey);
            Boolean dw = v is Boolean ? (Boolean)v : null;

            _dontWarnCheckedOutAttachments = dw == null ? false : dw.booleanValue();

            // Setting LocationsEnabledKey in the settings provider forces both flags below to
            // true. For example, a stored false with the setting true gives true, while no stored
            // value and no setting gives false.
            bool enabledByProperty = getBooleanValue(LocationsEnabledKey, false);

            v = loadObject(LocationsEnabledKey);
            Boolean el = v is Boolean ? (Boolean)v : null;

            _areLocationsEnabled = (el == null || !el.booleanValue()) && !enabledByProperty ? false : true;

            v = loadObject(AttchmentActionUsableKey);
            Boolean ac = v is Boolean ? (Boolean)v : null;

            _isAttachmentActionUsable = (ac == null || !ac.booleanValue()) && !enabledByProperty ? false : true;
        }

        /// <summary>
        /// Each legacy value is applied only when it is non-null and its target is not read-only,
        /// and the base-class upgrade runs afterwards in every case.
        /// </summary>
        private void upgrade(java.lang.Integer attachmentAction, com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultAttachmentsPath, com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultMailPath)
        {
            if (attachmentAction != null && !isAttachmentsActionReadOnly())
            {
                setAttachmentsAction(attachmentAction.intValue());
            }

            if (defaultAttachmentsPath != null && !isDefaultAttachmentsPathReadOnly())
            {
                setDefaultAttachmentsPath(defaultAttachmentsPath);
            }

            if (defaultMailPath != null)
            {
                if (!isDefaultMailPathReadOnly())
                {
                    setDefaultMailPath(defaultMailPath);
                }
            }

            upgrade();
        }

        /// <summary>
        /// Also accepts "false" as DO_NOT_REPLACE and "true" as ASK_TO_REPLACE, ignoring case. Null
        /// or any other text gives NOTSET.
        /// </summary>
        private static int getIntFromString(String value)
        {
            if (java.lang.String.instancehelper_equalsIgnoreCase(ATTACHMENTES_DO_NOT_REPLACE_STR, value) || java.lang.String.instancehelper_equalsIgnoreCase(Boolean.FALSE.toString(), value))
            {
                return ATTACHMENTES_DO_NOT_REPLACE;
            }
            if (java.lang.String.instancehelper_equalsIgnoreCase(ATTACHMENTES_ASK_TO_REPLACE_STR, value) || java.lang.String.instancehelper_equalsIgnoreCase(Boolean.TRUE.toString(), value))
            {
                return ATTACHMENTES_ASK_TO_REPLACE;
            }
            if (java.lang.String.instancehelper_equalsIgnoreCase(ATTACHMENTES_REPLACE_AUTO_STR, value))
            {
                return ATTACHMENTES_REPLACE_AUTO;
            }
            return NOTSET;
        }

        public virtual bool areLocationsEnabled()
        {
            // Also requires the "EnableEMailLocations" setting, which counts as true when absent.
            return _areLocationsEnabled && getBooleanValue("EnableEMailLocations", true);
        }

        private void saveConfiguration()
        {
            // Each flag is stored as a serialized Boolean. Listeners are notified only after all
            // three are written.
            saveObject(DontWarnCheckedOutAttachmentsKey, Boolean.valueOf(_dontWarnCheckedOutAttachments));
            saveObject(LocationsEnabledKey, Boolean.valueOf(_areLocationsEnabled));
            saveObject(AttchmentActionUsableKey, Boolean.valueOf(_isAttachmentActionUsable));
            fireConfigChanged();
        }

        public virtual ProvisionedMailHeaderMappingList getMailHeaderMappingList()
        {
            return _mappingList;
        }

        private static void saveObject(String key, Object obj)
        {
            var buff = new ByteArrayOutputStream();
            try
            {
                // On a serialization failure the error is logged and rethrown as a
                // RuntimeException, and nothing is written to the store.
                new ObjectOutputStream(buff).writeObject(obj);
            }

            catch (IOException ex)
            {
                Log.log(Level.SEVERE, "Saving " + key + " failed.", ex);
                throw new RuntimeException("Serialization failed", ex);
            }
            var bytes = buff.toByteArray();
            com.daltedor.sharepoint.sidebar.Activator.saveStoreProperty(key, toBase64String(bytes));
        }

        /// <summary>
        /// The notification always carries the header mapping list, even when only the flags
        /// changed.
        /// </summary>
        private void fireConfigChanged()
        {
            ((ConfigChangeListener)_listeners.getPublisher()).mappingChanged(getMailHeaderMappingList());
        }

        public virtual bool isAttachmentsActionReadOnly()
        {
            // Writable only when all three hold: the action is usable, the preference store has
            // not forced a value, and the settings key is not read-only.
            return !(_isAttachmentActionUsable && getAttachmentsActionFromPreferenceStore() == NOTSET && !isReadOnly(AttachmentsActionKey));
        }

        public virtual void setAttachmentsAction(int value)
        {
            setValue(AttachmentsActionKey, getStringFromInt(value));
        }

        public virtual bool isDefaultAttachmentsPathReadOnly()
        {
            return _defaultAttachmentsPath.isReadOnly();
        }

        /// <summary>
        /// The old favorite is deleted first, so passing null simply clears the default.
        /// </summary>
        public virtual void setDefaultAttachmentsPath(com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite)
        {
            _defaultAttachmentsPath.delete();

            if (favorite != null)
                _defaultAttachmentsPath.upgrade(favorite);
        }

        public virtual bool isDefaultMailPathReadOnly()
        {
            return _defaultMailPath.isReadOnly();
        }

        /// <summary>
        /// Works like setDefaultAttachmentsPath: delete first, and a null favorite leaves the path
        /// cleared.
        /// </summary>
        public virtual void setDefaultMailPath(com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite)
        {
            _defaultMailPath.delete();
            if (favorite != null)
                _defaultMailPath.upgrade(favorite);
        }

        private static byte[] fromBase64String(String s)
        {
            return Utils.fromBase64(s);
        }

        private static String toBase64String(byte[] a)
        {
            return Utils.toBase64(a);
        }

        public virtual bool getUploadRestrictedItems()
        {
            var prop = getProvisionedValue(UploadRestrictedItemsKey);
            // Boolean.valueOf gives true only for "true" in any case. Null or any other text gives
            // false.
            return Boolean.valueOf(prop).booleanValue();
        }

        public virtual bool getAddCategories()
        {
            return getBooleanValue(AddCategoriesKey, false);
        }

        /// <summary>
        /// Changes only the in-memory flag; saveMailIntegrationConfiguration persists it.
        /// </summary>
        public virtual void enableLocations()
        {
            _areLocationsEnabled = true;
        }

        /// <summary>
        /// The result is resolved in layers. If the action is not usable, the result is
        /// DO_NOT_REPLACE. Otherwise a "Yes" preference gives ASK_TO_REPLACE; failing that, the
        /// settings string is parsed. For example, a setting of "TRUE" gives 1 and unknown text
        /// gives 0.
        /// </summary>
        public virtual int getAttachmentsAction()
        {
            if (!_isAttachmentActionUsable)
            {
                return ATTACHMENTES_DO_NOT_REPLACE;
            }

            int action = getAttachmentsActionFromPreferenceStore();
            if (action == NOTSET)
            {
                String actionStr = getValue(AttachmentsActionKey);
                action = getIntFromString(actionStr);
            }

            return action != NOTSET ? action : ATTACHMENTES_DO_NOT_REPLACE;
        }

        /// <summary>
        /// The new value takes effect only while locations are enabled, and the method returns the
        /// previous value. For example, passing true while areLocationsEnabled() is false stores
        /// false and returns the old flag.
        /// </summary>
        public virtual bool setAttachmentActionUsable(bool value)
        {
            var prev = _isAttachmentActionUsable;
            _isAttachmentActionUsable = value && areLocationsEnabled();
            return prev;
        }

        public virtual bool getWarnAboutCheckedOutAttachments()
        {
            return !_dontWarnCheckedOutAttachments;
        }

        /// <summary>
        /// The flag is stored inverted, so passing true clears _dontWarnCheckedOutAttachments.
        /// </summary>
        public virtual void setWarnAboutCheckedOutAttachments(bool val)
        {
            _dontWarnCheckedOutAttachments = !val;
        }

        public virtual IDisposable addListener(ConfigChangeListener l)
        {
            return _listeners.addListener(l);
        }

        /// <summary>
        /// Only the attachments action is reported here as a provisioning key.
        /// </summary>
        public static String[] getProvisioningKeys()
        {
            return new String[] { AttachmentsActionKey };
        }

        /// <summary>
        /// Persists the given instance's flags and notifies its listeners.
        /// </summary>
        public static void saveMailIntegrationConfiguration(MailIntegrationConfiguration config)
        {
            config.saveConfiguration();
        }

        /// <summary>
        /// An object stream that maps the two old internal class names onto the current
        /// MailHeaderMapping types and records that it did so. All other classes use the default
        /// resolution.
        /// </summary>
        sealed internal class LegacyMappingInputStream : ObjectInputStream
        {
            internal readonly string OldMailHeaderMapping = "com.daltedor.sharepoint.sidebar.mail.internal.MailHeaderMapping";
            internal readonly string OldMailHeaderMappingList = "com.daltedor.sharepoint.sidebar.mail.internal.MailHeaderMappingList";
            /// <summary>
            /// The array is shared with loadObject. Setting element 0 tells the caller to save the
            /// object again in its current form.
            /// </summary>
            private bool[] isOldVersion;
            public LegacyMappingInputStream(InputStream input, bool[] barr) : base(input) {
                isOldVersion = barr;
            }
            private java.lang.Class setOldVersionAndReturn(java.lang.Class cls) {
                isOldVersion[0] = true;
                return cls;
            }
            protected override Class resolveClass(java.io.ObjectStreamClass desc) {
                if (java.lang.String.instancehelper_equals(desc.getName(), this.OldMailHeaderMapping))
                {
                    return setOldVersionAndReturn(typeof(MailHeaderMapping));
                }
                if (java.lang.String.instancehelper_equals(desc.getName(), this.OldMailHeaderMappingList))
                {
                    return setOldVersionAndReturn(typeof(MailHeaderMappingList));
                }
                return base.resolveClass(desc);
            }
        }
    }
}
