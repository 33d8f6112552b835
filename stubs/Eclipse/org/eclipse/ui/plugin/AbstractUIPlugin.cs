// Stand-in for org.eclipse.ui.plugin.AbstractUIPlugin (the Eclipse workbench): a UI plug-in: its preference store (instance-scope preferences of the bundle) and image registry
using org.eclipse.core.runtime;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.osgi.framework;

namespace org.eclipse.ui.plugin
{
    public abstract class AbstractUIPlugin : Plugin
    {
        private org.eclipse.ui.preferences.ScopedPreferenceStore preferenceStore;
        private ImageRegistry imageRegistry;

        protected AbstractUIPlugin() { }

        public virtual IPreferenceStore getPreferenceStore() =>
            preferenceStore ?? (preferenceStore = new org.eclipse.ui.preferences.ScopedPreferenceStore(
                new org.eclipse.core.runtime.preferences.InstanceScope(), getBundle().getSymbolicName()));

        public virtual ImageRegistry getImageRegistry()
        {
            if (imageRegistry == null)
            {
                imageRegistry = new ImageRegistry(org.eclipse.swt.widgets.Display.getDefault());
                initializeImageRegistry(imageRegistry);
            }
            return imageRegistry;
        }

        protected internal virtual void initializeImageRegistry(ImageRegistry reg) { }

        /// <summary>Saves the preference store if it changed and disposes the images.</summary>
        public override void stop(BundleContext context)
        {
            try
            {
                if (preferenceStore != null && preferenceStore.needsSaving()) preferenceStore.save();
                preferenceStore = null;
                imageRegistry?.dispose();
                imageRegistry = null;
            }
            finally { base.stop(context); }
        }

        /// <summary>An image in a plug-in's bundle, or null when the bundle is not installed or has no such file.</summary>
        public static ImageDescriptor imageDescriptorFromPlugin(string pluginId, string imageFilePath)
        {
            Bundle bundle = Platform.getBundle(pluginId);
            if (bundle == null || imageFilePath == null) return null;
            java.net.URL url = bundle.getEntry(imageFilePath.StartsWith("/") ? imageFilePath : "/" + imageFilePath);
            return url == null ? null : ImageDescriptor.createFromURL(url);
        }
    }
}
