using com.daltedor.settings;
using org.eclipse.jface.preference;
using org.eclipse.ui.plugin;
using org.osgi.framework;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Plug-in class of the sidebar bundle: keeps the running instance, gives the bundle's
	/// preference store as a string store for the sidebar's saved state, and the length of the
	/// evaluation period written into a new evaluation licence.
	/// </summary>
	public class Activator : AbstractUIPlugin
	{
		public const string PLUGIN_ID = "com.daltedor.sharepoint.sidebar";

		/// <summary>
		/// Help context of the sidebar's main area.
		/// </summary>
		public const string SIDEBAR_HELP_CONTEXT = PLUGIN_ID + ".sidebar";

		/// <summary>
		/// Days an evaluation licence runs from the day it is created.
		/// </summary>
		public const int EVALUATION_DAYS = 30;

		internal static Activator plugin;

		public Activator()
		{
		}

		public override void start(BundleContext context)
		{
			base.start(context);
			plugin = this;
		}

		public override void stop(BundleContext context)
		{
			plugin = null;
			base.stop(context);
		}

		/// <summary>
		/// Null before start() and after stop().
		/// </summary>
		public static Activator getDefault()
		{
			return plugin;
		}

		/// <summary>
		/// Length of the evaluation period in milliseconds.
		/// </summary>
		public static long getEvaluationPeriod()
		{
			return EVALUATION_DAYS * 24L * 60 * 60 * 1000;
		}

		public static IMergedSettingsProvider getSettingsProvider()
		{
			return (IMergedSettingsProvider)com.daltedor.common.Activator.getSettingsProvider();
		}

		/// <summary>
		/// Value saved under the key in the bundle's preference store; null when none was saved.
		/// </summary>
		public static string getStoreProperty(string key)
		{
			IPreferenceStore store = getDefault().getPreferenceStore();
			return store.contains(key) ? store.getString(key) : null;
		}

		/// <summary>
		/// Saves the value under the key at once.
		/// </summary>
		public static void saveStoreProperty(string key, string value)
		{
			IPreferenceStore store = getDefault().getPreferenceStore();
			store.setValue(key, value ?? "");
			if (store.needsSaving() && store is IPersistentPreferenceStore)
			{
				((IPersistentPreferenceStore)store).save();
			}
		}
	}
}
