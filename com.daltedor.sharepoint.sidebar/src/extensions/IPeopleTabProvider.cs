/*
 * Declares a factory that creates the people tab on an SWT parent composite for the sidebar view
 * part.
 */
using System;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IPeopleTabProvider
    {
        global::com.daltedor.sharepoint.sidebar.extensions.IPeopleTab createPeopleTab(SideBarViewPart arg0, global::org.eclipse.swt.widgets.Composite arg1, int arg2, global::System.Object arg3);
    }
}
