/*
 * Singleton image manager over the Activator's image registry, with static key lookups. The
 * OrFabric variants try this registry first and, only when it returns null, ask FabricImages. The
 * static constructor builds the singleton from Activator.getDefault(). If the type is first
 * touched before the plug-in has started, getDefault is null and type initialization fails.
 */
using System;

using com.daltedor.common;
using ikvm.@internal;
using ikvm.runtime;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.social {

    public sealed class SocialImages : ImageManager {
        private static SocialImages _singleton;
        /// <summary>
        /// Key and folder constants match the names Activator.initializeImageRegistry declares, so
        /// the string values must stay in step with that method.
        /// </summary>
        public const String AJAX_LOADER_ANIMATED = "AjaxLoader.Animated";
        public const String K2_icon = "K2_icon";
        public const String BIZCARD_FOLDER = "bizcard/";
        public const String BIZCARD_COMMUNITIES_FOLDER = "bizcard/communities/";
        public const String MODERATED = "Moderated";
        public const String RESTRICTED = "Restricted";
        public const String OCS_FOLDER = "ocs/";
        public const String CTOC_HOME = "ctoc-home";
        public const String CTOC_MOBILE = "ctoc-mobile";
        public const String CTOC_WORK = "ctoc-work";
        public const String CTOC_OTHER = "ctoc-other";
        public const String CTOC_PC = "ctoc-pc";
        public const String BIZCARD_SUGGESTED_FOLDER = "bizcard/suggested/";
        public const String ONE_STAR = "OneStar";
        public const String TWO_STARS = "TwoStars";
        public const String THREE_STARS = "ThreeStars";
        public const String FOUR_STARS = "FourStars";
        public const String FIVE_STARS = "FiveStars";

        private SocialImages(ImageRegistry imageRegistry)
            : base(imageRegistry) {
        }

        public static Image getImage(String imageKey) {
            return _singleton.getImageByKey(imageKey);
        }

        public static ImageDescriptor getDescriptor(String imageKey) {
            return _singleton.getDescriptorByKey(imageKey);
        }

        static SocialImages() {
            // Runs once, on first use of the type; it needs a started Activator.
            _singleton = new SocialImages(Activator.getDefault().getImageRegistry());
        }

        public static SocialImages instance() {
            return _singleton;
        }

        public static Image getImageOrFabric(String imageKey) {
            Image image = getImage(imageKey);
            return image != null ? image : FabricImages.getImage(imageKey);
        }

        public static ImageDescriptor getDescriptorOrFabric(String imageKey, bool isCtxMenu) {
            // true maps to 1, which selects ImgType.CtxMenu; false maps to 0, which selects
            // ImgType.General for the fallback.
            int option = isCtxMenu ? 1 : 0;
            ImageDescriptor descriptor = getDescriptor(imageKey);
            return descriptor != null ? descriptor : FabricImages.getDescriptor(imageKey,
                    option == 0 ? ImgType.General : ImgType.CtxMenu);
        }
    }
}
