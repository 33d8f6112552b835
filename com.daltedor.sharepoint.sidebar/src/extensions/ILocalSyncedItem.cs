/*
 * Extends the synced-item contract with comparison, removal state, a settings check and a settable
 * sync origin, plus two name-length limits.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.sharepoint.sidebar.extensions.ISyncedItem"})]
    public interface ILocalSyncedItem : ISyncedItem
    {
        // The two length caps are 50 and 255; the mirror class below repeats both values and has
        // to keep them equal.
        public const int MaxMossNameLength = 50;
        public const int MaxNameLength = 255;
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public static class __Fields
        {
            public const int MaxMossNameLength = 50;
            public const int MaxNameLength = 255;
        }
        bool isSame(ISyncedItem arg0);
        com.daltedor.sharepoint.sidebar.extensions.SyncOrigin getSyncOrigin();
        bool isRemoved();
        bool isForceRemoved();
        bool hasSameSettings(ISyncedItem arg0, com.daltedor.sharepoint.sidebar.operations.SyncMyLinksOperation.SocialConfigData arg1);
        bool shouldBeSynced();
        void setSyncOrigin(com.daltedor.sharepoint.sidebar.extensions.SyncOrigin arg0);
    }
}
