/*
 * Reads branding strings and images from provisioned settings stored under a "Branding" key, and
 * hands out one shared instance through getBrandingConfiguration. Every value lookup goes through
 * getBrandingValue, which returns null unless enterprise content was enabled when the instance was
 * built. String lookups try a locale-specific subkey first and then the plain subkey. Image
 * lookups treat the value as a file path, load it into a scaled SWT image, and return null after
 * logging if loading fails. Some getters substitute built-in product names or a fixed label when
 * branding supplies nothing.
 */
using System;
using java.util;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.settings;
using ikvm.@internal;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.extensions {


	public class BrandingConfigurationProvisioned : ProvisionedItem {
		private const string BrandingKey = "Branding";
		private const string ObvaroIconKey = "ObvaroIcon";
		private const string DialogKey = "Dialog";
		private const string ProductNameKey = "ProductName";
		private const string ProductNameFullKey = "Full";
		private const string ProductNameShortKey = "Short";
		private const string ProductURLKey = "ProductURL";
		private const string ProductURLAboutKey = "About";
		private const string ProductURLHelpKey = "Help";
		private const string BizcardResourceKey = "BizcardResource";
		private const string ExtensionsKey = "Extensions";
		private const string KeyNameSeparator = "\\";
		private const string Size16x16Key = "16x16";
		private const string Size32x32Key = "32x32";
		private const string Size164x314Key = "164x314";
		private readonly string OpenApplicationPageMenuItemLabelKey;
		private const string PersonalSiteKey = "PersonalSite";
		private const string K2WorklistTabNameKey = "K2WorklistTabName";
		private const string TopicsTabNameKey = "TopicsTabName";
		private static Logger Log = Logger.getLogger(ClassLiteral<BrandingConfigurationProvisioned>.Value.getName());

		private bool _isEnterprise;

		/// <summary>
		/// The single instance is built during static initialization from the settings provider,
		/// and getBrandingConfiguration returns that same object every time.
		/// </summary>
		private static BrandingConfigurationProvisioned config = new BrandingConfigurationProvisioned(Activator.getSettingsProvider());

		/// <exception cref="SecurityException"></exception>
		public virtual string getOpenApplicationPageMenuItemLabel() {
			return this.getBrandingString("OpenApplicationPageMenuItemLabel");
		}

		/// <exception cref="SecurityException"></exception>
		public virtual string getShortProductName() {
			String name = this.getBrandingString("ProductName\\Short");
			// Both null and empty values fall back to the built-in short name here.
			if (JTextUtil.IsNullOrEmpty(name)) {
				name = JTextUtil.getShortProdcutName();
			}
			return name;
		}

		/// <exception cref="SecurityException"></exception>
		public virtual Image getObvaroIcon16x16() {
			return this.getBrandingImage("ObvaroIcon\\16x16");
		}

		/// <exception cref="SecurityException"></exception>
		public virtual string getPersonalSite() {
			String brandingString = this.getBrandingString("PersonalSite");
			// Only null triggers the fallback, so an empty configured string is returned
			// unchanged.
			if (brandingString == null) {
				brandingString = "OneDrive";
			}
			return brandingString;
		}

		public static BrandingConfigurationProvisioned getBrandingConfiguration() {
			return config;
		}

		/// <exception cref="SecurityException"></exception>
		public virtual string getFullProductName() {
			String name = this.getBrandingString("ProductName\\Full");
			if (JTextUtil.IsNullOrEmpty(name)) {
				name = JTextUtil.getProdcutName();
			}
			return name;
		}

		/// <exception cref="SecurityException"></exception>
		public virtual Image getDialogImage164x314() {
			return this.getBrandingImage("Dialog\\164x314");
		}

		/// <exception cref="SecurityException"></exception>
		private BrandingConfigurationProvisioned(ISettingsProvider settings)
			: base(settings, "BrandingConfigurationProvisioned") {
			this.OpenApplicationPageMenuItemLabelKey = "OpenApplicationPageMenuItemLabel";
			// The enterprise flag is read once here, and nothing else in this class assigns it
			// afterwards.
			this._isEnterprise = JUIUtil.showEnterpriseContent();
		}

		/// <exception cref="SecurityException"></exception>
		private String getBrandingValue(String subkey) {
			// When enterprise content is off, every branding getter sees null, so callers get
			// their defaults or null.
			if (!this._isEnterprise) {
				return null;
			}
			else {
				// For example, subkey "Dialog\\164x314" reads the setting
				// "Branding\\Dialog\\164x314".
				return this.getValue("Branding\\" + subkey);
			}
		}

		/// <exception cref="SecurityException"></exception>
		private Image getBrandingImage(String subkey) {

			String path = "";
			Image image = null;
			// Any exception, including one caused by an unreadable path, is logged together with
			// the path and swallowed, so callers only ever see a null image.
			try {
				path = this.getBrandingValue(subkey);
				if (path != null) {
					Display display = Display.getDefault();
					// The image is created on the default Display and then passed through
					// JUIUtil's scaling.
					image = JUIUtil.createScaledImage(new Image(display, path));
				}
			}
			catch (Exception ex) {
				BrandingConfigurationProvisioned.Log.log(Level.SEVERE, "BrandingConfiguration: cannot load image " + path, ex);
			}

			return image;
		}

		/// <exception cref="SecurityException"></exception>
		private String getBrandingString(String subkey) {
			String prefix = subkey + "\\";
			String locale = Locale.getDefault().toString();
			// For example, with locale "en_US" the subkey "ProductURL\\Help" is first looked up as
			// "Branding\\ProductURL\\Help\\en-US", and then as "Branding\\ProductURL\\Help" if
			// that is null.
			String value = this.getBrandingValue(prefix + locale.Replace("_", "-"));
			if (value == null) {
				value = this.getBrandingValue(subkey);
			}
			return value;
		}

		/// <exception cref="SecurityException"></exception>
		public virtual Image getObvaroIcon32x32() {
			return this.getBrandingImage("ObvaroIcon\\32x32");
		}

		/// <exception cref="SecurityException"></exception>
		public virtual string getProductURLAbout() {
			return this.getBrandingString("ProductURL\\About");
		}

		/// <exception cref="SecurityException"></exception>
		public virtual string getProductURLHelp() {
			return this.getBrandingString("ProductURL\\Help");
		}

		/// <exception cref="SecurityException"></exception>
		/// <exception cref="NullPointerException"></exception>
		public virtual string getBizcardResource(String serverType) {
			// The server type is appended directly and no locale variant is tried, unlike
			// getBrandingString.
			return this.getBrandingValue("BizcardResource\\" + serverType);
		}

		public virtual Map getExtensionLabelsNlsMap(String serverType) {
			String extensionsKey = "BizcardResource\\" + serverType + "\\" + "Extensions";
			// Sub-item names come straight from ProvisionedSettings without the enterprise check.
			// Their labels, however, go through getBrandingString, which returns null when
			// enterprise content is off.
			String[] subItems = base.ProvisionedSettings.getSubItems("Branding\\" + extensionsKey);
			HashMap hashMap = new HashMap(subItems.Length);
			String[] array = subItems;
			for (int i = 0; i < array.Length; i++) {
				String subItem = array[i];
				String subItemKey = extensionsKey + "\\" + subItem;
				String brandingString = this.getBrandingString(subItemKey);
				if (brandingString != null) {
					hashMap.put(subItem, brandingString);
				}
				else {
					// With no branded label, the sub-item name maps to itself, so every listed
					// extension still gets an entry.
					hashMap.put(subItem, subItem);
				}
			}
			return hashMap;
		}

		public virtual string getK2WorklistTabName() {
			return this.getBrandingString("K2WorklistTabName");
		}

		public virtual string getCollageTabName() {
			return this.getBrandingString("TopicsTabName");
		}
	}
}
