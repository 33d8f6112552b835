/*
 * Declares a property descriptor that handles a draw event for an SWT control and returns a bool.
 */
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.properties {
    public interface CustomControlPropertyDescriptor {
        bool handleDrawEvent(org.eclipse.swt.widgets.Control arg0, org.eclipse.swt.widgets.Event arg1);
    }
}
