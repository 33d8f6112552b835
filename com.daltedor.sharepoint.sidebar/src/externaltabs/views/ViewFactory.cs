/*
 * Declares creation and disposal of views on a toolbar and composite. createView is marked as
 * throwing java.lang.Throwable, so callers have to be ready for any exception.
 */
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.toolkit;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views {
    public interface ViewFactory {
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {"java.lang.Throwable"})]
        IView createView(BaseToolBar arg0, Composite arg1, ViewFullScreenSource arg2, bool arg3);
        void disposeView(IView arg0);
    }
}
