/*
 * Exposes site-related settings as typed getters over one shared instance, built at class load
 * from the common settings provider with an empty prefix. Each getter reads a single key through
 * the inherited getValue, getBooleanValue, getIntValue or isReadOnly, passing its own default
 * where one applies. Only the hide-limited-sites flag is written back. The sort descriptor is
 * reparsed on every call by a private helper that both sort getters share, so a malformed value
 * yields null for both and is logged each time.
 */
using System;

using ikvm.@internal;

using java.lang;

using java.util.logging;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.extensions;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar
{
	public class GlobalSitesConfiguration : ProvisionedItem
	{
		/// <summary>
		/// Logs under the name of ConfigurationProviderBase rather than this class.
		/// </summary>
		private static Logger Log = Logger.getLogger(ClassLiteral<ConfigurationProviderBase>.Value.getName());
		private const string GetAllMaxLimitKey = "GetAllMaxLimit";
		private const string DisableCustomCredentialsKey = "DisableCustomCredentials";
		private const string HideLimitedOrNoAccessSitesKey = "HideLimitedOrNoAccessSites";
		private const string ExcludeLibraryByNameFilterKey = "ExcludeLibraryByNameFilter";
		private const string SitesSortDescriptorKey = "SitesSortDescriptor";
		private const string ShowLibrarySyncKey = "ShowLibrarySync";
		private const string SavePasswordKey = "SavePassword";
		private const string SavePasswordFeatureEnabledKey = "SavePasswordFeatureEnabled";
		private const string EditUserNameEnabledKey = "EditUserNameEnabled";
		private const string DefaultConnectURL = "DefaultConnectURL";
		private const string AbortConnectionIfAuthenticationFails = "AbortConnectionIfAuthenticationFails";
		
		private const string SupportBeldadexETMKey = "SupportBeldadexETM";
		private const string BeldadexContentTypeTemplateIdKey = "ContentTypeTemplateId";
		private const string CreateOfficeDocumentsWithWebDavKey = "CreateOfficeDocumentsWithWebDav";
		private const string UpgradeTermsetSchemaKey = "UpgradeTermsetSchema";

		/// <summary>
		/// Default passed for the GetAllMaxLimit key in getLCItemsLimit.
		/// </summary>
		private const int GetAllMaxLimit = 5000;
		/// <summary>
		/// Created once during type initialization; getGlobalSitesConfiguration returns this same
		/// instance every time.
		/// </summary>
		private static GlobalSitesConfiguration config = new GlobalSitesConfiguration(com.daltedor.common.Activator.getSettingsProvider());


		/// <summary>
		/// Private, so all access goes through the shared instance.
		/// </summary>
		private GlobalSitesConfiguration(ISettingsProvider settings) : base(settings, "")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GlobalSitesConfiguration getGlobalSitesConfiguration()
		{
			return config;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getTermsetSchemaVersion()
		{
			// Returns the raw setting text; no parsing is done and no default is passed.
			return getValue(UpgradeTermsetSchemaKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSavePasswordFeatureEnabled()
		{
			return getBooleanValue(SavePasswordFeatureEnabledKey, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool supportBeldadexTemplateManager()
		{
			return getBooleanValue(SupportBeldadexETMKey, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool createOfficeDocsWithWebDav()
		{
			return getBooleanValue(CreateOfficeDocumentsWithWebDavKey, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getBeldadexContentTypeTemplateId()
		{
			// Reads a nested key: "SupportBeldadexETM\ContentTypeTemplateId".
			return getValue(JTextUtil.format("{0}\\{1}", SupportBeldadexETMKey, BeldadexContentTypeTemplateIdKey));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getSavePasswordDefaultValue()
		{
			return getBooleanValue(SavePasswordKey, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSavePasswordReadonly()
		{
			// Reports whether the SavePassword key is locked against change, which is separate
			// from its default value.
			return isReadOnly(SavePasswordKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEditUserNameEnabled()
		{
			// The default comes from branding rather than a fixed constant.
			return getBooleanValue(EditUserNameEnabledKey, BrandingProvider.DefaultEditUserNameEnabled.isTrue(new object[0]));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getDisableCustomCredentials()
		{
			return getBooleanValue(DisableCustomCredentialsKey, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getHideLimitedOrNoAccessSites()
		{
			return getBooleanValue(HideLimitedOrNoAccessSitesKey, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHideLimitedOrNoAccessSites(bool value)
		{
			// Stored as the text "true" or "false".
			setValue(HideLimitedOrNoAccessSitesKey, java.lang.Boolean.toString(value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isHideLimitedOrNoAccessSitesReadOnly()
		{
			return isReadOnly(HideLimitedOrNoAccessSitesKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDefaultConnectURL()
		{
			return getValue(DefaultConnectURL);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getShowLibrarySync()
		{
			// Converts a null setting to an empty string for callers.
			return JTextUtil.nullToEmpty(getValue(ShowLibrarySyncKey));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getAbortConnectionIfAuthenticationFails()
		{
			return getBooleanValue(AbortConnectionIfAuthenticationFails, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLCItemsLimit()
		{
			return getIntValue(GetAllMaxLimitKey, GetAllMaxLimit);
		}

		/// <summary>
		/// Expects exactly two space-separated tokens, column then direction. Java split drops
		/// trailing empty strings, so "Title asc " gives ["Title","asc"]. "Title" gives one token
		/// and "Title  asc" (double space) gives three; both are logged as SEVERE and return null.
		/// Empty or missing values return null without logging.
		/// </summary>
		private string[] validateSitesSortDescriptionValue()
		{
			string _value = getValue(SitesSortDescriptorKey);

			if (JTextUtil.IsNullOrEmpty(_value))
			{
				return null;
			}

			string[] values = java.lang.String.instancehelper_split(_value, " ");

			if (values.Length != 2)
			{
				Log.log(Level.SEVERE, new StringBuilder("The SitesSortDescriptor in the registry is not configured properly: ").append(_value).toString());
				return null;
			}

			return values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string[] getExcludeLibraryByNameFilter()
		{
			string _value = getValue(ExcludeLibraryByNameFilterKey);

			if (JTextUtil.notEmpty(_value))
			{
				// Splits on commas and trims each entry, so "SiteAssets, Teams Wiki Data" yields
				// two names.
				return JTextUtil.splitAndTrim(_value, ",");
			}
			else
			{
				// Default exclusion list, used when the key is empty or missing.
				return new string[] { "SiteCollectionImages", "SiteCollectionDocuments", "SiteAssets", "FormServerTemplates", "WorkflowTasks", "Teams Wiki Data", "SiteNewsfeed" };
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSortColumnName()
		{
			// Both sort getters reparse the setting, so a bad value is logged once per call.
			string[] values = validateSitesSortDescriptionValue();

			return (values == null) ? null : values[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSortColumnDirection()
		{
			string[] values = validateSitesSortDescriptionValue();

			return (values == null) ? null : values[1];
		}
	}
}
