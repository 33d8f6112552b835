namespace Obvaro.OAuthDialog.Properties {
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Obvaro.OAuthDialog.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>The dialogs' window icon.</summary>
        internal static Icon oauthdialog { get { return (Icon)ResourceManager.GetObject("oauthdialog", Culture); } }

        /// <summary>Page shown on a sign-in error; the {$...} tokens are replaced by OAuthDialog.ShowError.</summary>
        internal static string error_template { get { return ResourceManager.GetString("error_template", Culture); } }

        /// <summary>SVG markup of the error page's icon.</summary>
        internal static string ErrorSVG { get { return ResourceManager.GetString("ErrorSVG", Culture); } }

        /// <summary>SVG markup of the missing-feature page's icon.</summary>
        internal static string MissingFeatureSVG { get { return ResourceManager.GetString("MissingFeatureSVG", Culture); } }
    }
}
