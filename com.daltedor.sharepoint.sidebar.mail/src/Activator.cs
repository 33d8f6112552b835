/*
 * Plug-in lifecycle holder for the mail sidebar bundle. The framework calls start, which records
 * the running instance in a static field, and stop, which clears it. Between those calls
 * getDefault returns that instance; before start or after stop it returns null. getImageDescriptor
 * resolves image paths inside this bundle by way of PLUGIN_ID.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.ui.plugin;
using org.osgi.framework;

namespace com.daltedor.sharepoint.sidebar.mail
{
    public class Activator : AbstractUIPlugin
    {
        [LineNumberTable(62)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Activator()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 98, 104, 103 })]
        [Throws(new string[] { "java.lang.Exception" })]
        public override void start(BundleContext context)
        {
            base.start(context);
            // Set only after base.start returns, so if the base startup throws, getDefault keeps
            // returning null.
            Activator.plugin = this;
        }

        [LineNumberTable(new byte[] { 159, 133, 130, 103, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public override void stop(BundleContext context)
        {
            // Cleared before base.stop, so code calling getDefault during shutdown no longer gets
            // a plug-in that is being stopped.
            Activator.plugin = null;
            base.stop(context);
        }

        [LineNumberTable(48)]
        public static Activator getDefault()
        {
            return Activator.plugin;
        }

        [LineNumberTable(59)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageDescriptor getImageDescriptor(string path)
        {
            // The path is resolved relative to the bundle named by PLUGIN_ID.
            return AbstractUIPlugin.imageDescriptorFromPlugin(Activator.PLUGIN_ID, path);
        }

        public const string PLUGIN_ID = "com.daltedor.sharepoint.sidebar.mail";

        /// <summary>
        /// The single shared instance; it is written only by start and stop.
        /// </summary>
        private static Activator plugin;
    }
}
