using Daltedor.Harmony.Preferences;
using Daltedor.Utils;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Base of the product's About dialog: gives it the branding and the add-in's version.
    /// </summary>
    public class AboutBoxBase : BiDiForm
    {
        protected readonly BrandingConfiguration _brandingConfiguration;

        /// <summary>
        /// Designer use only.
        /// </summary>
        protected AboutBoxBase()
        {
        }

        public AboutBoxBase(IHarmony harmony)
        {
            _brandingConfiguration = harmony.ConfigurationProvider.BrandingConfiguration;
            Init();
        }

        /// <summary>
        /// Builds the dialog's controls; runs from the constructor.
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// The version of the add-in, e.g. "7.2.0.1234".
        /// </summary>
        protected string AssemblyVersion
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// The branded product version followed by the add-in's version in parentheses, or the
        /// add-in's version alone when the product has no version of its own.
        /// </summary>
        protected static string CombineVersions(string assemblyVersion, string productVersion)
        {
            return string.IsNullOrEmpty(productVersion) ? assemblyVersion : string.Format("{0} ({1})", productVersion, assemblyVersion);
        }
    }
}
