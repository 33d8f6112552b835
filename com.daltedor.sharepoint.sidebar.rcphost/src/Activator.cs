/*
 * Serves as the plug-in's bundle activator. The framework constructs it and calls start and stop,
 * while a static field holds the live instance for getDefault. Image paths are resolved against
 * this plug-in's ID.
 */
using System;
using org.eclipse.jface.resource;
using org.eclipse.swt.@internal.win32;
using org.eclipse.ui.plugin;
using org.osgi.framework;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
    public class Activator : AbstractUIPlugin
    {
        public const string PLUGIN_ID = "com.daltedor.sharepoint.sidebar.rcphost";

        private static Activator plugin;

        public Activator()
        {
            plugin = this;
        }

        public override void start(BundleContext context)
        {
            bool IsWin32s = OS.IsWin32s;
            base.start(context);
        }
        
        public override void stop(BundleContext context)
        {
            // Cleared before base.stop, so getDefault already returns null while shutdown runs.
            plugin = null;
            base.stop(context);
        }
        
        public static Activator getDefault()
        {
            return plugin;
        }

        public static ImageDescriptor getImageDescriptor(string path)
        {
            return AbstractUIPlugin.imageDescriptorFromPlugin(PLUGIN_ID, path);
        }
    }
}
