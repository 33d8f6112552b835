/*
 * Builds display names for each client edition from one shared family name. The static constructor
 * sets both the family and full names to the base constant, and OverrideFamilyProductNames can
 * later replace either one. Each edition property reads only the family name and computes its
 * result on every get, so an override shows up at once.
 */
namespace com.daltedor.configurations
{
    /// <summary>
    /// Provides the product names shown for each client edition.
    /// </summary>
    public static class ProductUtils
    {
        /// <summary>
        /// Default display family name.
        /// </summary>
        public const string BaseFamilyName = "eltetia.ie";

        /// <summary>
        /// Read by all six edition properties and changed only through the static constructor or
        /// the override method.
        /// </summary>
        public static string FamilyProdcutName { get; private set; }

        /// <summary>
        /// None of the edition properties read this name.
        /// </summary>
        public static string FullFamilyProdcutName { get; private set; }

        static ProductUtils()
        {
            string family = BaseFamilyName;
            FullFamilyProdcutName = family;
            FamilyProdcutName = family;
        }

        /// <summary>
        /// Replaces the family and full product names; null arguments leave the current value.
        /// </summary>
        public static void OverrideFamilyProductNames(string family, string full)
        {
            // Each argument is checked on its own, so passing (null, "X") changes only the full
            // name.
            if (family != null)
                FamilyProdcutName = family;
            if (full != null)
                FullFamilyProdcutName = full;
        }

        #region ProdcutNames for Notes, Outlook and Sharepoint

        public static string ProdcutNameForNotes
        {
            get
            {
                // With family name "X", this returns "X, Lotus Notes Edition".
                return FamilyProdcutName + ", Lotus Notes Edition";
            }
        }

        public static string ShortProdcutNameForNotes
        {
            get
            {
                // Every short name, and the Outlook name, returns the family name unchanged.
                return FamilyProdcutName;
            }
        }

        public static string ProdcutNameForOutlook
        {
            get
            {
                return FamilyProdcutName;
            }
        }

        public static string ShortProdcutNameForOutlook
        {
            get
            {
                return FamilyProdcutName;
            }
        }

        public static string ProdcutNameForSharepoint
        {
            get
            {
                return FamilyProdcutName + " for SharePoint";
            }
        }

        public static string ShortProdcutNameForSharepoint
        {
            get
            {
                return FamilyProdcutName;
            }
        }
        #endregion
    }
}
