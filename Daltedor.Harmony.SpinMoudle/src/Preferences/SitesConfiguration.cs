using com.daltedor.settings;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    /// <summary>
    /// Sites settings of the preferences page. The sort descriptor is "column direction", e.g.
    /// "Title Ascending", the same value the engine reads for its sites list.
    /// </summary>
    public class SitesConfiguration : ProvisionedItem
    {
        private const string SitesSortDescriptorKey = "SitesSortDescriptor";

        public SitesConfiguration(ISettingsProvider settings)
            : base(settings, string.Empty)
        {
        }

        public string SitesSortDescriptor
        {
            get { return getValue(SitesSortDescriptorKey); }
            set { setValue(SitesSortDescriptorKey, value); }
        }

        /// <summary>
        /// Null unless the descriptor holds exactly a column and a direction.
        /// </summary>
        public string SitesSortColumnName
        {
            get
            {
                string descriptor = SitesSortDescriptor;
                string[] values = string.IsNullOrEmpty(descriptor) ? null : descriptor.Split(' ');
                return values != null && values.Length == 2 ? values[0] : null;
            }
        }
    }
}
