namespace Obvaro.OAuthDialog.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class DisplayStrings {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Obvaro.OAuthDialog.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static string Get(string name) {
            return ResourceManager.GetString(name, Culture);
        }

        internal static string AddCloudNotSupported { get { return Get("AddCloudNotSupported"); } }
        internal static string GenericTitle { get { return Get("GenericTitle"); } }
        internal static string GenericSubTitle { get { return Get("GenericSubTitle"); } }
        internal static string GenericCallToAction { get { return Get("GenericCallToAction"); } }
        /// <summary>{0} is the address of the troubleshooting page.</summary>
        internal static string GenericCallToAction1 { get { return Get("GenericCallToAction1"); } }
        internal static string GenericCallToAction2 { get { return Get("GenericCallToAction2"); } }
        internal static string MissingFeaturesCallToAction { get { return Get("MissingFeaturesCallToAction"); } }
        internal static string MissingFeaturesCallToAction1 { get { return Get("MissingFeaturesCallToAction1"); } }
        internal static string MissingFeaturesButtonText { get { return Get("MissingFeaturesButtonText"); } }
    }
}
