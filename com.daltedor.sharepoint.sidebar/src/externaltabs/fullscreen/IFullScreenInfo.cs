/*
 * Declares what a full-screen view needs: a search scope, a factory for history items, and an
 * execute step that runs against an SWT control with a history item.
 */
using Obvaro.SDK.Social.Internal;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt.widgets;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.fullscreen {
    public interface IFullScreenInfo {
        SearchScope getSearchScope();
        IHistoryItem createHistoryItem();
        void execute(global::org.eclipse.swt.widgets.Control arg0, global::com.daltedor.sharepoint.sidebar.IHistoryItem arg1);
    }
}
