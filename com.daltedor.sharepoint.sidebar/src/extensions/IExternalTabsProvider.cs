/*
 * Declares a factory that returns an array of extra sidebar tabs built on a given SWT parent
 * composite.
 */
using System;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IExternalTabsProvider {
        com.daltedor.sharepoint.sidebar.tabs.ISidebarTab[] createExternalTabs(SideBarViewPart arg0, global::org.eclipse.swt.widgets.Composite arg1, int arg2, global::System.Object arg3);
    }
}
