/*
 * Tracks the running plug-in in a static field: start sets it after base startup, stop clears it
 * before base shutdown, and getDefault returns it, null outside that span.
 */
using org.osgi.framework;

namespace org.eclipse.ui.views.markers
{
	public class Activator : org.eclipse.ui.plugin.AbstractUIPlugin
	{
		public Activator()
		{
		}

		public override void start(BundleContext context)
		{
			base.start(context);
			Activator.plugin = this;
		}

		public override void stop(BundleContext context)
		{
			Activator.plugin = null;
			base.stop(context);
		}

		public static Activator getDefault()
		{
			return Activator.plugin;
		}

		private static Activator plugin;

		public const string PLUGIN_ID = "org.eclipse.ui.views.markers";
	}
}
