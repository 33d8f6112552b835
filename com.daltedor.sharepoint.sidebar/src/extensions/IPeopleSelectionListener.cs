/*
 * Declares a callback that is handed an event when the people selection changes.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IPeopleSelectionListener {
        void selectionChanged(global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent arg0);
    }
}
