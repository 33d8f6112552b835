/*
 * Reads provisioned site definitions from a hierarchical settings provider, and reads sidebar
 * prompt settings from a separate preferences object. getProvisionedSites lists the subkeys under
 * "Sites" and reads each site's properties into a provisioned configuration. It drops a site whose
 * server type has no connection factory. It then applies override values stored under
 * "Sites\<name>\..." keys, marking most of them read-only when the provider reports their key as
 * read-only. A site with no URL is deleted from the settings unless its key is read-only. The
 * prompt getters map stored words to integer codes, where -1 means the text was not recognised.
 */
#pragma warning disable 1058, 0219

namespace com.daltedor.sharepoint.sidebar.provisioning
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore" })]
	public class RegistryProvisioningStore : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource
	{
		// Source of all site data; assigned in the constructor. The prompt getters do not use it.
		private  global::com.daltedor.settings.ISettingsProvider _settings;

		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
		private static global::java.util.logging.Logger Log;

		// Read only by the prompt getters; assigned in the constructor from a static member of
		// RegistryPreferences.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private global::com.daltedor.common.win32.prefs.IPreferences _preferences;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 233, 59, 232, 71, 108, 104 })]
		public RegistryProvisioningStore(global::com.daltedor.settings.ISettingsProvider settings) 
		{ 
			_settings = null;
			_preferences = global::com.daltedor.common.win32.prefs.RegistryPreferences.__nfdc8670cb45d1de3dd43e7e1;
			// Stored as given and not checked here; getProvisionedSites reads everything through
			// it.
			_settings = settings;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 88, 162, 110, 99, 110, 99 })]
		private int changeStringToInt(string value) 
		{
			// Matching ignores case: "true" gives 1, "false" gives 0, and null, empty or any other
			// text gives -1.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase("true", value))
			{
				return 1;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase("false", value))
			{
				return 0;
			}
			return -1;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 66, 250, 61 })]
		static RegistryProvisioningStore() 
		{
			// The logger is named after the fully qualified class name, and its CallerID comes
			// from getCallerId.
			Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore>.Value.getName(), getCallerId());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 132, 66, 112, 114, 110, 116, 121, 117, 106, 112, 106, 

115, 111, 230, 69, 117, 109, 51, 163, 117, 159, 2, 117, 109, 51, 163, 117, 109, 51, 163, 117, 

159, 2, 117, 113, 59, 163, 117, 159, 2, 156, 108, 49, 163, 117, 155, 117, 106, 191, 10, 103, 

115, 13, 200, 111, 127, 6, 166, 158, 127, 10, 101, 111, 138, 191, 25, 127, 10, 101, 111, 138, 

191, 25, 127, 10, 101, 116, 191, 15, 127, 10, 127, 12, 104, 127, 2, 111, 138, 127, 10, 180, 127, 

10, 101, 116, 191, 15, 127, 10, 101, 116, 191, 15, 127, 10, 101, 116, 191, 15, 127, 10, 101, 116, 

191, 15, 127, 10, 101, 116, 191, 15, 127, 10, 101, 180, 127, 10, 106, 115, 101, 106, 191, 15, 109, 

127, 30, 101, 106, 223, 35, 234, 159, 116, 239, 160, 143 })]
		public virtual global::java.util.List getProvisionedSites() 
		{
			Log.fine("Reading sites from registry");
			// Each subkey name becomes both the site name and part of its key path "Sites\<name>".
			// The list is pre-sized to that count, but rejected sites make it shorter.
			string[] subItems = _settings.getSubItems("Sites");
			var arrayList = new global::java.util.ArrayList(subItems.Length);
			string[] array = subItems;
			foreach (string siteName in array)
			{
				string siteKey = new global::java.lang.StringBuilder("Sites\\").append(siteName).toString();
				// The URL comes from the "url" property first, then falls back to the key's own
				// default value.
				string url = _settings.getProperty(siteKey, "url");
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(url))
				{
					url = _settings.getValue(siteKey);
					if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(url))
					{
						// With no URL from either source, the site is skipped. Its key is also
						// deleted, unless the provider reports it read-only.
						if (_settings.isReadOnly(siteKey))
						{
							continue;
						}
						_settings.deleteValue(siteKey, false);
						continue;
					}
				}
				string integratedSecurityValue = _settings.getProperty(siteKey, "integratedSecurity");
				// Flag rule used for these properties: a missing or empty value gives 0, exactly
				// "0" gives 0, and any other text gives 1. So "false" or "no" both count as 1.
				var integratedSecurity = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(integratedSecurityValue)) ? (global::java.lang.String.instancehelper_equals(integratedSecurityValue, "0") ? 0 : 1) : 0);
				string subSitesHiddenValue = _settings.getProperty(siteKey, "subSitesHidden");
				var subSitesHidden = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(subSitesHiddenValue)) ? (global::java.lang.String.instancehelper_equals(subSitesHiddenValue, "0") ? 0 : 1) : 0);
				string defaultSocialServerValue = _settings.getProperty(siteKey, "defaultSocialServer");
				var defaultSocialServer = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(defaultSocialServerValue)) ? (global::java.lang.String.instancehelper_equals(defaultSocialServerValue, "0") ? 0 : 1) : 0);
				string globalSearchSiteValue = _settings.getProperty(siteKey, "GlobalSearchSite");
				var globalSearchSite = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(globalSearchSiteValue)) ? (global::java.lang.String.instancehelper_equals(globalSearchSiteValue, "0") ? 0 : 1) : 0);
				string useOwaValue = _settings.getProperty(siteKey, "useOWA");
				var useOwa = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(useOwaValue)) ? (global::java.lang.String.instancehelper_equals(useOwaValue, "0") ? 0 : 1) : 0);
				string supportsPreviewValue = _settings.getProperty(siteKey, "SupportsPreview");
				// An empty value gives Default, exactly "0" gives NotSupported, and any other text
				// gives UserEnabled.
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus supportsPreview = (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(supportsPreviewValue)) ? ((global::java.lang.String.instancehelper_equals(supportsPreviewValue, "0") ? global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.NotSupported : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.UserEnabled)) : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.Default;
				string browserAuthenticationValue = _settings.getProperty(siteKey, "BrowserAuthentication");
				var browserAuthentication = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(browserAuthenticationValue)) ? (global::java.lang.String.instancehelper_equals(browserAuthenticationValue, "0") ? 0 : 1) : 0);
				// The certificate id is read only when integrated security is on.
				string clientCertificateId = ((integratedSecurity != 0) ? _settings.getProperty(siteKey, "ClientCertificateId") : null);
				// Integrated security takes precedence: INTEGRATED; otherwise a non-zero
				// BrowserAuthentication gives BROWSER, and anything else gives CUSTOM.
				global::com.daltedor.contentlibrary.AuthenticationType authenticationType = (integratedSecurity != 0) ? com.daltedor.contentlibrary.AuthenticationType.INTEGRATED : ((browserAuthentication == 0) ? com.daltedor.contentlibrary.AuthenticationType.CUSTOM : com.daltedor.contentlibrary.AuthenticationType.BROWSER);
				string forceValue = _settings.getProperty(siteKey, "force");
				// Defaults to on: a missing or empty "force" gives 1, exactly "1" gives 1, and any
				// other text gives 0.
				var force = (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(forceValue) ? global::java.lang.String.instancehelper_equals(forceValue, "1") : true) ? 1 : 0;
				string serverType = _settings.getProperty(siteKey, "serverType");
				// Falls back to the default value of the "Sites\<name>\ServerType" subkey.
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(serverType))
				{
					serverType = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(siteKey)).append("\\ServerType").toString());
				}
				// Where PreferenceStoreProvisioningStore passes its DefaultApplicationPage text,
				// this call passes null. The page is applied further down through
				// setDefaultApplicationPage.
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = global::com.daltedor.sharepoint.sidebar.extensions.SiteConfiguration.createProvisionedSiteConfiguration(siteName, url, subSitesHidden != 0, defaultSocialServer != 0, globalSearchSite != 0, useOwa != 0, supportsPreview, authenticationType, global::java.lang.Boolean.valueOf(force != 0), null, serverType, null, false, this, clientCertificateId, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.Provisioned);
				// The factory lookup uses the server type the configuration reports. When no
				// factory exists, the error is logged and the site is not added to the list.
				if (global::com.daltedor.contentlibrary.ContentSiteConnection.getFactory(iSiteConfiguration.getServerType()) == null)
				{
					Log.log(global::java.util.logging.Level.SEVERE, global::com.daltedor.common.JTextUtil.format("ServerType '{0}' is empty or not supported. You must specify a correct server type for provisioning.", new object[] { serverType }));
				}
				else
				{
					// Overrides are read as default values of subkeys under "Sites\<name>\". A
					// null value means the override is absent, and the value from the properties
					// above is kept.
					string keyPrefix = new global::java.lang.StringBuilder(global::java.lang.String.valueOf(siteKey)).append("\\").toString();
					string provIntegratedSecurityValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("IntegratedSecurity").toString());
					if ((object)provIntegratedSecurityValue != null)
					{
						// Boolean.valueOf is true only for "true" in any case. So unlike the
						// properties above, "1" here gives false.
						var provIntegratedSecurity = (global::java.lang.Boolean.valueOf(provIntegratedSecurityValue).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setIntegratedSecurity(provIntegratedSecurity);
						// The lock is set only when the value is true and its key is read-only. A
						// read-only false value stays editable, and the same rule applies to
						// Hidden and DefaultSocialServer.
						iSiteConfiguration.setReadOnlyProvisionedIntegratedSecurity(((provIntegratedSecurity && _settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("IntegratedSecurity").toString())) ? 1 : 0) != 0);
					}
					string provHiddenValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("Hidden").toString());
					if ((object)provHiddenValue != null)
					{
						var provHidden = (global::java.lang.Boolean.valueOf(provHiddenValue).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setHidden(provHidden);
						iSiteConfiguration.setReadOnlyProvisionedHidden(((provHidden && _settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("Hidden").toString())) ? 1 : 0) != 0);
					}
					string provSubSitesHiddenValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("SubSitesHidden").toString());
					if ((object)provSubSitesHiddenValue != null)
					{
						iSiteConfiguration.setSubSitesHidden(global::java.lang.Boolean.valueOf(provSubSitesHiddenValue).booleanValue());
						// Unlike IntegratedSecurity and Hidden, this lock follows the key's
						// read-only state whatever the value is. GlobalSearchSite, UseOWA,
						// SupportsPreview and BrowserAuthentication follow the same rule.
						iSiteConfiguration.setReadOnlyProvisionedSubSitesHidden(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("SubSitesHidden").toString()));
					}
					string provDefaultSocialServerValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("DefaultSocialServer").toString());
					Log.severe(new global::java.lang.StringBuilder("Reading provDefaultSocialServerValue from ").append(keyPrefix).append("DefaultSocialServer").toString());
					if ((object)provDefaultSocialServerValue != null)
					{
						Log.severe(new global::java.lang.StringBuilder("Value is ").append(provDefaultSocialServerValue).toString());
						var provDefaultSocialServer = (global::java.lang.Boolean.valueOf(provDefaultSocialServerValue).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setDefaultSocialServer(provDefaultSocialServer);
						var provDefaultSocialServerReadOnly = (_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("DefaultSocialServer").toString()) ? 1 : 0);
						iSiteConfiguration.setReadOnlyProvisionedDefaultSocialServer(((provDefaultSocialServer && provDefaultSocialServerReadOnly != 0) ? 1 : 0) != 0);
					}
					string provGlobalSearchSiteValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("GlobalSearchSite").toString());
					if ((object)provGlobalSearchSiteValue != null)
					{
						// The GlobalSearchSite subkey feeds setDefaultSearchSite and its lock.
						iSiteConfiguration.setDefaultSearchSite(global::java.lang.Boolean.valueOf(provGlobalSearchSiteValue).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedDefaultSearchSite(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("GlobalSearchSite").toString()));
					}
					string provUseOwaValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("UseOWA").toString());
					if ((object)provUseOwaValue != null)
					{
						// The UseOWA subkey feeds setOpenInWebApps and its lock.
						iSiteConfiguration.setOpenInWebApps(global::java.lang.Boolean.valueOf(provUseOwaValue).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedOpenInWebApps(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("UseOWA").toString()));
					}
					string provSupportsPreviewValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("SupportsPreview").toString());
					if ((object)provSupportsPreviewValue != null)
					{
						iSiteConfiguration.setSupportsPreview(global::java.lang.Boolean.valueOf(provSupportsPreviewValue).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedSupportsPreview(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("SupportsPreview").toString()));
					}
					string provBrowserAuthenticationValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("BrowserAuthentication").toString());
					if ((object)provBrowserAuthenticationValue != null)
					{
						iSiteConfiguration.setBrowserAuthentication(global::java.lang.Boolean.valueOf(provBrowserAuthenticationValue).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedBrowserAuthentication(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("BrowserAuthentication").toString()));
					}
					string provSavePasswordValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("SavePassword").toString());
					if ((object)provSavePasswordValue != null)
					{
						// Applied without any read-only lock.
						iSiteConfiguration.setSavePassword(global::java.lang.Boolean.valueOf(provSavePasswordValue).booleanValue());
					}
					string defaultApplicationPage = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("DefaultApplicationPage").toString());
					if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(defaultApplicationPage))
					{
						// Falls back to a top-level "DefaultApplicationPage" value shared by all
						// sites.
						defaultApplicationPage = _settings.getValue("DefaultApplicationPage");
					}
					if ((object)defaultApplicationPage != null)
					{
						iSiteConfiguration.setDefaultApplicationPage(defaultApplicationPage);
						// The read-only check always looks at the per-site key, even when the
						// value came from the top-level fallback.
						iSiteConfiguration.setReadOnlyDefaultApplicationPage(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("DefaultApplicationPage").toString()));
					}
					// Uses the configuration's state after the IntegratedSecurity override, so an
					// override of "true" enables this lookup. The id is read from the nested
					// "IntegratedSecurity\ClientCertificateId" subkey.
					if (iSiteConfiguration.isIntegratedSecurity())
					{
						string provClientCertificateIdValue = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("IntegratedSecurity").append("\\").append("ClientCertificateId").toString());
						if ((object)provClientCertificateIdValue != null)
						{
							iSiteConfiguration.setClientCertificateId(provClientCertificateIdValue);
							iSiteConfiguration.setReadOnlyProvisionedClientCertificateId(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(keyPrefix)).append("IntegratedSecurity").append("\\").append("ClientCertificateId").toString()));
						}
					}
					((global::java.util.List)arrayList).add(iSiteConfiguration);
				}
			}
			return arrayList;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 95, 162, 119, 110, 163, 110, 163, 110, 163 })]
		public virtual int getAskForCheckin() 
		{
			// A missing value comes back as "", which matches nothing and gives -1. Only the words
			// "ask", "never" and "always" are accepted, ignoring case; digit strings are not.
			var @default = _preferences.get("Sidebar.AskForCheckinKey", "");
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(@default, "ask"))
			{
				return 0;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(@default, "never"))
			{
				return 2;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(@default, "always"))
			{
				return 1;
			}
			return -1;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(209)]
		public virtual int getAskForContentType() 
		{
			// Uses changeStringToInt, so only "true" or "false" are recognised; a missing value
			// gives -1.
			return changeStringToInt(_preferences.get("Sidebar.AskForContentTypeKey", ""));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(214)]
		public virtual int getWarnAboutCheckin() 
		{
			return changeStringToInt(_preferences.get("Sidebar.WarnAboutCheckinKey", ""));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(228)]
		public virtual string getId()
		{
			// Returns the fully qualified class name, which differs from the preference-store
			// class's id.
			return global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore>.Value.getName();
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Created lazily on first use and cached in the static field.
			if ((object)callerId == null)
			{
				callerId = new global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore.CallerIdImpl();
			}
			return callerId;
		}

		// Empty subclass; getCallerId creates an instance of it for the logger lookup.
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
