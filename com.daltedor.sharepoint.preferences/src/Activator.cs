/*
 * Eclipse UI plug-in lifecycle class that keeps its running instance in a static field. The
 * constructor publishes the instance and getDefault hands it out, returning null before
 * construction or after stop. Image paths resolve inside the bundle named by PLUGIN_ID.
 */
using System;
using ikvm.runtime;
using IKVM.Attributes;
using org.eclipse.ui.plugin;
using org.osgi.framework;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.preferences
{
	public class Activator : AbstractUIPlugin
	{
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 105, 103
		})]
		public Activator()
		{
			plugin = this;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 106
		})]
		public override void start(BundleContext context)
		{
			base.start(context);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 133, 130, 103,
			106
		})]
		public override void stop(BundleContext context)
		{
			// Cleared before base.stop runs, so getDefault already returns null while the base
			// class shuts down.
			plugin = null;
			base.stop(context);
		}

		[LineNumberTable(48)]
		public static Activator getDefault()
		{
			return plugin;
		}

		[LineNumberTable(59)]
		public static org.eclipse.jface.resource.ImageDescriptor getImageDescriptor(string path)
		{
			return AbstractUIPlugin.imageDescriptorFromPlugin(Activator.PLUGIN_ID, path);
		}

		public const string PLUGIN_ID = "com.daltedor.sharepoint.plugins.preferences";

		private static Activator plugin;
	}
}
