/*
 * Declares how suggestions are added, either from navigation data with its change reason or from
 * an offline view item. Both calls take a shell and return a bool.
 */
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.model;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.favorites {
    public interface ISuggestionManager {
        bool addSuggestion(com.daltedor.sharepoint.sidebar.model.INavigationData arg0, com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason arg1, global::org.eclipse.swt.widgets.Shell arg2);
        bool addOfflineSuggestion(global::com.daltedor.sharepoint.view.ViewItem arg0, global::org.eclipse.swt.widgets.Shell arg1);
    }
}
