/*
 * Fixed set of four sync modes, each pairing a start delay with a flag saying whether dependencies
 * sync too. FsSite's scheduler reads the delay and treats RecurringOfflineSync as repeating.
 */
namespace com.daltedor.contentlibrary.fileSystem
{
    public class OfflineSyncModes : com.daltedor.utils.BaseHarmonyEnum<OfflineSyncModes>
    {
        public static readonly OfflineSyncModes SyncOffline = new OfflineSyncModes("SyncOffline", 0, true);
        public static readonly OfflineSyncModes UpdateOnlyOfflineSync = new OfflineSyncModes("UpdateOnlySync", 60, false);
        public static readonly OfflineSyncModes DependencyOfflineSync = new OfflineSyncModes("DependencyOfflineSync", 1, false);
        public static readonly OfflineSyncModes RecurringOfflineSync = new OfflineSyncModes("RecurringOfflineSync", 60, true);
        private readonly bool _syncDeps;
        private readonly int _delay;

        private OfflineSyncModes(string name, int delay, bool syncDeps)
            : base(name)
        {
            _syncDeps = syncDeps;
            // The delay is given in seconds and stored in milliseconds; 60 becomes 60000, which
            // schedule adds to the current time.
            _delay = delay * 1000;
        }

        public int getDelay()
        {
            return _delay;
        }

        public bool syncDependencies()
        {
            return _syncDeps;
        }
    }
}
