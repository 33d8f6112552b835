#pragma warning disable 1058, 0219

namespace com.daltedor.sharepoint.sidebar.provisioning
{
	/// <summary>
	/// Provisioning source backed by a settings provider, where each site is a sub-item under
	/// "Sites". The check-in and content-type prompts come from a separate preferences object.
	/// </summary>
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore" })]
	public class RegistryProvisioningStore : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource
	{
		private  global::com.daltedor.settings.ISettingsProvider _settings;

		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
		private static global::java.util.logging.Logger Log;

		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private global::com.daltedor.common.win32.prefs.IPreferences _preferences;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 233, 59, 232, 71, 108, 104 })]
		public RegistryProvisioningStore(global::com.daltedor.settings.ISettingsProvider settings) 
		{ 
			_settings = null;
			// The prompt preferences read by getAskForCheckin, getAskForContentType and
			// getWarnAboutCheckin come from this object, not from _settings.
			_preferences = global::com.daltedor.common.win32.prefs.RegistryPreferences.__nfdc8670cb45d1de3dd43e7e1;
			_settings = settings;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 88, 162, 110, 99, 110, 99 })]
		private int changeStringToInt(string value) 
		{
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
			Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore>.Value.getName(), getCallerId());
		}

		// Builds one site per sub-item under "Sites". A site is first built from the properties of
		// its key. Child values under "Sites\name\" then override those settings and may lock
		// them. Sites whose server type has no connection factory are logged and left out.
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
			string[] subItems = _settings.getSubItems("Sites");
			var arrayList = new global::java.util.ArrayList(subItems.Length);
			string[] array = subItems;
			foreach (string text6 in array)
			{
				string text = new global::java.lang.StringBuilder("Sites\\").append(text6).toString();
				string text2 = _settings.getProperty(text, "url");
				// The address comes from the "url" property, falling back to the key's own value.
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text2))
				{
					text2 = _settings.getValue(text);
					if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text2))
					{
						// An entry with no address is skipped. If its key is writable, the entry
						// is also deleted, so reading the sites can change the settings.
						if (_settings.isReadOnly(text))
						{
							continue;
						}
						_settings.deleteValue(text, false);
						continue;
					}
				}
				string text3 = _settings.getProperty(text, "integratedSecurity");
				// Property flags: a missing or empty value, or exactly "0", means false. Any other
				// text means true, so "false" gives 1 here.
				var num = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text3)) ? (global::java.lang.String.instancehelper_equals(text3, "0") ? 0 : 1) : 0);
				string property = _settings.getProperty(text, "subSitesHidden");
				var num2 = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(property)) ? (global::java.lang.String.instancehelper_equals(property, "0") ? 0 : 1) : 0);
				string text4 = _settings.getProperty(text, "defaultSocialServer");
				var num3 = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text4)) ? (global::java.lang.String.instancehelper_equals(text4, "0") ? 0 : 1) : 0);
				string property2 = _settings.getProperty(text, "GlobalSearchSite");
				var num4 = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(property2)) ? (global::java.lang.String.instancehelper_equals(property2, "0") ? 0 : 1) : 0);
				string text5 = _settings.getProperty(text, "useOWA");
				var num5 = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text5)) ? (global::java.lang.String.instancehelper_equals(text5, "0") ? 0 : 1) : 0);
				string supportsPreviewValue = _settings.getProperty(text, "SupportsPreview");
				// A missing preview value gives UNKNOWN, "0" gives NOT_SUPPORTED and anything else
				// gives SUPPORTED.
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus supportsPreview = (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(supportsPreviewValue)) ? ((global::java.lang.String.instancehelper_equals(supportsPreviewValue, "0") ? global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.NotSupported : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.UserEnabled)) : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.Default;
				string text7 = _settings.getProperty(text, "BrowserAuthentication");
				var num6 = ((!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text7)) ? (global::java.lang.String.instancehelper_equals(text7, "0") ? 0 : 1) : 0);
				string text8 = ((num != 0) ? _settings.getProperty(text, "ClientCertificateId") : null);
				// Integrated sign-in takes precedence over browser sign-in. With neither flag set,
				// the site uses CUSTOM.
				global::com.daltedor.contentlibrary.AuthenticationType authenticationType = (num != 0) ? com.daltedor.contentlibrary.AuthenticationType.INTEGRATED : ((num6 == 0) ? com.daltedor.contentlibrary.AuthenticationType.CUSTOM : com.daltedor.contentlibrary.AuthenticationType.BROWSER);
				string property3 = _settings.getProperty(text, "force");
				// "force" defaults to true when missing or empty. Otherwise only exactly "1" is
				// true, so both "0" and "true" give false, unlike the other flags.
				var num7 = (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(property3) ? global::java.lang.String.instancehelper_equals(property3, "1") : true) ? 1 : 0;
				string property4 = _settings.getProperty(text, "serverType");
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(property4))
				{
					// Falls back to the child value "ServerType", whose capitalisation differs
					// from the "serverType" property.
					property4 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text)).append("\\ServerType").toString());
				}
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = global::com.daltedor.sharepoint.sidebar.extensions.SiteConfiguration.createProvisionedSiteConfiguration(text6, text2, num2 != 0, num3 != 0, num4 != 0, num5 != 0, supportsPreview, authenticationType, global::java.lang.Boolean.valueOf(num7 != 0), null, property4, null, false, this, text8, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.Provisioned);
				// An unknown server type drops the site after any deletion above has already
				// happened.
				if (global::com.daltedor.contentlibrary.ContentSiteConnection.getFactory(iSiteConfiguration.getServerType()) == null)
				{
					var logger = Log;
					var level = global::java.util.logging.Level.SEVERE;
					var o = global::com.daltedor.common.JTextUtil.format("ServerType '{0}' is empty or not supported. You must specify a correct server type for provisioning.", new object[] { property4 });
					logger.log(level, (string)o);
				}
				else
				{
					// Prefix for the per-site child values, e.g. "Sites\Docs\".
					string text9 = new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text)).append("\\").toString();
					string value = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("IntegratedSecurity").toString());
					// Child values use Boolean.valueOf, which is true only for "true" in any case.
					// A property of "1" means true, but a child value of "1" means false.
					if ((object)value != null)
					{
						var num8 = (global::java.lang.Boolean.valueOf(value).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setIntegratedSecurity(num8);
						// IntegratedSecurity, Hidden and DefaultSocialServer are locked only when
						// the value is true and the key is read-only, so a read-only false stays
						// editable.
						iSiteConfiguration.setReadOnlyProvisionedIntegratedSecurity(((num8 && _settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("IntegratedSecurity").toString())) ? 1 : 0) != 0);
					}
					string value2 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("Hidden").toString());
					if ((object)value2 != null)
					{
						var num9 = (global::java.lang.Boolean.valueOf(value2).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setHidden(num9);
						iSiteConfiguration.setReadOnlyProvisionedHidden(((num9 && _settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("Hidden").toString())) ? 1 : 0) != 0);
					}
					string value3 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("SubSitesHidden").toString());
					if ((object)value3 != null)
					{
						iSiteConfiguration.setSubSitesHidden(global::java.lang.Boolean.valueOf(value3).booleanValue());
						// SubSitesHidden, GlobalSearchSite, UseOWA, SupportsPreview and
						// BrowserAuthentication are locked whenever their key is read-only,
						// whatever the value.
						iSiteConfiguration.setReadOnlyProvisionedSubSitesHidden(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("SubSitesHidden").toString()));
					}
					string value4 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("DefaultSocialServer").toString());
					Log.severe(new global::java.lang.StringBuilder("Reading provDefaultSocialServerValue from ").append(text9).append("DefaultSocialServer").toString());
					if ((object)value4 != null)
					{
						Log.severe(new global::java.lang.StringBuilder("Value is ").append(value4).toString());
						var num10 = (global::java.lang.Boolean.valueOf(value4).booleanValue() ? 1 : 0) != 0;
						iSiteConfiguration.setDefaultSocialServer(num10);
						var num11 = (_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("DefaultSocialServer").toString()) ? 1 : 0);
						iSiteConfiguration.setReadOnlyProvisionedDefaultSocialServer(((num10 && num11 != 0) ? 1 : 0) != 0);
					}
					string value5 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("GlobalSearchSite").toString());
					if ((object)value5 != null)
					{
						iSiteConfiguration.setDefaultSearchSite(global::java.lang.Boolean.valueOf(value5).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedDefaultSearchSite(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("GlobalSearchSite").toString()));
					}
					string value6 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("UseOWA").toString());
					if ((object)value6 != null)
					{
						iSiteConfiguration.setOpenInWebApps(global::java.lang.Boolean.valueOf(value6).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedOpenInWebApps(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("UseOWA").toString()));
					}
					string value7 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("SupportsPreview").toString());
					if ((object)value7 != null)
					{
						iSiteConfiguration.setSupportsPreview(global::java.lang.Boolean.valueOf(value7).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedSupportsPreview(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("SupportsPreview").toString()));
					}
					string value8 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("BrowserAuthentication").toString());
					if ((object)value8 != null)
					{
						iSiteConfiguration.setBrowserAuthentication(global::java.lang.Boolean.valueOf(value8).booleanValue());
						iSiteConfiguration.setReadOnlyProvisionedBrowserAuthentication(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("BrowserAuthentication").toString()));
					}
					string value9 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("SavePassword").toString());
					if ((object)value9 != null)
					{
						// SavePassword can be preset but is never locked.
						iSiteConfiguration.setSavePassword(global::java.lang.Boolean.valueOf(value9).booleanValue());
					}
					string text10 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("DefaultApplicationPage").toString());
					// Falls back to the top-level "DefaultApplicationPage" value. The lock is
					// still checked only on the per-site key, so a fallback page is locked only if
					// that per-site key is read-only.
					if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text10))
					{
						text10 = _settings.getValue("DefaultApplicationPage");
					}
					if ((object)text10 != null)
					{
						iSiteConfiguration.setDefaultApplicationPage(text10);
						iSiteConfiguration.setReadOnlyDefaultApplicationPage(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("DefaultApplicationPage").toString()));
					}
					// Checked after the IntegratedSecurity override, so the certificate follows
					// the final sign-in state. Its path is
					// "Sites\name\IntegratedSecurity\ClientCertificateId".
					if (iSiteConfiguration.isIntegratedSecurity())
					{
						string value10 = _settings.getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("IntegratedSecurity").append("\\").append("ClientCertificateId").toString());
						if ((object)value10 != null)
						{
							iSiteConfiguration.setClientCertificateId(value10);
							iSiteConfiguration.setReadOnlyProvisionedClientCertificateId(_settings.isReadOnly(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)text9)).append("IntegratedSecurity").append("\\").append("ClientCertificateId").toString()));
						}
					}
					((global::java.util.List)arrayList).add(iSiteConfiguration);
				}
			}
			return arrayList;
		}

		// Only the words "ask", "always" and "never" in any case are accepted, not the digits the
		// preference-store version also takes. An unset key reads as "" and gives -1.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 95, 162, 119, 110, 163, 110, 163, 110, 163 })]
		public virtual int getAskForCheckin() 
		{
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
			// An unset key reads as "" and gives -1.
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
			return global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore>.Value.getName();
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if ((object)callerId == null)
			{
				callerId = new global::com.daltedor.sharepoint.sidebar.provisioning.RegistryProvisioningStore.CallerIdImpl();
			}
			return callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
