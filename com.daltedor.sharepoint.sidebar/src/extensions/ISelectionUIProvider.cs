/*
 * Declares one factory per expandable selection panel: people, K2 and topics. Each is built from
 * two SWT composites, an int, the view part and a bool, and returns an
 * IntegratedExpandableComponent.
 */
using org.eclipse.swt.widgets;
using org.eclipse.jface.viewers;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface ISelectionUIProvider
    {
        com.daltedor.sharepoint.sidebar.extensions.IntegratedExpandableComponent createPeopleSelectionUI(global::org.eclipse.swt.widgets.Composite arg0, global::org.eclipse.swt.widgets.Composite arg1, int arg2, SideBarViewPart arg3, bool arg4);
        com.daltedor.sharepoint.sidebar.extensions.IntegratedExpandableComponent createK2SelectionUI(global::org.eclipse.swt.widgets.Composite arg0, global::org.eclipse.swt.widgets.Composite arg1, int arg2, SideBarViewPart arg3, bool arg4);
        /// <summary>
        /// The topics variant takes one extra bool after the five arguments it shares with the
        /// other two.
        /// </summary>
        com.daltedor.sharepoint.sidebar.extensions.IntegratedExpandableComponent createTopicsSelectionUI(global::org.eclipse.swt.widgets.Composite arg0, global::org.eclipse.swt.widgets.Composite arg1, int arg2, SideBarViewPart arg3, bool arg4, bool arg5);
    }
}
