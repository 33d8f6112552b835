/*
 * Holds the connection and display settings for one sidebar site: URL, credentials, authentication
 * mode, provisioning locks, preview status and a bag of capability properties. Static factories
 * and private constructors build user-created, provisioned, synced, temporary (derived from a base
 * config) and offline configurations, and two copy constructors back clone. Credentials arrive
 * either as legacy encrypted fields, which decryptPassword turns into _transientPassowrd and then
 * clears, or through setters that drop the legacy connection string. initPropertiesFromSite copies
 * capability flags from a connected ContentSite into the property bag once, until a credential or
 * URL change clears the guard. Java-style writeObject/readObject append the property bag after the
 * default fields, using _propsCount to know how many pairs follow.
 */
using System;
using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.sharepoint.sidebar.provisioning;
using com.daltedor.common;
using java.io;
using java.util.logging;
using java.net;
using com.daltedor.utils;
using com.daltedor.settings;
using java.lang;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.services;
using com.daltedor.configurations;
using String = System.String;

namespace com.daltedor.sharepoint.sidebar.extensions
{
    [SerializableAttribute()]
    public partial class SiteConfiguration : java.lang.Object, Serializable.__Interface, ISiteConfiguration, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// One logger shared by every instance; decryptPassword and verifyNoPasswords report legacy
        /// credential fields at severe level, and setProvisionedAccount and initPropertiesFromSite
        /// trace at fine level.
        /// </summary>
        private static Logger Log = Logger.getLogger(typeof(SiteConfiguration).FullName);

        /// <summary>
        /// Written into every serialized stream and checked when reading; changing it makes streams
        /// written with the current value fail to deserialize.
        /// </summary>
        private const long serialVersionUID = 0L;
        
        #region Data Members

        /// <summary>
        /// A new GUID in most constructors, base id plus "newSite" plus a timestamp for derived
        /// configs, and the fixed "OFFLINE_SITE_CONFIG" for offline roots; clones keep it
        /// unchanged.
        /// </summary>
        private String _uniqueIdentifier;

	    /// <summary>
	    /// Soft-delete marker, set only by remove(); isRemoved reports it together with the hidden
	    /// flag.
	    /// </summary>
	    private bool _deleted;
	    private bool _notSync;
	    /// <summary>
	    /// True for provisioned accounts unless the provisioning data says otherwise;
	    /// setProvisionedAccount(null) clears it.
	    /// </summary>
	    private bool _isReadOnly;
	    /// <summary>
	    /// Both the live value and its provisioned lock are set together in setProvisionedFlags.
	    /// </summary>
	    private bool _isDefaultSearchSite;
        /// <summary>
        /// Excluded from serialization, so a deserialized instance reports false until it is set
        /// again.
        /// </summary>
        [System.NonSerialized]
        private bool _defaultSocialServer;
	    /// <summary>
	    /// Live value; its provisioned lock is _readOnlyProvisionedSubSitesHidden.
	    /// </summary>
	    private bool _subSitesHidden;
	    /// <summary>
	    /// setFriendlyName keeps this non-null and at most 255 characters; the copy and derived
	    /// constructors assign it directly without that cut.
	    /// </summary>
	    private String _friendlyName;
        // Legacy encrypted connection string
        // Credentials from this property OVERRIDE other settings
        private String _connectionString;

        // extracted to properties from _connectionString, should be clear after calling resetConnectionString()
        // Url of the server
        private String _url;

        // Integrated security
        private bool _integratedSecurity;
        /// <summary>
        /// Lock flag meaning the integrated-security choice came from provisioning; not serialized,
        /// so it reads false after deserialization.
        /// </summary>
        [System.NonSerialized]
        private bool _readOnlyProvisionedIntegratedSecurity;

        // browser authentication
        private bool _browserAuthentication;
        /// <summary>
        /// Set together with _browserAuthentication in setProvisionedFlags, only when the
        /// provisioned authentication is BROWSER.
        /// </summary>
        [System.NonSerialized]
        private bool _readOnlyProvisionedBrowserAuthentication;

        // UserName to use when logging in
        private String _userName;

        // Only use this password for login. Transient only. We never store a password in plaintext.
        [System.NonSerialized]
        private String _transientPassowrd;

        // Indicates if this item is defined in sites.xml file
        private bool _isProvisionedAccount;

        // Indicates if settings where provisioned
        [System.NonSerialized]
        private bool _isSettingsProvisioned;

        // The original ServerType entered in SiteConfiguration
        private String _serverType;

        // Indicates if this SiteConfiguration is a "MySite" (aka OneDrive for Business) site
        // Should only be set for legacy SharePoint User Profile OneDrive for Business sites
        [System.NonSerialized]
        private bool _isMySite;

        // Indicates that SOCIAL SERVER is extended server
        bool _isExtendedSocialServer;

        // Indicates that SOCIAL SERVER is disables e-mail integration
        bool _isEmailHidden;

        // Indicated that the SiteConfiguration in the registry needs update
        [System.NonSerialized]
        private bool _isModified;

        /// <summary>
        /// Feeds isRemoved and isForceRemoved, so hiding a site makes it count as removed.
        /// </summary>
        private bool _isHidden;
        /// <summary>
        /// Lock flag for _isHidden; set from the resolved hidden value passed to
        /// setProvisionedFlags.
        /// </summary>
        [System.NonSerialized]
        private bool _readOnlyProvisionedHidden;

        // URL of corresponding social networking server
        private String _socialNetworkingServer;

        // Should show sub sites
        [System.NonSerialized]
        private bool _readOnlyProvisionedSubSitesHidden;

        // Has check been performed for corresponding social networking server
        private bool _checkedForSocialServer;

        // Is site the default social server
        [System.NonSerialized]
        private bool _defaultSocialServer_provisionedReadOnly;

        // Is site the default search site
        [System.NonSerialized]
        private bool _readOnlyProvisionedDefaultSearchSite;

        // Should files be opened in browser
        private bool _openInWebApps;

        // Should files be opened in browser
        [System.NonSerialized]
        private bool _readOnlyProvisionedOpenInWebApps;

        // Supports preview?
        private ISiteConfiguration.ePreviewStatus _supportsPreview = ISiteConfiguration.ePreviewStatus.Default;

        // Supports preview could be provisioned?
        [System.NonSerialized]
        private bool _readOnlyProvisionedSupportsPreview;

        // indicates if this config was synced from some other source and to what
        private SyncOrigin _syncOrigin;

        // indicates that provisioning settings where changed for this site
        [System.NonSerialized]
        private bool _isPrioritized;

        // Indicates if this SiteConfiguration was synched from what provisioning source
        private SyncOrigin _provisioningOrigin;

        // indicates if the password must not be saved
        private bool _doNotSavePassword = false;
        /// <summary>
        /// Stored inverted: the default false makes askForPassword return true.
        /// </summary>
        [System.NonSerialized]
        private bool _dontAskForPassword = false;

        // indicates that password was cleared after authentication error (401)
        [System.NonSerialized]
        private bool _passwordClearedAfter401 = false;
        
        // additional site properties
        [System.NonSerialized]
        PropertyBag _props = new PropertyBag();

        // POJO serialization helpers
        int _propsCount = 0;
        
        /// <summary>
        /// Stored inverted: isResolved returns its negation, and setResolved (called at the end of
        /// initPropertiesFromSite) clears it.
        /// </summary>
        private bool _notResolved;

        // optional default PMP application page for provisioning purposes
        private String _defaultApplicationPage;
        /// <summary>
        /// No constructor sets it from arguments; it changes only through copies and
        /// setReadOnlyDefaultApplicationPage.
        /// </summary>
        [System.NonSerialized]
        private bool _readOnlyProvisionedDefaultApplicationPage;

        // keeping data around for _transientPassowrd decryption
        private String _dpapi_password;
        /// <summary>
        /// Legacy encrypted password; decryptPassword reads it only when neither a connection
        /// string nor _dpapi_password is present, and verifyNoPasswords and setPassword null it.
        /// </summary>
        private String _password;

        // Object detailing what provisioning store was used to provision this site
        [System.NonSerialized]
        private IProvisioningSource _provisioningSource;
        
        // whether the properties (isExtendedSocialServer and isEmailHidden) were already initialized
        [System.NonSerialized]
        private bool _arePropertiesInitialized = false;

        // Shared client certificate
        private String _clientCertificateId;
        /// <summary>
        /// True when setProvisionedFlags received a non-empty certificate id, marking that id as
        /// locked by provisioning.
        /// </summary>
        [System.NonSerialized]
        private bool _readOnlyProvisionedClientCertificateId;

        // Holds the base configuration (i.e. the configuration, which served as the base for ADAL bridge created temporary SiteConfiguration)
        [System.NonSerialized]
        private ISiteConfiguration _baseConfiguration;

        #endregion

        #region Factories

        /// <summary>
        /// The cast means config must be a SiteConfiguration; any other ISiteConfiguration
        /// implementation throws an invalid cast exception here.
        /// </summary>
        public static ISiteConfiguration createSiteConfiguration(ISiteConfiguration config, String url, String friendlyName)
        {
            return new SiteConfiguration((SiteConfiguration)config, url, friendlyName);
        }

        /// <summary>
        /// Returns null for a null config or an empty URL; otherwise uses the URL's host as the
        /// title.
        /// </summary>
        public static ISiteConfiguration createTempConfiguration(ISiteConfiguration config, String url)
        {
            if (config == null || JTextUtil.IsNullOrEmpty(url))
                return null;
            return createTempConfiguration(config, url, JFileUtil.getHost(url));
        }

        /// <summary>
        /// The null checks repeat here because this overload is also public and callable directly.
        /// </summary>
        public static ISiteConfiguration createTempConfiguration(ISiteConfiguration config, String url, String title)
        {
            if (config == null || JTextUtil.IsNullOrEmpty(url))
                return null;
            // An empty title, including an empty host from the two-argument overload, falls back
            // to shortened URL breadcrumbs limited by the ItemLengthLimit setting.
            if (JTextUtil.IsNullOrEmpty(title))
                title = Utils.getShortBreadCrumbs(ViewItem.getUrlCrumbs(null, url, false), ((BaseConfigurationElement)SidebarConfiguration.ItemLengthLimit).getInt());
            // The result gets a fresh id, this URL and title, and keeps config as its base
            // configuration.
            ISiteConfiguration siteConfig = createSiteConfiguration(config, url, title);
            // Marked as a temporary, non-personal-documents site so other code can tell it apart
            // from saved sites.
            ISiteConfiguration.Properties.IsPersonalDocumentsSite.setProperty(siteConfig, "false");
            ISiteConfiguration.Properties.IsTemporaryConfiguration.setProperty(siteConfig, "true");
            return siteConfig;
        }

        public static ISiteConfiguration createOfflineConfiguration()
        {
            ISpOfflineRegistryProvider offlineProvider = (ISpOfflineRegistryProvider)JUIUtil.getBridge(typeof(ISpOfflineRegistryProvider));
            string path = offlineProvider != null ? offlineProvider.getOfflineRootFsPath() : null;
            return !JTextUtil.notEmpty(path) ? null : new SiteConfiguration(SideBarMessages.SitesDefaultName_SharePointOffline, String.Concat("file:///", path));
        }

        /// <summary>
        /// Method that creates new Site Configuration.
        /// </summary>
        public static SiteConfiguration NewSiteConfiguration()
        {
            // No connection string, no provisioned locks and AuthenticationType.NONE;
            // setProvisionedFlags then sets both integrated and browser authentication to false,
            // so getAuthenticationType reports CUSTOM for a new site.
            var site = new SiteConfiguration(Utils.createNewGuid(), SideBarMessages.SiteConfigurationNewSite,
                                         null, false, false, false, false, false, ISiteConfiguration.ePreviewStatus.Default,
                                         AuthenticationType.NONE , null);
            // The global default is stored inverted in _doNotSavePassword by setSavePassword.
            site.setSavePassword(GlobalSitesConfiguration.getGlobalSitesConfiguration().getSavePasswordDefaultValue());
            return site;
        }

        #endregion

        /// <summary>
        /// Picks the password source in a fixed order: the argument when useApplicationSecret is
        /// true, otherwise the legacy connection string, then _dpapi_password, then _password. Only
        /// the first present source is used, and verifyNoPasswords always discards the legacy
        /// password fields afterwards. Because getSiteUrl also discards them, this must run before
        /// anything reads the URL, or the legacy password is lost.
        /// </summary>
        public virtual void decryptPassword(bool useApplicationSecret, String password)
        {
            if (useApplicationSecret)
            {
                // An empty argument yields an empty password rather than a DES decryption attempt.
                _transientPassowrd = JTextUtil.notEmpty(password) ? CryptoProviders.DES.decrypt(password) : "";
            }
            else if (_connectionString != null)
            {
                Log.severe("Upgrading site from old V1 configuration");
                // applyConnectionString nulls _connectionString and overwrites URL, integrated
                // security, user name and password from the decrypted string.
                applyConnectionString(CryptoProviders.TripleDES.decrypt(_connectionString));
            }
            else if (_dpapi_password != null)
            {
                // An empty DPAPI value is still passed to decryption, just without the upgrade log
                // entry.
                if (JTextUtil.notEmpty(_dpapi_password))
                {
                    Log.severe("Upgrading site from V3 configuration");
                }
                _transientPassowrd = CryptoProviders.DPAPI.decrypt(_dpapi_password);
            }
            else if (_password != null)
            {
                Log.severe("Upgrading site from old V2 configuration");
                _transientPassowrd = CryptoProviders.TripleDES.decrypt(_password);
            }
            // Logs leftovers only in the application-secret mode, then nulls _password and
            // _dpapi_password in every mode.
            verifyNoPasswords(useApplicationSecret);
        }
       
        /// <summary>
        /// Used by clone(); keeps the provisioned-account flag of the source.
        /// </summary>
        protected internal SiteConfiguration(SiteConfiguration config)
            : this(config, true)
        {
        }

        public String getUniqueIdentifier()
        {
            return _uniqueIdentifier;
        }

        /// <summary>
        /// Returns "" when the user chose not to save the password. Otherwise it drops the legacy
        /// connection string first, which also clears the properties-initialized guard, and
        /// DES-encrypts the in-memory password, returning "" for an empty one.
        /// </summary>
        public virtual String getEncryptedPassword()
        {
            if (_doNotSavePassword)
            {
                return "";
            }
            resetConnectionString();

            return JTextUtil.notEmpty(_transientPassowrd) ? CryptoProviders.DES.encrypt(_transientPassowrd) : "";
        }

        /// <summary>
        /// Clearing the connection string and both legacy fields keeps a later decryptPassword or
        /// connection string from overwriting this value; a new password also clears the
        /// cleared-after-401 marker.
        /// </summary>
        public virtual void setPassword(String value)
        {
            resetConnectionString();
            _dpapi_password = _password = null;
            _transientPassowrd = value;
            _passwordClearedAfter401 = false;
        }
        public virtual void setDefaultSearchSite(bool value)
        {
            _isDefaultSearchSite = value;
        }

        /// <summary>
        /// Logging depends on verify, but the two legacy password fields are nulled on every call;
        /// getSiteUrl calls this with true, so any URL read triggers it.
        /// </summary>
        public virtual void verifyNoPasswords(bool verify) {
            if (verify && _connectionString != null){
                Log.severe("Unexpected non-empty value from old V1 configuration");
            }
            if (verify && JTextUtil.notEmpty(_password)) {
                Log.severe("Unexpected non-empty value from old V2 configuration");
            }
            if (verify && JTextUtil.notEmpty(_dpapi_password))
            {
                Log.severe("Unexpected non-empty value from V3 configuration");
            }
            _dpapi_password = _password = null;
        }
        
        /// <summary>
        /// Primary constructor.
        /// </summary>
        public SiteConfiguration(
            String uniqueIdentifier,
            String friendlyName,
            String connectionString,
            bool isProvisionedAccount,
            bool provisionedSubSitesHidden,
            bool provisionedDefaultSocialServer,
            bool provisionedDefaultSearchSite,
            bool provisionedOpenInWebApps,
            ISiteConfiguration.ePreviewStatus provisionedSupportsPreview,
            AuthenticationType provisionedAuthentication,
            String clientCertificateId)
        {

            // Stored as given; the public constructor does not generate an id.
            _uniqueIdentifier = uniqueIdentifier;
            setFriendlyName(friendlyName);
            // A provisioned account starts read-only.
            _isReadOnly = _isProvisionedAccount = isProvisionedAccount;
            // A connection string overrides the URL, user name, password and integrated security.
            if (connectionString != null)
            {
                applyConnectionString(connectionString);
            }

            // Runs after applyConnectionString, so the provisioned authentication type overwrites
            // the integrated-security value parsed from the connection string; _isHidden is still
            // false here, so hidden and its lock both end up false.
            setProvisionedFlags(provisionedSubSitesHidden, provisionedDefaultSocialServer, provisionedDefaultSearchSite, provisionedOpenInWebApps,
                                provisionedSupportsPreview, provisionedAuthentication, _isHidden, clientCertificateId);
        }
        /// <summary>
        /// Stored inverted so the field's default false means the password is saved.
        /// </summary>
        public virtual void setSavePassword(bool save)
        {
            _doNotSavePassword = !save;
        }

        /// <summary>
        /// Copies nearly every field from config, including the base configuration and legacy
        /// connection string. The provisioned-account flag survives only when
        /// keepProvisionedAccount is true and the source has it. The property bag is taken through
        /// cloneBag rather than sharing the reference.
        /// </summary>
        protected internal SiteConfiguration(SiteConfiguration config, bool keepProvisionedAccount) 
        {
            _baseConfiguration = config._baseConfiguration;
            _uniqueIdentifier = config._uniqueIdentifier;
            _friendlyName = JTextUtil.nullToEmpty(config._friendlyName);
            _subSitesHidden = config._subSitesHidden;
            _connectionString = config._connectionString;
            _url = config._url;
            _integratedSecurity = config._integratedSecurity;
            _browserAuthentication = config._browserAuthentication;
            _userName = config._userName;
            _transientPassowrd = config._transientPassowrd;
            // Example: clone(false) on a provisioned site gives a copy that reports
            // isProvisionedAccount false.
            _isProvisionedAccount = keepProvisionedAccount && config._isProvisionedAccount;
            _isSettingsProvisioned = config._isSettingsProvisioned;
            _provisioningOrigin = config._provisioningOrigin;
            _isReadOnly = config._isReadOnly;
            _isDefaultSearchSite = config._isDefaultSearchSite;
            _defaultSocialServer = config._defaultSocialServer;
            _serverType = config._serverType;
            _socialNetworkingServer = config._socialNetworkingServer;
            _checkedForSocialServer = config._checkedForSocialServer;
            _openInWebApps = config._openInWebApps;
            _supportsPreview = config._supportsPreview;
            // The copy gets its own bag object from cloneBag.
            _props = config._props.cloneBag();
            _arePropertiesInitialized = config._arePropertiesInitialized;
            _isExtendedSocialServer = config._isExtendedSocialServer;
            _isMySite = config._isMySite;
            _isEmailHidden = config._isEmailHidden;
            _isModified = config._isModified;
            _isHidden = config._isHidden;
            _readOnlyProvisionedIntegratedSecurity = config._readOnlyProvisionedIntegratedSecurity;
            _readOnlyProvisionedSubSitesHidden = config._readOnlyProvisionedSubSitesHidden;
            _readOnlyProvisionedDefaultSearchSite = config._readOnlyProvisionedDefaultSearchSite;
            _defaultSocialServer_provisionedReadOnly = config._defaultSocialServer_provisionedReadOnly;
            _readOnlyProvisionedOpenInWebApps = config._readOnlyProvisionedOpenInWebApps;
            _readOnlyProvisionedBrowserAuthentication = config._readOnlyProvisionedBrowserAuthentication;
            _doNotSavePassword = config._doNotSavePassword;
            _dontAskForPassword = config._dontAskForPassword;
            _passwordClearedAfter401 = config._passwordClearedAfter401;
            _deleted = config._deleted;
            _syncOrigin = config._syncOrigin;
            _notResolved = config._notResolved;
            _defaultApplicationPage = config._defaultApplicationPage;
            _readOnlyProvisionedDefaultApplicationPage = config._readOnlyProvisionedDefaultApplicationPage;
            _provisioningSource = config._provisioningSource;
            _clientCertificateId = config._clientCertificateId;
            _readOnlyProvisionedClientCertificateId = config._readOnlyProvisionedClientCertificateId;
            _originalUrl = config._originalUrl;
        }
        
        /// <summary>
        /// Builds a derived site that inherits credentials, authentication and provisioning flags
        /// from config but gets its own URL, name and id, stays writable and has no sync origin.
        /// config becomes the base configuration.
        /// </summary>
        private SiteConfiguration(SiteConfiguration config, String url, String friendlyName)
        {
            // Example: base id "abc" at time 1700000000000 ms gives "abcnewSite1700000000000"; a
            // null base id becomes the text "null".
            _uniqueIdentifier = java.lang.String.valueOf((object)config.getUniqueIdentifier()) + "newSite" + new java.util.Date().getTime();
            _baseConfiguration = config;
            _url = url;
            // A derived site starts unsynced, so sync code does not treat it as an existing synced
            // item.
            _syncOrigin = null;
            _friendlyName = friendlyName;
            _isReadOnly = false;
            _subSitesHidden = config._subSitesHidden;
            _connectionString = config._connectionString;
            _integratedSecurity = config._integratedSecurity;
            _browserAuthentication = config._browserAuthentication;
            _userName = config._userName;
            _transientPassowrd = config._transientPassowrd;
            _isProvisionedAccount = config._isProvisionedAccount;
            _isSettingsProvisioned = config._isSettingsProvisioned;
            _provisioningOrigin = config._provisioningOrigin;
            _isDefaultSearchSite = config._isDefaultSearchSite;
            _defaultSocialServer = config._defaultSocialServer;
            _serverType = config._serverType;
            _socialNetworkingServer = config._socialNetworkingServer;
            _checkedForSocialServer = config._checkedForSocialServer;
            _openInWebApps = config._openInWebApps;
            _supportsPreview = config._supportsPreview;
            _props = config._props.cloneBag();
            _isExtendedSocialServer = config._isExtendedSocialServer;
            _isMySite = config._isMySite;
            _isModified = config._isModified;
            _isHidden = config._isHidden;
            _readOnlyProvisionedIntegratedSecurity = config._readOnlyProvisionedIntegratedSecurity;
            _readOnlyProvisionedSubSitesHidden = config._readOnlyProvisionedSubSitesHidden;
            _readOnlyProvisionedDefaultSearchSite = config._readOnlyProvisionedDefaultSearchSite;
            _defaultSocialServer_provisionedReadOnly = config._defaultSocialServer_provisionedReadOnly;
            _readOnlyProvisionedOpenInWebApps = config._readOnlyProvisionedOpenInWebApps;
            _readOnlyProvisionedBrowserAuthentication = config._readOnlyProvisionedBrowserAuthentication;
            _deleted = config._deleted;
            _defaultApplicationPage = config._defaultApplicationPage;
            _readOnlyProvisionedDefaultApplicationPage = config._readOnlyProvisionedDefaultApplicationPage;
            _clientCertificateId = config._clientCertificateId;
            _readOnlyProvisionedClientCertificateId = config._readOnlyProvisionedClientCertificateId;
            _originalUrl = config._originalUrl;
            //Parent
            ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, config.getProvisionedKeyName());
        }
        
        /// <summary>
        /// Returns the normalized provisioned friendly name.
        /// </summary>
        private String getProvisionedKeyName()
        {
            // Returns the ParentUniqueID property when set, otherwise the friendly name; derived
            // and provisioned configs set that property so they share the key of the site they
            // came from.
            return JTextUtil.valOrDefault(_props.getString(ISiteConfiguration.Properties.ParentUniqueID.ToString()), _friendlyName);
        }

        /// <summary>
        /// Constructor for provisioned (sites.xml) accounts.
        /// </summary>
        private SiteConfiguration(
            String friendlyName,
            String url,
            bool provisionedSubSitesHidden,
            bool provisionedDefaultSocialServer,
            bool provisionedDefaultSearchSite,
            bool provisionedOpenInWebApps,
            ISiteConfiguration.ePreviewStatus provisionedSupportsPreview,
            AuthenticationType provisionedAuthentication,
            java.lang.Boolean isReadOnly,
            java.lang.Boolean isHidden,
            String serverType,
            String defaultAppPage,
            bool resolved,
            IProvisioningSource provStore,
            String clientCertificateId)
        {
            // Both spellings are compared case-insensitively and stored as the single canonical
            // value.
            if ("IBMConnections".Equals(serverType, StringComparison.OrdinalIgnoreCase) || "LotusConnections".Equals(serverType, StringComparison.OrdinalIgnoreCase))
            {
                serverType = "LotusConnections"; // some settings entries can contain IBMConnections type, fix it.
            }
            _serverType = serverType;

            // A fresh GUID each time, so two loads of the same provisioned entry differ in id;
            // isSame and equals do not use the id.
            _uniqueIdentifier = Utils.createNewGuid();
            setFriendlyName(friendlyName);
            _url = url;
            _isProvisionedAccount = true;
            // An explicit read-only attribute counts as settings provisioning; without it the site
            // is read-only by default.
            if (isReadOnly != null)
            {
                _isReadOnly = isReadOnly.booleanValue();
                _isSettingsProvisioned = true;
            }
            else
            {
                _isReadOnly = true; // provisioned settings are readonly by default
            }
            // An explicit hidden attribute also marks the site as settings-provisioned; without it
            // the site is visible.
            if (isHidden != null)
            {
                _isHidden = isHidden.booleanValue();
                _isSettingsProvisioned = true;
            }
            else
            {
                _isHidden = false; // settings are read/write by default if there is no 'hide' attribute
            }
            // Receives the resolved hidden value, so a provisioned hide is locked through
            // _readOnlyProvisionedHidden.
            setProvisionedFlags(provisionedSubSitesHidden, provisionedDefaultSocialServer, provisionedDefaultSearchSite, provisionedOpenInWebApps, provisionedSupportsPreview, provisionedAuthentication, _isHidden, clientCertificateId);

            _defaultApplicationPage = defaultAppPage;
            // Stored inverted; false for resolved becomes _notResolved true.
            _notResolved = !resolved;
            _provisioningSource = provStore;
            // The provisioned URL is kept as the original URL even if setUrl changes _url later.
            _originalUrl = url;

            // Records the provisioned name, after truncation, as the key that
            // getProvisionedKeyName returns.
            ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, _friendlyName);
        }
        
        /// <summary>
        /// Returns this so calls can be chained, as createProvisionedSiteConfiguration does.
        /// </summary>
        public virtual ISiteConfiguration setProperty(ISiteConfiguration.Properties prop, String value)
        {
            prop.setProperty(this, value);
            return this;
        }


        /// <summary>
        /// Null becomes "" and longer names are cut to 255 characters.
        /// </summary>
        public virtual void setFriendlyName(String friendlyName)
        {
            _friendlyName = JTextUtil.cut(JTextUtil.nullToEmpty(friendlyName), 255);
        }

       
        /// <summary>
        /// Each assignment sets the live value and records the same value as its provisioned lock.
        /// Example: INTEGRATED gives integrated true with a lock and browser false without one.
        /// Preview is locked only for statuses other than Default and NotSupported, so UserEnabled
        /// locks it. The certificate id is locked only when non-empty.
        /// </summary>
        private void setProvisionedFlags(bool provisionedSubSitesHidden, bool provisionedDefaultSocialServer, bool provisionedDefaultSearchSite, bool provisionedOpenInWebApps,
            ISiteConfiguration.ePreviewStatus provisionedSupportsPreview, AuthenticationType provisionedAuthentication, bool provisionedHidden, 
            String clientCertificateId)
        {

            _readOnlyProvisionedIntegratedSecurity = (_integratedSecurity = provisionedAuthentication == AuthenticationType.INTEGRATED);
            _readOnlyProvisionedSubSitesHidden = (_subSitesHidden = provisionedSubSitesHidden);
            _defaultSocialServer_provisionedReadOnly = (_defaultSocialServer = provisionedDefaultSocialServer);
            _readOnlyProvisionedDefaultSearchSite = (_isDefaultSearchSite = provisionedDefaultSearchSite);
            _readOnlyProvisionedOpenInWebApps = (_openInWebApps = provisionedOpenInWebApps);
            _readOnlyProvisionedSupportsPreview = provisionedSupportsPreview != ISiteConfiguration.ePreviewStatus.Default && provisionedSupportsPreview != ISiteConfiguration.ePreviewStatus.NotSupported;
            _supportsPreview = provisionedSupportsPreview;
            _readOnlyProvisionedBrowserAuthentication = (_browserAuthentication = (provisionedAuthentication == AuthenticationType.BROWSER));
            _readOnlyProvisionedHidden = (_isHidden = provisionedHidden);
            _clientCertificateId = clientCertificateId;
            _readOnlyProvisionedClientCertificateId = JTextUtil.notEmpty(_clientCertificateId);
        }

        /// <summary>
        /// By providing a connection string, all old values will be overwritten.
        /// </summary>
        private void applyConnectionString(String connectionString)
        {
            // The field is cleared under the same lock that resetConnectionString and
            // initPropertiesFromSite use; the builder then overwrites URL, integrated security,
            // user name and password, leaving browser authentication unchanged.
            lock (this)
            {
                _connectionString = null;
            }

            SharePointConnectionStringBuilder bld = new SharePointConnectionStringBuilder(connectionString);
            _url = bld.Site;
            _integratedSecurity = bld.IntegratedSecurity;
            _userName = bld.Username;
            _transientPassowrd = bld.Password;
        }

        /// <summary>
        /// Always use this constructor if not wanting to use connection strings.
        /// </summary>
        private SiteConfiguration(String friendlyName, String siteUrl, bool openInWebApps, ISiteConfiguration.ePreviewStatus supportsPreview, bool hideSubSites, SyncOrigin syncOrigin, bool provisioned, bool integratedSecurity, String originalUrl)
        {
            // Synced sites start unresolved until initPropertiesFromSite runs against the live
            // site.
            _notResolved = true;
            _uniqueIdentifier = Utils.createNewGuid();
            setFriendlyName(friendlyName);
            _url = siteUrl;
            _openInWebApps = openInWebApps;
            _supportsPreview = supportsPreview;
            _subSitesHidden = hideSubSites;
            _syncOrigin = syncOrigin;
            // A provisioned synced site is read-only.
            _isReadOnly = _isProvisionedAccount = provisioned;
            _integratedSecurity = integratedSecurity;
            _originalUrl = originalUrl;
        }

        /// <summary>
        /// Used for sharepoint offline roots.
        /// </summary>
        private SiteConfiguration(String name, String url)
        {
            // Serves offline roots from createOfflineConfiguration.
            setFriendlyName(name);
            _url = url;
            // predefined specific server type for the SP offline
            setServerType("SharePointOffline");
            // predefined specific password and username for the SP offline
            setPassword("empty");
            setUsername("empty");
            // Every offline configuration shares this fixed id.
            setUniqueIdentifier("OFFLINE_SITE_CONFIG");
        }
        
       

        /// <summary>
        /// Sets the value of the Server Type (i.e. SharePoint or Lotus Connections).
        /// </summary>
        public virtual void setServerType(String value)
        {
            _serverType = value;
        }
        
        /// <summary>
        /// Set the username (can be in form DOMAIN\\Username).
        /// </summary>
        public virtual void setUsername(String value)
        {
            // Dropping the connection string keeps its embedded credentials from overriding this
            // user name.
            resetConnectionString();
            _userName = value;
        }
        
        /// <summary>
        /// Only set this if loaded from s sites.xml file or checking for updated sites.xml file.
        /// </summary>
        public virtual void setUniqueIdentifier(String UniqueIdentifier)
        {
            _uniqueIdentifier = UniqueIdentifier;
        }

        /// <summary>
        /// Clearing _arePropertiesInitialized makes the next initPropertiesFromSite re-read the
        /// site after a credential, URL or authentication change; the lock pairs with the
        /// check-and-set there.
        /// </summary>
        private void resetConnectionString()
        {
            lock (this)
            {
                _arePropertiesInitialized = false;
                _connectionString = null;
            }
        }
        #region Properties

        public String getSocialNetworkingServer()
        {
            return _socialNetworkingServer;
        }

        public String getClientCertificateId() {
            return _clientCertificateId;
        }

        /// <summary>
        /// Gets the URL of the server this configuration is tied to.
        /// </summary>
        public String getSiteUrl()
        {
            // Side effect: discards any remaining legacy password fields, logging them, so
            // decryptPassword must already have run.
            verifyNoPasswords(true);
            return JTextUtil.nullToEmpty(_url);
        }

        /// <summary>
        /// The type of server, tho possible options are: SharePoint or Lotus Connections.
        /// </summary>
        public String getServerType()
        {
            // A null or empty type reads as "SharePoint".
            return JTextUtil.valOrDefault(_serverType, "SharePoint");
        }

        /// <summary>
        /// Gets the username tied to the side bar.
        /// </summary>
        public String getUsername()
        {
            return JTextUtil.nullToEmpty(_userName);
        }

        /// <summary>
        /// Gets the password tied to the side bar.
        /// </summary>
        public String getPassword()
        {
            // The in-memory password, or "" when none is set.
            return JTextUtil.nullToEmpty(_transientPassowrd);
        }

        /// <summary>
        /// Whether or not integrated security should be used.
        /// </summary>
        public bool isIntegratedSecurity()
        {
            return _integratedSecurity;
        }

        /// <summary>
        /// Gets the value of the friendly name. The default is the title of the server, but it can be set.
        /// </summary>
        public String getFriendlyName()
        {
            return _friendlyName;
        }

        /// <summary>
        /// Whether or not to hide the sub sites connected to this server.
        /// </summary>
        public bool getSubSitesHidden()
        {
            return _subSitesHidden;
        }

        /// <summary>
        /// Whether or not this object was provided from a sites.xml file.
        /// </summary>
        public bool isProvisionedAccount()
        {
            return _isProvisionedAccount;
        }


        /// <summary>
        /// Whether or not the ISiteConfiguration is provisioned via Settings
        /// </summary>
        public bool isSettingsProvisioned()
        {
            return _isSettingsProvisioned;
        }


        /// <summary>
        /// Get the information about account being provisioned.
        /// </summary>
        public SyncOrigin getProvisioningOrigin()
        {
            return _provisioningOrigin;
        }

        /// <summary>
        /// This is set for sharepoint account in AppData\CEGlobal\CESideBar\sites.xml
        /// </summary>
        public bool isReadOnly()
        {
            return _isReadOnly;
        }


        public bool isDefaultSocialServer()
        {
            return _defaultSocialServer;
        }

        public bool isCheckedForSocialServer()
        {
            return _checkedForSocialServer;
        }

        public bool getOpenInWebApps()
        {
            return _openInWebApps;
        }

        public ISiteConfiguration.ePreviewStatus supportsPreview()
        {
            return _supportsPreview;
        }

        public bool isBrowserAuthentication()
        {
            return _browserAuthentication;
        }

        public bool getSavePassword()
        {
            return !_doNotSavePassword;
        }
        /// <summary>
        /// <b>true</b> if credentials prompt should be showed, <b>false</b> if credentials from configuration (or from base config) should be used.
        /// Default is <b>false</b>.
        /// </summary>
        public bool askForPassword()
        {
            return !_dontAskForPassword;
        }
        

        /// <summary>
        /// Whether or not this config has been removed or hidden.
        /// </summary>
        public bool isRemoved()
        {
            // True when deleted or hidden.
            return _deleted || isHidden();
        }

        public bool isResolved()
        {
            return !_notResolved;
        }

        #endregion

        /// <summary>
        /// Set to true to turn on browser authentication. 
        /// </summary>
        public virtual void setBrowserAuthentication(bool value)
        {
            // Browser and integrated authentication are mutually exclusive. Example:
            // setBrowserAuthentication(true) calls setIntegratedSecurity(false), which sets
            // integrated false and, since its value is false, does not call back.
            resetConnectionString();
            _browserAuthentication = value;
            if (value) // mutually exclusive setting
            {
                setIntegratedSecurity(false);
            }
        }

        /// <summary>
        /// After this getBaseConfiguration returns this object.
        /// </summary>
        public virtual void resetBaseConfiguration()
        {
            _baseConfiguration = null;
            // forget IdP as it was dynamic for this base configuration and may be wrong for other configurations
            ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, null);
        }

        /// <summary>
        /// A site without extended social support cannot keep open-in-web-apps on; since
        /// initPropertiesFromSite calls this, a re-initialization can turn that option off.
        /// </summary>
        public virtual void setIsExtendedSocialServer(bool isExtendedSocialServer)
        {
            _isExtendedSocialServer = isExtendedSocialServer;
            if (!_isExtendedSocialServer)
            {
                _openInWebApps = false;
            }
        }

        public virtual void setEmailHidden(bool value)
        {
            _isEmailHidden = value;
        }

        public virtual bool isAnyOneDriveSite()
        {
            return _isMySite;
        }
        /// <summary>
        /// Replaces Default or NotSupported with an explicit user choice, which
        /// initPropertiesFromSite leaves unchanged.
        /// </summary>
        public virtual void setSupportsPreview(bool value)
        {
            _supportsPreview = value ? ISiteConfiguration.ePreviewStatus.UserEnabled : ISiteConfiguration.ePreviewStatus.UserDisabled ;
        }


        public virtual void setResolved()
        {
            _notResolved = false;
        }


        /// <summary>
        /// Get the information about account being synched in time from some other source that sites.xml.
        /// </summary>
        public virtual SyncOrigin getSyncOrigin()
        {
            return _syncOrigin;
        }


        /// <summary>
        /// Sets Integrated Security option on/off.
        /// </summary>
        public virtual void setIntegratedSecurity(bool value)
        {
            // Mirror of setBrowserAuthentication; enabling integrated security turns browser
            // authentication off without recursing.
            resetConnectionString();
            _integratedSecurity = value;
            if (value) // mutually exclusive setting
            {
                setBrowserAuthentication(false);
            }
        }

        /**
         * Determines authentication type based on the values of other 
         * properties in the configuration
         * 
         */
        public virtual AuthenticationType getAuthenticationType()
        {
            // Browser wins over integrated; anything else is CUSTOM, so NONE is never returned
            // even for a site built with NONE.
            return isBrowserAuthentication() ? AuthenticationType.BROWSER :
                        isIntegratedSecurity() ? AuthenticationType.INTEGRATED : AuthenticationType.CUSTOM;
        }

        /// <summary>
        /// Only SiteConfiguration instances can match. URLs must be equal after normalization, and
        /// either the provisioned key names match or the global automatic site name update setting
        /// is on; String is System.String here, so == compares contents.
        /// </summary>
        public virtual bool isSame(ISyncedItem that)
        {

            if (that is SiteConfiguration)
            {
                SiteConfiguration siteConfig = (SiteConfiguration)that;
                if (isUrlEqual(this, siteConfig))
                    if (getProvisionedKeyName() == siteConfig.getProvisionedKeyName() || ((BaseConfigurationElement)com.daltedor.configurations.GlobalSitesConfiguration.AutomaticSiteNameUpdate).isTrue())
                        return true;
            }
            return false;
        }
        /// <summary>
        /// Case-insensitive comparison of friendly names.
        /// </summary>
        public virtual bool isNameEqual(ISiteConfiguration site)
        {
            String friendlyName = getFriendlyName();
            String newName = site.getFriendlyName();
            return friendlyName.Equals(newName, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool isHidden()
        {
            return _isHidden;
        }

        public static bool isUrlEqual(ISiteConfiguration first, ISiteConfiguration second)
        {
            var normalizedFirstUrl = JFileUtil.removeTrailingSlash(JFileUtil.normalizeUrl(first.getSiteUrl(), false));
            var normalizedSecondUrl = JFileUtil.removeTrailingSlash(JFileUtil.normalizeUrl(second.getSiteUrl(), false));
            return normalizedFirstUrl.Equals(normalizedSecondUrl, StringComparison.OrdinalIgnoreCase);
        }

        #region Static

        /// <summary>
        /// Constructor for provisioned (sites.xml) accounts.
        /// </summary>
        public static ISiteConfiguration createProvisionedSiteConfiguration(
            String friendlyName,
            String url,
            bool provisionedSubSitesHidden,
            bool provisionedDefaultSocialServer,
            bool provisionedDefaultSearchSite,
            bool provisionedOpenInWebApps,
            ISiteConfiguration.ePreviewStatus provisionedSupportsPreview,
            AuthenticationType provisionedAuthentication,
            java.lang.Boolean isReadOnly,
            java.lang.Boolean isHidden,
            String serverType,
            String defaultAppPage,
            bool resolved,
            IProvisioningSource provStore,
            String clientCertificateId,
            ISiteConfiguration.Source source
            )
        {
            // The new site is tagged with the name of its source through the SiteSource property.
            return new SiteConfiguration(friendlyName, url, provisionedSubSitesHidden, provisionedDefaultSocialServer, provisionedDefaultSearchSite, provisionedOpenInWebApps,
                provisionedSupportsPreview, provisionedAuthentication, isReadOnly, isHidden, serverType, defaultAppPage, resolved, provStore, clientCertificateId)
                .setProperty(ISiteConfiguration.Properties.SiteSource, source.ToString());
        }

        /// <summary>
        /// Constructor for synced sites.
        /// </summary>
        public static ISiteConfiguration createSyncedSiteConfiguration(String friendlyName, String siteUrl, bool openInWebApps, ISiteConfiguration.ePreviewStatus supportsPreview, bool hideSubSites, SyncOrigin syncOrigin, bool provisioned, bool integratedSecurity)
        {
            // The synced URL is also recorded as the original URL.
            return new SiteConfiguration(friendlyName, siteUrl, openInWebApps, supportsPreview, hideSubSites, syncOrigin, provisioned, integratedSecurity, siteUrl);
        }

        #endregion

        #region ICloneable Members

        public override object clone()
        {
            // Keeps the provisioned-account flag.
            return new SiteConfiguration(this);
        }
        public virtual object clone(bool keepProvisionedAccount) 
        {
            return new SiteConfiguration(this, keepProvisionedAccount);
        }
        #endregion

        /// <summary>
        /// Compares URLs after UTF-8 URL-decoding, so "%20" and a space match, plus server type,
        /// credentials, flags and certificate id. The unique id is not compared. Any exception,
        /// such as URLDecoder rejecting a malformed escape, yields false.
        /// </summary>
        public override bool equals(object obj)
        {
            try
            {
                SiteConfiguration actual = obj as SiteConfiguration;
                if (actual == null)
                    return false;

                // Null-safe comparison: two null social servers are equal, null against non-null
                // is not.
                var socialEqual = (getSocialNetworkingServer() != null) ? getSocialNetworkingServer().Equals(actual.getSocialNetworkingServer()) : actual.getSocialNetworkingServer() == null;
                var clientSertificateEqual = (getClientCertificateId() != null) ? getClientCertificateId().Equals(actual.getClientCertificateId()) : actual.getClientCertificateId() == null;
                if (URLDecoder.decode(getSiteUrl(), "UTF-8").Equals(URLDecoder.decode(actual.getSiteUrl(), "UTF-8"))
                    && getServerType().Equals(actual.getServerType())
                    && getUsername().Equals(actual.getUsername())
                    && JTextUtil.nullEquals(getPassword(), actual.getPassword())
                    && isIntegratedSecurity() == actual.isIntegratedSecurity()
                    && getFriendlyName().Equals(actual.getFriendlyName())
                    && getSubSitesHidden() == actual.getSubSitesHidden()
                    && isProvisionedAccount() == actual.isProvisionedAccount()
                    && isSettingsProvisioned() == actual.isSettingsProvisioned()
                    && JTextUtil.nullEquals(getProvisioningOrigin(), actual.getProvisioningOrigin())
                    && isReadOnly() == actual.isReadOnly()
                    && isDefaultSocialServer() == actual.isDefaultSocialServer()
                    && socialEqual
                    && isCheckedForSocialServer() == actual.isCheckedForSocialServer()
                    && getOpenInWebApps() == actual.getOpenInWebApps()
                    && JTextUtil.nullEquals(supportsPreview(), actual.supportsPreview())
                    && isBrowserAuthentication() == actual.isBrowserAuthentication()
                    && getSavePassword() == actual.getSavePassword()
                    && askForPassword() == actual.askForPassword()
                    && isRemoved() == actual.isRemoved() 
                    && isResolved() == actual.isResolved()
                    && clientSertificateEqual
                )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public virtual void setAskForPassword(bool value)
        {
            _dontAskForPassword = !value;
        }
        public virtual bool getPasswordClearedAfter401()
        {
            return _passwordClearedAfter401;
        }
        public virtual void setPasswordClearedAfter401()
        {
            _passwordClearedAfter401 = true;
        }

        /// <summary>
        /// Uses the ActualUserName property filled from the connection in initPropertiesFromSite,
        /// falling back to the Java user.name system property.
        /// </summary>
        public virtual String getActualUsername()
        {
            String username = ISiteConfiguration.Properties.ActualUserName.getString(this);
            return JTextUtil.valOrDefault(username, java.lang.System.getProperty("user.name"));
        }

        /// <summary>
        /// Example: a key name of "Team" gives "Sites\Team".
        /// </summary>
        public virtual String getProvisionedSiteKey()
        {
            return new StringBuilder().append("Sites\\").append(getProvisionedKeyName()).toString();
        }


        public virtual String getServerTypeDisplayName()
        {
            // A team URL overrides the server type for display.
            if (Office365GroupsHelper.isOffice365Team(_url))
            {
                return SideBarMessages.MSTeams;
            }
            ContentSiteFactory contentSiteFactory = ContentSiteConnection.getFactory(getServerType());
            // Returns "" when no factory is registered for the server type.
            return contentSiteFactory == null ? "" : contentSiteFactory.getDisplayName();
        }


        public virtual bool isSharePointServer()
        {
            // A null or empty server type reads as "SharePoint", so it counts as a SharePoint
            // server.
            return getServerType().Equals("SharePoint", StringComparison.OrdinalIgnoreCase);
        }


        public virtual ISiteConfiguration getBaseConfiguration()
        {
            // Falls back to this when no base configuration is set.
            return (ISiteConfiguration)JTextUtil.valOrDefault(_baseConfiguration, this);
        }


        override public int hashCode()
        {
            // Hashes the decoded URL to match equals; if decoding throws, the raw URL's hash is
            // used, and equals returns false for such URLs anyway.
            try { return URLDecoder.decode(getSiteUrl(), "UTF-8").GetHashCode(); }
            catch (System.Exception) { return getSiteUrl().GetHashCode(); }
        }


        public virtual void setReadOnly(bool value)
        {
            _isReadOnly = value;
        }

        /// <summary>
        /// As there can be only one site that is marked as a default search site.
        /// </summary>
        public virtual bool isDefaultSearchSite()
        {
            return _isDefaultSearchSite;
        }


        public virtual void setHidden(bool value)
        {
            _isHidden = value;
        }


        public virtual void setCheckedForSocialServer(bool @checked)
        {
            _checkedForSocialServer = @checked;
        }

        /// <summary>
        /// Use to load provisioned configurations from sites.xml
        /// </summary>
        /// <param name="origin">sometime item is not provisioned. so that comes in null</param>
        public virtual void setProvisionedAccount(object origin)
        {
            // Logs only whether an origin was supplied.
            Log.fine(new StringBuilder().append("Setting provisioned account to ").append(origin != null).toString());

            // A null origin ends provisioning: the site becomes writable and settings provisioning
            // is cleared.
            if (origin == null)
            {
                // No longer provisioned account. Reset entire provisioning state
                if (_isProvisionedAccount && !_isSettingsProvisioned)
                {
                    // Site is provisioned, but not via Settings. Then, we cannot determine 
                    // whether it should be a favorites default social server site.
                    Log.fine("Site is provisioned, but not from settings");
                    // Without settings provisioning the default-social-server choice cannot be
                    // kept, so it is turned off.
                    _defaultSocialServer = false;
                }
                _isReadOnly = false;
                // A site that was settings-provisioned also drops its ParentUniqueID, so
                // getProvisionedKeyName falls back to the friendly name.
                if (_isSettingsProvisioned)
                {
                    // forget the provisioned configuration even if it wasn't changed
                    ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, null);
                }
                _isSettingsProvisioned = false;
            }
            else
            {
                _isProvisionedAccount = true;
                // The key is copied from the origin, because the friendly name here is per user;
                // an origin of any other type only sets the provisioned flag.
                if (origin is SiteConfiguration)
                {
                    // get provisioned key name for _friendlyNeme because this is per-user name
                    ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, ((SiteConfiguration)origin).getProvisionedKeyName());
                }
                else if (origin is ContentLink)
                {
                    // get link's title because this is per-user name
                    ISiteConfiguration.Properties.ParentUniqueID.setProperty(this, ((ContentLink)origin).getTitle());
                }
            }
        }

        /// <summary>
        /// Sets the isSettingsProvisioned flag
        /// </summary>
        /// <param name="value">true = the sites is provisioned via settings</param>
        public virtual void setSettingsProvisioned(bool value)
        {
            _isSettingsProvisioned = value;
        }


        public virtual void setAnyOneDriveSite()
        {
            // Also drops the base configuration and its ParentUniqueID through
            // resetBaseConfiguration.
            _isMySite = true;
            resetBaseConfiguration();
        }

        public virtual void setDefaultSocialServer(bool value)
        {
            _defaultSocialServer = value;
        }


        public virtual void setSocialNetworkingServer(String serverUrl)
        {
            _socialNetworkingServer = serverUrl;
        }


        public virtual void setSubSitesHidden(bool value)
        {
            _subSitesHidden = value;
        }

        public virtual void setUrl(String value)
        {
            // Clearing the connection string keeps a legacy URL from overriding this one and
            // forces capabilities to be re-read.
            resetConnectionString();
            _url = value;
        }


        public virtual void setOpenInWebApps(bool openInWebApps)
        {
            _openInWebApps = openInWebApps;
        }

        public virtual bool getIsExtendedSocialServer()
        {
            return _isExtendedSocialServer;
        }

        public virtual bool isEmailHidden()
        {
            return _isEmailHidden;
        }
        /// <summary>
        /// Copies capabilities from a connected site into this config, at most once until
        /// resetConnectionString clears the guard. The flag is set before the work, so concurrent
        /// callers return at once while the first call is still copying.
        /// </summary>
        public virtual void initPropertiesFromSite(ContentSite site, bool isTemp)
        {
            lock(this)
            {
                if (_arePropertiesInitialized)
                    return;
                _arePropertiesInitialized = true;
            }

            // Calling the setter can also switch off open-in-web-apps.
            this.setIsExtendedSocialServer(site.isTrue("site.SupportsExtendedSocialServer"));
            this.setEmailHidden(site.isTrue("site.EMailHidden"));
            EmailConfiguration emailConfig = ExtensionsHelper.getConfigurationProvider().getEmailConfiguration();

            // Recipient access checks: the site's host being in the disabled-hosts list makes
            // access invalid; otherwise provisioned settings may decide.
            if (site.isTrue("config.site.VerifyRecipientsAccess"))
            {
                bool isValid = true;
                String[] verifyRecDisabledHosts = JTextUtil.splitAndTrim(emailConfig.VerifyAccessDisabledHosts, ",");
                String[] domains = new String[]{JWebUtil.getSiteHost(this.getSiteUrl())};
                // Example: with VerifyAccessDisabledHosts "a.com, b.com" split and trimmed, a site
                // on a listed host gets isValid false.
                if (Utils.ValidateDomains(domains, verifyRecDisabledHosts))
                {
                    isValid = false;
                }
                else if (emailConfig.SiteProvisionedVerifyAccess)
                {
                    String provisionedAccess = null;
                    if (this.isAnyOneDriveSite())
                    {
                        // OneDrive sites first look up a value keyed by this config, then fall
                        // back to one keyed by the URL.
                        provisionedAccess = ISiteConfiguration.Properties.IsValidEmailAccessServer.getProvisionedString(this);
                    }
                    if (JTextUtil.IsNullOrEmpty(provisionedAccess))
                    {
                        provisionedAccess = ISiteConfiguration.Properties.IsValidEmailAccessServer.getProvisionedString(this.getSiteUrl());
                    }
                    // Only text that JTextUtil treats as true validates access; a missing value
                    // makes it invalid.
                    isValid = JTextUtil.isTrue(provisionedAccess);
                }
                // Access also requires the site to expose an IVerifyAccessManager.
                ISiteConfiguration.Properties.IsValidEmailAccessServer.setProperty(this, java.lang.String.valueOf(isValid && (site.getManager("IVerifyAccessManager") != null)));
            }
            // Each capability is copied as the site's raw string.
            ISiteConfiguration.Properties.SupportsSkyDrive.setProperty(this, site.getString("site.SupportsSkyDrive"));
            ISiteConfiguration.Properties.SupportsFollowedSites.setProperty(this, site.getString("site.SupportsFollowedSites"));
            ISiteConfiguration.Properties.SupportsTeamSiteSharing.setProperty(this, site.getString("site.SupportsTeamSiteSharing"));
            ISiteConfiguration.Properties.SupportsMySiteSharing.setProperty(this, site.getString("site.SupportsMySiteSharing"));
            ISiteConfiguration.Properties.SupportsOfflineSync.setProperty(this, site.getString("site.SupportsOfflineSync"));
            ISiteConfiguration.Properties.SupportsOffice365Groups.setProperty(this, site.getString("site.SupportsOffice365Groups"));
            ISiteConfiguration.Properties.IsOffice365.setProperty(this, site.getString("PropIsOffice365"));
            ISiteConfiguration.Properties.FullVersion.setProperty(this, site.getString("site.FullVersion"));
            ISiteConfiguration.Properties.SupportsFollowing.setProperty(this, site.getString("site.SupportsFollowingPeople"));
            ISiteConfiguration.Properties.SupportsExtendedSocialServer.setProperty(this, site.getString("site.SupportsExtendedSocialServer"));
            ISiteConfiguration.Properties.AllowSpecialCharactersInFileFolderNames.setProperty(this, site.getString("site.AllowSpecialCharactersInFileFolderNames"));
            Log.log(Level.FINE, new StringBuilder().append("SpecialCharactersInFileFolderNames are ").append(!ISiteConfiguration.Properties.AllowSpecialCharactersInFileFolderNames.isTrue(this) ? "not allowed" : "allowed").append(" for ").append(this.getSiteUrl()).toString());
            ISiteConfiguration.Properties.SupportsGettingSiteCollections.setProperty(this, site.getString("site.SupportsGettingSiteCollections"));

            // detect Office365 SSO connections: Office365&&BROWSER_AUTH and modern authentication enabled
            string use_modern = ((ProvisionedItem)BrowserConfiguration.config).getProperty("use-modern-authentication", null);
            bool modern = use_modern == null || java.lang.Boolean.parseBoolean(use_modern.Trim());
            bool brw = this.isBrowserAuthentication();
            bool ssoFlag = OAuthHelper.ssoFeaturesEnabled();
            // SSO is flagged only when modern authentication, browser authentication, the SSO
            // feature switch and the site's PropIsOffice365 flag are all true.
            ISiteConfiguration.Properties.PropIsOffice365_SSO.setProperty(this, java.lang.String.valueOf(modern && brw && ssoFlag && site.isTrue("PropIsOffice365")));
            

            // Mirrors the SSO flag just computed.
            ISiteConfiguration.Properties.SupportsSSO.setProperty(this, java.lang.String.valueOf(ISiteConfiguration.Properties.PropIsOffice365_SSO.isTrue(this)));

            // Reconciles preview with the site: support turns NotSupported into Default, lack of
            // support turns Default into NotSupported, and user choices stay. Example: Default on
            // a supporting site with PropIsOffice365 true stays Default, then becomes UserEnabled
            // below.
            if (site.isTrue("site.SupportsDocumentPreview"))
            {
                if (this.supportsPreview() == ISiteConfiguration.ePreviewStatus.NotSupported)
                {
                    this._supportsPreview = ISiteConfiguration.ePreviewStatus.Default;
                }
            }
            else
            {
                if (this.supportsPreview() == ISiteConfiguration.ePreviewStatus.Default)
                {
                    this._supportsPreview = ISiteConfiguration.ePreviewStatus.NotSupported;
                }
            }
            if (this.supportsPreview() == ISiteConfiguration.ePreviewStatus.Default && site.isTrue("PropIsOffice365"))
            {
                setSupportsPreview(true);
            }

            // Records the user the live connection authenticated as, used by getActualUsername.
            if (site.getConnectionInfo() != null)
            {
                String actualUser = ((ConnectionInfo)site.getConnectionInfo()).getUser();
                ISiteConfiguration.Properties.ActualUserName.setProperty(this, actualUser);
            }

            setResolved();

            // The friendly name update runs last, after the site is marked resolved.
            ExtensionsHelper.getConfigurationProvider().autoUpdateFriendlyName(this, site, isTemp);
        }


        public virtual bool isModified()
        {
            return _isModified;
        }
        /// <summary>
        /// Setting it true also marks the sync origin dirty; setting it false leaves the origin
        /// unchanged.
        /// </summary>
        public virtual void setModified(bool isModified)
        {
            _isModified = isModified;
            if (!_isModified) return;
            SyncOrigin origin = getSyncOrigin();
            if (origin != null) origin.setDirty(true);
        }
        public virtual bool isReadOnlyProvisionedIntegratedSecurity()
        {
            return _readOnlyProvisionedIntegratedSecurity;
        }

        public virtual void setReadOnlyProvisionedIntegratedSecurity(bool forceProvisionedIntegratedSecurity)
        {
            _readOnlyProvisionedIntegratedSecurity = forceProvisionedIntegratedSecurity;
        }

        public virtual bool isReadOnlyProvisionedSubSitesHidden()
        {
            return _readOnlyProvisionedSubSitesHidden;
        }
        public virtual void setReadOnlyProvisionedSubSitesHidden(bool forceProvisionedSubSitesHidden)
        {
            _readOnlyProvisionedSubSitesHidden = forceProvisionedSubSitesHidden;
        }
        public virtual bool isReadOnlyProvisionedDefaultSocialServer()
        {
            return _defaultSocialServer_provisionedReadOnly;
        }
        public virtual void setReadOnlyProvisionedDefaultSocialServer(bool forceProvisionedDefaultSocialServer)
        {
            _defaultSocialServer_provisionedReadOnly = forceProvisionedDefaultSocialServer;
        }
        public virtual bool isReadOnlyProvisionedDefaultSearchSite()
        {
            return _readOnlyProvisionedDefaultSearchSite;
        }
        public virtual void setReadOnlyProvisionedDefaultSearchSite(bool forceProvisionedDefaultSearchSite)
        {
            _readOnlyProvisionedDefaultSearchSite = forceProvisionedDefaultSearchSite;
        }


        public virtual void setProvisioningOrigin(SyncOrigin origin)
        {
            _provisioningOrigin = origin;
        }


        public virtual bool isReadOnlyProvisionedOpenInWebApps()
        {
            return _readOnlyProvisionedOpenInWebApps;
        }
        public virtual void setReadOnlyProvisionedOpenInWebApps(bool forceProvisionedOpenInWebApps)
        {
            _readOnlyProvisionedOpenInWebApps = forceProvisionedOpenInWebApps;
        }

        public override String toString()
        {
            return this.getFriendlyName();
        }

        public virtual bool isCloud()
        {
            return ISiteConfiguration.Properties.IsCloudDomain.isTrue(this);
        }

        public virtual bool isSharepointOnline()
        {
            return ISiteConfiguration.Properties.IsOffice365.isTrue(this);
        }

        /// <summary>
        /// True when neither browser nor integrated authentication is on.
        /// </summary>
        public virtual bool isCustomAuthentication()
        {
            return getAuthenticationType() == AuthenticationType.CUSTOM;
        }


        public virtual bool isReadOnlyProvisionedBrowserAuthentication()
        {
            return _readOnlyProvisionedBrowserAuthentication;
        }
        public virtual void setReadOnlyProvisionedBrowserAuthentication(bool forceProvisionedBrowserAuthentication)
        {
            _readOnlyProvisionedBrowserAuthentication = forceProvisionedBrowserAuthentication;
        }


        public virtual bool isReadOnlyProvisionedHidden()
        {
            return _readOnlyProvisionedHidden;
        }
        public virtual void setReadOnlyProvisionedHidden(bool forceProvisionedHidden)
        {
            _readOnlyProvisionedHidden = forceProvisionedHidden;
        }

        /// <summary>
        /// Requires isSame plus a case-insensitive name match and equal open-in-web-apps, preview
        /// status, sub-site hiding and provisioned-account flags.
        /// </summary>
        public virtual bool hasSameSettings(ISyncedItem other, SyncMyLinksOperation.SocialConfigData socialConfig)
        {
            if (this.isSame(other) && isNameEqual((ISiteConfiguration)other) && getOpenInWebApps() == ((ISiteConfiguration)other).getOpenInWebApps()
                && JTextUtil.nullEquals(this.supportsPreview(), ((ISiteConfiguration)other).supportsPreview()) 
                && this.getSubSitesHidden() == ((ISiteConfiguration)other).getSubSitesHidden() && this.isProvisionedAccount() == ((ISiteConfiguration)other).isProvisionedAccount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Soft delete; the object stays and isRemoved reports true.
        /// </summary>
        public virtual void remove()
        {
            _deleted = true;
        }
        public virtual void setSyncOrigin(SyncOrigin syncOrigin)
        {
            _syncOrigin = syncOrigin;
        }

        /// <summary>
        /// Every site configuration takes part in syncing.
        /// </summary>
        public virtual bool shouldBeSynced()
        {
            return true;
        }

        /// <summary>
        /// Only hiding forces removal; a soft-deleted site does not.
        /// </summary>
        public virtual bool isForceRemoved()
        {
            return isHidden();
        }

        /// <summary>
        /// Builds a snapshot and allows OneDrive sharing.
        /// </summary>
        public virtual bool supportsAdHocSharing()
        {
            return new AdHocConfig(this).supportsAdHocSharing(true);
        }
        
        public virtual bool isReadOnlyProvisionedSupportsPreview()
        {
            return _readOnlyProvisionedSupportsPreview;
        }
        public virtual void setReadOnlyProvisionedSupportsPreview(bool forceProvisionedSupportsPreview)
        {
            _readOnlyProvisionedSupportsPreview = forceProvisionedSupportsPreview;
        }

        /// <summary>
        /// Returns the live bag, so changes through it change this configuration.
        /// </summary>
        public virtual IProperties getProperties()
        {
            return _props;
        }

        /// <summary>
        /// Writes default fields, then one name and value per property. The count is stored in
        /// _propsCount before defaultWriteObject because that call writes it as a serialized field.
        /// Example: three properties give _propsCount 3 followed by six objects; the lock keeps
        /// other locked code on this from changing state mid-write.
        /// </summary>
        private void writeObject(ObjectOutputStream s)
        {
            lock (this)
            {
                PropertyBag properties = _props;
                String[] names = properties.getPropertyNames();
                _propsCount = names.Length;
                s.defaultWriteObject();
                foreach (String name in names)
                {
                    s.writeObject(name);
                    s.writeObject(properties.getProperty(name));
                }
            }
        }

        /// <summary>
        /// Must read exactly what writeObject wrote: default fields, then _propsCount name and
        /// value pairs.
        /// </summary>
        private void readObject(ObjectInputStream s)
        {
            lock (this)
            {
                s.defaultReadObject();
                // A stream without a preview status leaves it null, so it falls back to Default.
                if (_supportsPreview == null)
                {
                    _supportsPreview = ISiteConfiguration.ePreviewStatus.Default;
                }
                PropertyBag properties = new PropertyBag();
                for (int i = 0; i < _propsCount; i++)
                {
                    String name = (String)s.readObject();
                    object value = s.readObject();
                    // Null values are skipped, so such properties are absent after reading.
                    if (value != null)
                    {
                        properties.setProperty(name, value);
                    }
                }
                // The new bag replaces the field only after all pairs are read.
                _props = properties;
            }
        }
        
        public virtual String getDefaultApplicationPage()
        {
            return _defaultApplicationPage;
        }


        public virtual void setDefaultApplicationPage(String appPage)
        {
            _defaultApplicationPage = appPage;
        }


        public virtual bool isReadOnlyDefaultApplicationPage()
        {
            return _readOnlyProvisionedDefaultApplicationPage;
        }


        public virtual void setReadOnlyDefaultApplicationPage(bool value)
        {
            _readOnlyProvisionedDefaultApplicationPage = value;
        }


        public virtual IProvisioningSource getProvisioningSource()
        {
            return _provisioningSource;
        }


        public virtual void setProvisioningSource(IProvisioningSource provSource)
        {
            _provisioningSource = provSource;
        }

        /// <summary>
        /// Not serialized, and neither copy constructor copies it, so clones and deserialized
        /// objects start false.
        /// </summary>
        public virtual bool isPrioritized()
        {
            return _isPrioritized;
        }

        public virtual void setPrioritized(bool isPrioritized)
        {
            _isPrioritized = isPrioritized;
        }

        public virtual void setClientCertificateId(String value)
        {
            _clientCertificateId = value;
        }

        public virtual bool isReadOnlyProvisionedClientCertificateId()
        {
            return _readOnlyProvisionedClientCertificateId;
        }

        public virtual void setReadOnlyProvisionedClientCertificateId(bool value)
        {
            _readOnlyProvisionedClientCertificateId = value;
        }

        /// <summary>
        /// Set by the provisioned and synced constructors, copied by clones and serialized, so it
        /// keeps the first URL after setUrl changes _url.
        /// </summary>
        private String _originalUrl;
        public virtual String getOriginalUrl() { return _originalUrl; }

        /// <summary>
        /// Snapshot of the sharing capabilities of one site, taken in the constructor; later
        /// changes to the site configuration are not reflected.
        /// </summary>
        [System.Serializable]
        public class AdHocConfig : java.lang.Object, Serializable.__Interface, System.Runtime.Serialization.ISerializable
        {
            private readonly String _siteUrl;

            private readonly bool _isMySiteWithShare;

            private readonly bool _isTeamSiteWithShare;

            private readonly bool _isOffice365;


            public virtual String getSiteUrl()
            {
                return _siteUrl;
            }


            /// <summary>
            /// True when the site is a OneDrive site with sharing and allowMySite is set, or a team
            /// site with sharing on PropIsOffice365 with the team-site sharing setting on, and the
            /// global setting is not No. Example: a team site with sharing that is not
            /// PropIsOffice365 gets false.
            /// </summary>
            public virtual bool supportsAdHocSharing(bool allowMySite)
            {
                if (((_isMySiteWithShare && allowMySite) || (_isTeamSiteWithShare && _isOffice365 && ((BaseConfigurationElement)EmailConfiguration2.AdHocShareFromTeamSites).isTrue()))
                    && AdHocShareEnum.FromSettings() != AdHocShareEnum.No)
                    return true;
                else
                    return false;
            }

            public AdHocConfig(ISiteConfiguration config)
            {
                _siteUrl = config.getSiteUrl();
                // OneDrive sharing needs both the OneDrive flag and the SupportsMySiteSharing
                // property.
                _isMySiteWithShare = config.isAnyOneDriveSite() && ISiteConfiguration.Properties.SupportsMySiteSharing.isTrue(config);
                _isTeamSiteWithShare = ISiteConfiguration.Properties.SupportsTeamSiteSharing.isTrue(config);
                _isOffice365 = ISiteConfiguration.Properties.IsOffice365.isTrue(config);
            }

            /// <summary>
            /// Shows the captured URL.
            /// </summary>
            public override string toString()
            {
                return _siteUrl;
            }

            /// <summary>
            /// Hands .NET serialization of the snapshot to ikvm's internal
            /// Serialization.writeObject.
            /// </summary>
            protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) { global::ikvm.@internal.Serialization.writeObject(this, a); }
            [global::System.Security.SecurityCritical]
            [global::IKVM.Attributes.HideFromJavaAttribute]
            void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1) { GetObjectData(p0, p1); }
            /// <summary>
            /// Deserialization constructor; fills the fields through ikvm's internal
            /// Serialization.readObject.
            /// </summary>
            protected AdHocConfig(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) { global::ikvm.@internal.Serialization.readObject(this, a); }
        }

        /// <summary>
        /// Hands .NET serialization of the outer class to ikvm's internal
        /// Serialization.writeObject.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) { global::ikvm.@internal.Serialization.writeObject(this, a); }
        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJava]
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1) { GetObjectData(p0, p1); }
        /// <summary>
        /// Deserialization constructor for the outer class; fills the fields through ikvm's
        /// internal Serialization.readObject.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        [System.Security.SecuritySafeCritical]
        protected SiteConfiguration(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { global::ikvm.@internal.Serialization.readObject(this, info); }
    }
}
