/*
 * Eclipse UI plug-in activator that keeps the running instance in a static field, which start sets
 * and stop clears. getDefault and isSharePointEnabled both read that field, so they only see the
 * plug-in while it is started. initializeImageRegistry fills the plug-in's image registry through
 * declareImage. SocialImages builds its singleton from Activator.getDefault(), so SocialImages has
 * to be first used after start.
 */
using System;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using ikvm.runtime;
using org.eclipse.jface.resource;
using org.eclipse.ui.plugin;
using org.osgi.framework;

namespace com.daltedor.sharepoint.social {

    public class Activator : AbstractUIPlugin {
        public const String PLUGIN_ID = "com.daltedor.sharepoint.social";
        /// <summary>
        /// Non-null only between start and stop; set after base.start returns and cleared before
        /// base.stop runs.
        /// </summary>
        private static Activator plugin;

        private static void declareImage(ImageRegistry reg, String subFolder, String imageKey, String imageSuffix) {
            // Every image declared here goes through Constants.declareImage with the SocialImages
            // class as the class argument.
            Constants.declareImage(reg, ClassLiteral<SocialImages>.Value, subFolder, imageKey, imageSuffix);
        }

        public Activator() {
        }

        public override void start(BundleContext context) {
            base.start(context);
            plugin = this;
        }

        public override void stop(BundleContext context) {
            // Clearing before base.stop makes isSharePointEnabled report false while the base
            // shutdown is still running.
            plugin = null;
            base.stop(context);
        }

        public static Activator getDefault() {
            return plugin;
        }

        /// <summary>The SharePoint resources of this plug-in serve while the plug-in is started.</summary>
        public static bool isSharePointEnabled() {
            return plugin != null;
        }

        protected internal override void initializeImageRegistry(ImageRegistry reg) {
            FabricImages.initialize();
            String subFolder = "";
            declareImage(reg, subFolder, "AjaxLoader.Animated", ".gif");
            declareImage(reg, subFolder, "K2_icon", ".png");
            // These keys and folders match the constants in SocialImages, and SocialImages looks
            // images up by them; a key left undeclared here falls through to FabricImages in the
            // OrFabric lookups.
            declareImage(reg, "bizcard/communities/", "Moderated", ".png");
            declareImage(reg, "bizcard/communities/", "Restricted", ".png");
            declareImage(reg, "ocs/", "ctoc-home", ".png");
            declareImage(reg, "ocs/", "ctoc-mobile", ".png");
            declareImage(reg, "ocs/", "ctoc-work", ".png");
            declareImage(reg, "ocs/", "ctoc-other", ".png");
            declareImage(reg, "ocs/", "ctoc-pc", ".png");
            declareImage(reg, "bizcard/suggested/", "OneStar", ".png");
            declareImage(reg, "bizcard/suggested/", "TwoStars", ".png");
            declareImage(reg, "bizcard/suggested/", "ThreeStars", ".png");
            declareImage(reg, "bizcard/suggested/", "FourStars", ".png");
            declareImage(reg, "bizcard/suggested/", "FiveStars", ".png");
        }
    }
}
