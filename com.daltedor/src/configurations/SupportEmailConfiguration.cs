/*
 * Declares the support email settings and lets listeners subscribe to their change notifications.
 */
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class SupportEmailConfiguration : BaseConfigurationElement<SupportEmailConfiguration>
	{
		public static void addHandler(ISettingChangeListener handler)
		{
			SupportEmailConfiguration.Change += handler.OnChange;
		}

		/// <summary>
		/// Delegate removal matches by target and method, so pass the same listener instance that
		/// was given to addHandler.
		/// </summary>
		public static void removeHandler(ISettingChangeListener handler)
		{
			SupportEmailConfiguration.Change -= handler.OnChange;
		}

		public static readonly SupportEmailConfiguration MainPageSupportEmail =
		Create("MainPageSupportEmail", "support@product.example")
		.TrackUsageOnly();
		/// <summary>
		/// Derived from MainPageSupportEmail through PropCreate rather than declared as its own
		/// top-level entry.
		/// </summary>
		public static readonly SupportEmailConfiguration DisableSupportEmail =
		  MainPageSupportEmail.PropCreate("DisableSupportEmail");
	}



}
