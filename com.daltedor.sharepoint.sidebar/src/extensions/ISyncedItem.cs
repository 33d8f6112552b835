/*
 * Declares a synced item with its sync origin, its original URL and a resolved state that
 * setResolved marks without taking an argument.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface ISyncedItem {
        SyncOrigin getSyncOrigin();
        bool isResolved();
        string getOriginalUrl();
        void setResolved();
    }
}
