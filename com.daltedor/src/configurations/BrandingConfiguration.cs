/*
 * Reads optional branding texts, tooltips, names, icons and folder values from a settings
 * provider, each under the Branding key. Every public property builds a backslash-joined subkey
 * and calls getBrandingString, which tries the current UI culture's variant before the plain value
 * and then a fallback supplied by the property. getBrandingValue performs the read through the
 * inherited ProvisionedItem.getValue and returns null unless the instance was built for enterprise
 * use. Properties without a fallback yield null when nothing is configured.
 */
using com.daltedor.settings;
using com.daltedor.utils;
using System;
using System.Globalization;

namespace com.daltedor.configurations {
	public class BrandingConfiguration : ProvisionedItem {
		/// <summary>
		/// Root segment of every branding key; getBrandingValue prepends it, so the subkey
		/// SaveMessageLabel is read as "Branding\SaveMessageLabel".
		/// </summary>
		protected const string BrandingKey = "Branding";

		// Sidebar configuration
		protected const string ObvaroIconKey = "ObvaroIcon";
		protected const string ShowSidebarLabelKey = "ShowSidebarLabel";
		protected const string HideSidebarLabelKey = "HideSidebarLabel";
		protected const string ShowExpandedSidebarSuperTipKey = "ExpandedSidebarSuperTip";
		protected const string ShowCollapsedSidebarSuperTipKey = "CollapsedSidebarSuperTip";

		// Customized ribbon menu
		protected const string SaveMessageIconKey = "SaveMessageIcon";
		protected const string SaveMessageLabelKey = "SaveMessageLabel";
		protected const string SaveMessageSuperTipKey = "SaveMessageSuperTip";

		protected const string SaveDraftMessageIconKey = "SaveDraftMessageIcon";
		protected const string SaveDraftMessageLabelKey = "SaveDraftMessageLabel";
		protected const string SaveDraftMessageSuperTipKey = "SaveDraftMessageSuperTip";

		protected const string SaveAttachmentIconKey = "SaveAttachmentIcon";
		protected const string SaveAttachmentLabelKey = "SaveAttachmentLabel";
		protected const string SaveAttachmentSuperTipKey = "SaveAttachmentSuperTip";

		protected const string SaveOnSendIconKey = "SaveOnSendIcon";
		protected const string SaveOnSendLabelKey = "SaveOnSendLabel";
		protected const string SaveOnSendSuperTipKey = "SaveOnSendSuperTip";

		protected const string SaveAndOpenOnSendIconKey = "SaveAndOpenOnSendIcon";
		protected const string SaveAndOpenOnSendLabelKey = "SaveAndOpenOnSendLabel";
		protected const string SaveAndOpenOnSendSuperTipKey = "SaveAndOpenOnSendSuperTip";

		protected const string ShowLocationIconKey = "ShowLocationIcon";
		protected const string ShowLocationLabelKey = "ShowLocationLabel";
		protected const string ShowLocationSuperTipKey = "ShowLocationSuperTip";
		protected const string ShowLocationMessageKey = "ShowLocationMessage";

		protected const string VerifyLinksAccessIconKey = "VerifyLinksAccessIcon";
		protected const string VerifyLinksAccessLabelKey = "VerifyLinksAccessLabel";
		protected const string VerifyLinksAccessSuperTipKey = "VerifyLinksAccessSuperTip";

		protected const string OpenInObvaroIconKey = "OpenInObvaroIcon";
		protected const string OpenInObvaroLabelKey = "OpenInObvaroLabel";

		// Used for email harmonization
		protected const string ObvaroIconMaskKey = "ObvaroIconMask";
		protected const string ShowSidebarKey = "ShowSidebar";
		protected const string HideSidebarKey = "HideSidebar";

		// Images sizes
		protected const string LogoKey = "Logo";
		protected const string DialogKey = "Dialog";
		protected const string SidebarKey = "Sidebar";
		protected const string SidebarLowerKey = "Lower";
		protected const string SidebarLowerBlackKey = "LowerBlack";
		protected const string SidebarUpperKey = "Upper";
		protected const string LoadingKey = "Loading";

		// Product name configrations
		protected const string ProductNameKey = "ProductName";
		protected const string FullProductNameKey = "Full";
		protected const string ProductNameShortKey = "Short";

		protected const string ProductURLKey = "ProductURL";
		protected const string ProductURLAboutKey = "About";
		protected const string ProductURLHelpKey = "Help";

		/// <summary>
		/// Joins key segments into the backslash-separated paths the provider receives, both
		/// between named segments and before the culture name.
		/// </summary>
		protected const string KeyNameSeparator = "\\";

		protected const string AboutDialogKey = "AboutDialog";
		protected const string VersionFormatKey = "VersionFormat";
		protected const string VersionKey = "Version";
		protected const string AboutDescriptionKey = "Description";

		// Images names
		protected const string Size16x16Key = "16x16";
		protected const string Size32x32Key = "32x32";
		protected const string Size47x210Key = "47x210";
		protected const string Size69x210Key = "69x210";
		protected const string Size47x317Key = "47x317";
		protected const string Size69x317Key = "69x317";
		protected const string Size69x400Key = "69x400";
		protected const string Size83x14Key = "83x14";
		protected const string Size165x28Key = "165x28";
		protected const string Size255x270Key = "255x270";
		protected const string Size255x339Key = "255x339";
		protected const string DarkKey = "Dark";

		// Reporistory name configrations
		protected const string RepositoryNameKey = "RepositoryName";
		protected const string PersonalSiteKey = "PersonalSite";

		protected const string DataFoldersKey = "DataFolders";
		protected const string DataFoldersLocalKey = "Local";
		protected const string DataFoldersRoamingKey = "Roaming";
		protected const string DataFoldersTempKey = "Temp";

		protected const string TopicsTabNameKey = "TopicsTabName";

		/// <summary>
		/// Set once by the constructor; when false, getBrandingValue returns null without touching
		/// the provider, so only properties with fallbacks return anything.
		/// </summary>
		private bool _isEnterprise;

		/// <summary>
		/// Passes an empty path to ProvisionedItem, whose getValue forwards keys to the provider as
		/// they stand, so the branding keys built below are used unprefixed.
		/// </summary>
		public BrandingConfiguration(ISettingsProvider settings, bool isEnterprise)
			: base(settings, string.Empty)
		{
			_isEnterprise = isEnterprise;
		}

		/// <summary>
		/// Returns the raw provider value for Branding plus the subkey, or null outside enterprise
		/// mode whatever is stored.
		/// </summary>
		protected string getBrandingValue(string subkey) {
			return _isEnterprise ? getValue(BrandingKey + KeyNameSeparator + subkey) : null;
		}

		/// <summary>
		/// Falls back only when both the culture-specific and the plain lookup give null; a
		/// non-null empty result is returned as is and does not select the default.
		/// </summary>
		protected string getBrandingString(string subkey, string defVal) {
			return getBrandingString(subkey) ?? defVal;
		}

		/// <summary>
		/// Depends on the UI culture of the calling thread, so the same property can return
		/// different strings on threads with different UI cultures.
		/// </summary>
		protected string getBrandingString(string subkey) {
			string uiLanguage = System.Globalization.CultureInfo.CurrentUICulture.Name;
			// A culture-specific value wins, for example "ProductName\Short\fr-FR", before the
			// value without a culture; the UI culture is used, not CurrentCulture.
			return getBrandingValue(subkey + KeyNameSeparator + uiLanguage) ?? getBrandingValue(subkey);
		}

		/// <summary>
		/// Two-segment key: with a UI culture of de-DE this tries
		/// "Branding\ShowSidebar\ShowSidebarLabel\de-DE", then
		/// "Branding\ShowSidebar\ShowSidebarLabel", and returns null if neither is set.
		/// </summary>
		public string ShowSidebarLabel
		{
			get
			{
				return getBrandingString(ShowSidebarKey + KeyNameSeparator + ShowSidebarLabelKey);
			}
		}

		/// <summary>
		/// Sits under the HideSidebar segment rather than ShowSidebar, unlike the other sidebar
		/// texts.
		/// </summary>
		public string HideSidebarLabel
		{
			get
			{
				return getBrandingString(HideSidebarKey + KeyNameSeparator + HideSidebarLabelKey);
			}
		}

		/// <summary>
		/// The expanded and collapsed tooltips share the ShowSidebar segment and differ only in the
		/// last segment.
		/// </summary>
		public string ShowExpandedSidebarSuperTip
		{
			get
			{
				return getBrandingString(ShowSidebarKey + KeyNameSeparator + ShowExpandedSidebarSuperTipKey);
			}
		}

		public string ShowCollapsedSidebarSuperTip
		{
			get
			{
				return getBrandingString(ShowSidebarKey + KeyNameSeparator + ShowCollapsedSidebarSuperTipKey);
			}
		}

		/// <summary>
		/// Reads the short name; outside enterprise mode or when it is unset, this yields
		/// ProductUtils.FamilyProdcutName.
		/// </summary>
		public string ProductName {
			get {
				return getBrandingString(ProductNameKey + KeyNameSeparator + ProductNameShortKey, ProductUtils.FamilyProdcutName);
			}
		}

		/// <summary>
		/// No fallback: null unless an enterprise install stores "Branding\AboutDialog\Version" or
		/// a culture variant of it.
		/// </summary>
		public string Version {
			get {
				return getBrandingString(AboutDialogKey + KeyNameSeparator + VersionKey);
			}
		}

		public string AboutDescription {
			get {
				return getBrandingString(AboutDialogKey + KeyNameSeparator + AboutDescriptionKey);
			}
		}

		/// <summary>
		/// Three-step chain: the configured full name, then the configured short name, then
		/// ProductUtils.FullFamilyProdcutName. The inner short-name lookup runs on every call,
		/// because it is evaluated as an argument even when a full name is configured.
		/// </summary>
		public string FullProductName {
			get {
				return getBrandingString(ProductNameKey + KeyNameSeparator + FullProductNameKey, getBrandingString(ProductNameKey + KeyNameSeparator + ProductNameShortKey, ProductUtils.FullFamilyProdcutName));
			}
		}

		/// <summary>
		/// Never null: a configured value wins, otherwise the built-in address is returned.
		/// </summary>
		public string ProductURLAbout {
			get {
				return getBrandingString(ProductURLKey + KeyNameSeparator + ProductURLAboutKey) ?? "http://product.example";
			}
		}

		/// <summary>
		/// The built-in fallback contains a {lang} placeholder that this getter leaves in place, so
		/// callers receive the template.
		/// </summary>
		public string ProductURLHelp {
			get {
				return getBrandingString(ProductURLKey + KeyNameSeparator + ProductURLHelpKey) ?? "https://product.example/{lang}/documentation/sharepoint/outlook/onlinehelp";
			}
		}

		/// <summary>
		/// Single-segment key read directly under Branding; the ribbon labels and tooltips below
		/// follow the same pattern and return null when unset.
		/// </summary>
		public string SaveMessageLabel
		{
			get
			{
				return getBrandingString(SaveMessageLabelKey);
			}
		}

		public string SaveDraftMessageLabel
		{
			get
			{
				return getBrandingString(SaveDraftMessageLabelKey);
			}
		}

		public string SaveAttachmentLabel
		{
			get
			{
				return getBrandingString(SaveAttachmentLabelKey);
			}
		}

		public string SaveOnSendLabel
		{
			get
			{
				return getBrandingString(SaveOnSendLabelKey);
			}
		}

		public string SaveAndOpenOnSendLabel
		{
			get
			{
				return getBrandingString(SaveAndOpenOnSendLabelKey);
			}
		}

		public string ShowLocationLabel
		{
			get
			{
				return getBrandingString(ShowLocationLabelKey);
			}
		}

		/// <summary>
		/// Same lookup as the labels; the result is returned as stored, with no formatting applied
		/// here.
		/// </summary>
		public string ShowLocationMessage
		{
			get
			{
				return getBrandingString(ShowLocationMessageKey);
			}
		}

		public string ShowLocationSuperTip
		{
			get
			{
				return getBrandingString(ShowLocationSuperTipKey);
			}
		}

		public string VerifyLinksAccessLabel
		{
			get
			{
				return getBrandingString(VerifyLinksAccessLabelKey);
			}
		}

		public string VerifyLinksAccessSuperTip
		{
			get
			{
				return getBrandingString(VerifyLinksAccessSuperTipKey);
			}
		}

		/// <summary>
		/// Reads the key "Branding\OpenInObvaroLabel" through the same culture-first lookup.
		/// </summary>
		public string OpenInHarmonyLabel
		{
			get
			{
				return getBrandingString(OpenInObvaroLabelKey);
			}
		}

		/// <summary>
		/// Returns the icon setting as the stored string, through the same culture-first lookup as
		/// the text properties.
		/// </summary>
		public string OpenInHarmonyIcon
		{
			get
			{
				return getBrandingString(OpenInObvaroIconKey);
			}
		}

		public string SaveAttachmentSuperTip
		{
			get
			{
				return getBrandingString(SaveAttachmentSuperTipKey);
			}
		}

		public string SaveMessageSuperTip
		{
			get
			{
				return getBrandingString(SaveMessageSuperTipKey);
			}
		}

		public string SaveDraftMessageSuperTip
		{
			get
			{
				return getBrandingString(SaveDraftMessageSuperTipKey);
			}
		}

		public string SaveOnSendSuperTip
		{
			get
			{
				return getBrandingString(SaveOnSendSuperTipKey);
			}
		}

		public string SaveAndOpenOnSendSuperTip
		{
			get
			{
				return getBrandingString(SaveAndOpenOnSendSuperTipKey);
			}
		}

		/// <summary>
		/// No fallback, so callers get null unless an enterprise install configures it.
		/// </summary>
		public string RepositoryName
		{
			get
			{
				return getBrandingString(RepositoryNameKey);
			}
		}

		/// <summary>
		/// Falls back to the literal "OneDrive" when nothing is configured or outside enterprise
		/// mode.
		/// </summary>
		public string PersonalSite {
			get {
				return getBrandingString(PersonalSiteKey, "OneDrive");
			}
		}

		/// <summary>
		/// The three data folder values share the DataFolders segment, for example
		/// "Branding\DataFolders\Local"; this getter returns the string as stored, without
		/// expanding it.
		/// </summary>
		public string DataFoldersLocal {
			get {
				return getBrandingString(DataFoldersKey + KeyNameSeparator + DataFoldersLocalKey);
			}
		}

		public string DataFoldersRoaming {
			get {
				return getBrandingString(DataFoldersKey + KeyNameSeparator + DataFoldersRoamingKey);
			}
		}

		public string DataFoldersTemp {
			get {
				return getBrandingString(DataFoldersKey + KeyNameSeparator + DataFoldersTempKey);
			}
		}

		/// <summary>
		/// Null when unset or outside enterprise mode, like the other properties without a
		/// fallback.
		/// </summary>
		public string TopicsTabName
		{
			get
			{
				return getBrandingString(TopicsTabNameKey);
			}
		}
	}
}
