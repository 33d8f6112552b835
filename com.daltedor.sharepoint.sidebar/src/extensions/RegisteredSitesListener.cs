/*
 * Declares a callback for changes to registered sites, carrying one bool.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface RegisteredSitesListener {
        void onSitesChnage(bool arg0);
    }
}
