/*
 * Declares a people-selection source that adds and removes listeners and takes workbench selection
 * changes as a part plus an ISelection, in the shape of Eclipse's selection callback.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IPeopleSelectionProvider {
        void removeSelectionListener(global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener arg0);
        void addSelectionListener(global::com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener arg0);
        void selectionChanged(global::org.eclipse.ui.IWorkbenchPart arg0, global::org.eclipse.jface.viewers.ISelection arg1);
    }
}
