namespace InstallerSupport.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("InstallerSupport.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        ///   eclipse-clr.exe.config that runs the launcher on the .NET Framework 4 runtime.
        /// </summary>
        internal static string DotNet4Config { get { return ResourceManager.GetString("DotNet4Config", Culture); } }

        /// <summary>
        ///   eclipse-clr.exe.config that runs the launcher on the .NET Framework 2.0 runtime.
        /// </summary>
        internal static string DotNet2Config { get { return ResourceManager.GetString("DotNet2Config", Culture); } }
    }
}
