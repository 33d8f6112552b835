/*
 * Declares a hook that reports whether it should display and can be run.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.hooks {
    public interface ISidebarHook {
        bool shouldDisplay();
        void runHook();
    }
}
