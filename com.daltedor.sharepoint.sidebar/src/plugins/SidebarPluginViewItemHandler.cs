/*
 * Declares plugin hooks that build a view item from a content node and a site configuration, open
 * a downloadable item under a progress monitor and UI context, and create email details for a
 * document and its upload data.
 */
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins.builtin;
using com.daltedor.sharepoint.view;
using org.eclipse.core.runtime;
using ikvm.@internal;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.contentlibrary;
using com.daltedor.social;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.plugins {
    public interface SidebarPluginViewItemHandler {
        ViewItem createViewItem(ContentNode cn, ISiteConfiguration isc);
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {"java.lang.Throwable"})]
        bool openDocumentItem(IDownloadableItem arg0, bool arg1, IProgressMonitor arg2, UIOperationContext arg3);
        EmailDetails createEmailDetails(global::com.daltedor.sharepoint.view.DocumentItem arg0, global::Obvaro.SDK.IUploadItemData arg1);
    }
}
