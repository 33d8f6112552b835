namespace Daltedor.Settings
{
    /// <summary>
    /// Settings stored per application version, which take over the previous version's values on
    /// the first run after an upgrade (see IUpgradeableSettingsExt.CheckForUpgrade).
    /// </summary>
    public interface IUpgradeableSettings
    {
        /// <summary>
        /// True until the previous version's values have been taken over.
        /// </summary>
        bool CallUpgrade { get; set; }

        void Upgrade();

        void Save();
    }
}
