/*
 * Declares the BrowserAuthentication configuration root and its child settings, and lets settings
 * change listeners subscribe to writes on any of them.
 */
namespace com.daltedor.configurations {
	public class BrowserAuthenticationConfiguration : BaseConfigurationElement<BrowserAuthenticationConfiguration> {

		/** Configurations for the browser authentication sub key. */
		public static readonly BrowserAuthenticationConfiguration BrowserAuthentication = Create("BrowserAuthentication");
		/// <summary>
		/// KeyCreate reads "BrowserAuthentication\auto-close"; the bool default becomes the string
		/// "True".
		/// </summary>
		public static readonly BrowserAuthenticationConfiguration BrowserAuthAutoClose = BrowserAuthentication.KeyCreate("auto-close", true);
		public static readonly BrowserAuthenticationConfiguration UseSwtBrowser = BrowserAuthentication.KeyCreate("use-swt-browser");
		/// <summary>
		/// TrackUsageOnly runs after KeyCreate, whose Initialize sets tracking to Allow, so the
		/// usage-only mode sticks.
		/// </summary>
		public static readonly BrowserAuthenticationConfiguration SharedSaveCookies = BrowserAuthentication.KeyCreate("shared-save-cookies").TrackUsageOnly();
		public static readonly BrowserAuthenticationConfiguration BrowserAuthReturnUrl = BrowserAuthentication.KeyCreate("return-url");
		public static readonly BrowserAuthenticationConfiguration BrowserAuthStrictMatch = BrowserAuthentication.KeyCreate("strict-match", true);
		public static readonly BrowserAuthenticationConfiguration UseModernAuthentication = BrowserAuthentication.KeyCreate("use-modern-authentication");

        /** Set a listener for change events in this configration namespace */
		public static void addHandler( settings.ISettingChangeListener handler ) {
			// The Change event is static per element class, so the handler fires for every
			// BrowserAuthenticationConfiguration whose effective value a write changes.
			Change += handler.OnChange;
		}

		/** Remove a listener for change events in this configration namespace */
		public static void removeHandler( settings.ISettingChangeListener handler ) {
			Change -= handler.OnChange;
		}
	}
}
