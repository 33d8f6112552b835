namespace com.daltedor.utils.Properties
{
    using System.Reflection;
    using System.Resources;
    using System.Globalization;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("com.daltedor.utils.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string DateRange_Anytime
        {
            get
            {
                return ResourceManager.GetString("DateRange_Anytime", resourceCulture);
            }
        }

        internal static string DateRange_Last_30days
        {
            get
            {
                return ResourceManager.GetString("DateRange_Last_30days", resourceCulture);
            }
        }

        internal static string DateRange_Last_3months
        {
            get
            {
                return ResourceManager.GetString("DateRange_Last_3months", resourceCulture);
            }
        }

        internal static string DateRange_Last_7days
        {
            get
            {
                return ResourceManager.GetString("DateRange_Last_7days", resourceCulture);
            }
        }

        internal static string DateRange_Next_30days
        {
            get
            {
                return ResourceManager.GetString("DateRange_Next_30days", resourceCulture);
            }
        }

        internal static string DateRange_Next_3months
        {
            get
            {
                return ResourceManager.GetString("DateRange_Next_3months", resourceCulture);
            }
        }

        internal static string DateRange_Next_7days
        {
            get
            {
                return ResourceManager.GetString("DateRange_Next_7days", resourceCulture);
            }
        }

        internal static string DateRange_Next_YearOrMore
        {
            get
            {
                return ResourceManager.GetString("DateRange_Next_YearOrMore", resourceCulture);
            }
        }

        internal static string DateRange_Today
        {
            get
            {
                return ResourceManager.GetString("DateRange_Today", resourceCulture);
            }
        }

        internal static string DateRange_Tomorrow
        {
            get
            {
                return ResourceManager.GetString("DateRange_Tomorrow", resourceCulture);
            }
        }

        internal static string DateRange_Unspecified
        {
            get
            {
                return ResourceManager.GetString("DateRange_Unspecified", resourceCulture);
            }
        }

        internal static string DateRange_Yesterday
        {
            get
            {
                return ResourceManager.GetString("DateRange_Yesterday", resourceCulture);
            }
        }

        internal static string FileSizeRange_Empty
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Empty", resourceCulture);
            }
        }

        internal static string FileSizeRange_Gigantic
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Gigantic", resourceCulture);
            }
        }

        internal static string FileSizeRange_Huge
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Huge", resourceCulture);
            }
        }

        internal static string FileSizeRange_Large
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Large", resourceCulture);
            }
        }

        internal static string FileSizeRange_Medium
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Medium", resourceCulture);
            }
        }

        internal static string FileSizeRange_Small
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Small", resourceCulture);
            }
        }

        internal static string FileSizeRange_Tiny
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Tiny", resourceCulture);
            }
        }

        internal static string FileSizeRange_Unspecified
        {
            get
            {
                return ResourceManager.GetString("FileSizeRange_Unspecified", resourceCulture);
            }
        }
    }
}
