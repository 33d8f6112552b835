/*
 * Eclipse UI plugin activator that keeps its own instance and its instance-scope preference node
 * in static fields, so other code can reach them through static getters. Preferences exist only
 * after start has run.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.cookieshelper
{
	public class Activator : org.eclipse.ui.plugin.AbstractUIPlugin
	{
		public const string PLUGIN_ID = "com.daltedor.sharepoint.cookieshelper";

		private static org.eclipse.core.runtime.preferences.IEclipsePreferences _preferences;

		private static java.util.logging.Logger LOGGER;

		private static Activator plugin;

		static Activator()
		{
		    LOGGER = java.util.logging.Logger.getLogger(PLUGIN_ID);
		}

		public Activator()
		{
			// Each construction overwrites the shared instance that getDefault returns.
			plugin = this;
		}

		public override void start(org.osgi.framework.BundleContext context)
		{
		    base.start(context);
		    // Fetched after base.start, so getEclipsePreferences returns null until then.
		    _preferences = new org.eclipse.core.runtime.preferences.InstanceScope().getNode(PLUGIN_ID);
		}

		public static org.eclipse.core.runtime.preferences.IEclipsePreferences getEclipsePreferences()
		{
		    return _preferences;
		}

		public override void stop(org.osgi.framework.BundleContext context)
		{
			base.stop(context);
		}

		public static Activator getDefault()
		{
			return plugin;
		}
	}
}
