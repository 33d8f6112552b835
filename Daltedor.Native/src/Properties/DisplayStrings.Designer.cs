namespace Daltedor.Native.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DisplayStrings()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Daltedor.Native.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>{0} is the browser name, {1} its version.</summary>
        internal static string BrowserVersionWarningText
        {
            get { return ResourceManager.GetString("BrowserVersionWarningText", resourceCulture); }
        }

        /// <summary>{0} is the browser name.</summary>
        internal static string BrowserVersionWarningTitle
        {
            get { return ResourceManager.GetString("BrowserVersionWarningTitle", resourceCulture); }
        }
    }
}
