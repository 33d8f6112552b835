namespace Obvaro.Preview.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class DisplayStrings {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Obvaro.Preview.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string DocumentPreview { get { return ResourceManager.GetString("DocumentPreview", Culture); } }

        internal static string ShouldTurnOffPreview { get { return ResourceManager.GetString("ShouldTurnOffPreview", Culture); } }

        /// <summary>{0} is the item's file extension.</summary>
        internal static string NotSupported { get { return ResourceManager.GetString("NotSupported", Culture); } }

        internal static string NotSupportedForItems { get { return ResourceManager.GetString("NotSupportedForItems", Culture); } }

        internal static string NotSupportedForMailItem { get { return ResourceManager.GetString("NotSupportedForMailItem", Culture); } }
    }
}
