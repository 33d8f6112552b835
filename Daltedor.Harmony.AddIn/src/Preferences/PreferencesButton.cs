/*
 * Ribbon button that opens the add-in's preferences. Its key tip is HP, and its screentip is built
 * from the branding's full product name. Each press adds to a usage counter chosen by the kind of
 * window it came from.
 */
using com.daltedor.configurations;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.AddIn.Properties;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn.Preferences
{
	public class PreferencesButton : RibbonButtonBase
	{
		public PreferencesButton(HarmonyAddIn harmony)
			: base(harmony, "PreferencesLauncher")
		{
			_keyTip = "HP";
		}

		protected HarmonyAddIn Harmony
		{
			get
			{
				return (HarmonyAddIn)_harmony;
			}
		}

		public override string GetScreentip(IRibbonControl control)
		{
			return string.Format(DisplayStrings.PreferencesButtonOptions, ((BrandingConfiguration)_harmony.ConfigurationProvider.BrandingConfiguration).FullProductName);
		}

		public override bool GetEnabled(IRibbonControl control)
		{
			// The button stays disabled while HarmonyConfig forbids running; otherwise
			// IsAvailable(true) decides.
			if (!HarmonyConfig.IsAllowedToRun)
				return false;
			return _harmony.IsAvailable(true);
		}

		public override void OnAction(IRibbonControl control, bool pressed)
		{
			_harmony.OpenPreferences();

			// The press counts as PreferencesExplorer when it comes from an Explorer window, and
			// as PreferencesInspector otherwise.
			UsageConfiguration.Increment(control.Context is Explorer ?UsageInfo.PreferencesExplorer : UsageInfo.PreferencesInspector);
		}
		public override UsageInfo GetUsageInfoVisibility()
		{
			return UsageInfo.PreferencesVisiblility;
		}
	}
}
