/*
 * Selection listener that keeps an already open preview in step with the document selected in the
 * sidebar. It ignores changes when navigation has failed or the document tab is not the selected
 * tab. Otherwise it takes the single selected item, and if that item is a document it calls
 * DocumentPreview.open with onlyIfOpened set to true. As a result, selecting a document does
 * nothing when no preview window exists.
 */
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using java.util.@logging;
using org.eclipse.jface.viewers;
using org.eclipse.ui.part;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public partial class DocumentPreview
    {
        internal sealed class SidebarSelectionListener : java.lang.Object, org.eclipse.jface.viewers.ISelectionChangedListener
        {
            private SideBarViewPart sidebar;

            internal SidebarSelectionListener(SideBarViewPart sbvp)
            {
                sidebar = sbvp;
                return;
            }

            public void selectionChanged(SelectionChangedEvent selectionchangedevent)
            {
                if (sidebar.getNavigationContent().isNavigationFailed() || sidebar.getSelectedTab() != sidebar.getDocumentTab())
                {
                    return;
                }
                // The result is tested with "is" below, so a null or non-document result is
                // ignored.
                BaseViewItem baseviewitem = (BaseViewItem)JColl.getSingleElement(((SharepointTableExplorer)sidebar.getSharepointExplorer()).getSelectedBaseItems());
                if (baseviewitem is DocumentItem)
                {
                    DocumentItem documentitem = (DocumentItem)baseviewitem;
                    // Documents that cannot be previewed are still sent, using
                    // "previewtype_notsupported" in place of their preview type. The dialogs shell
                    // handle becomes the parent handle, from which OpenPreviewJob derives the
                    // owner window.
                    DocumentPreview.open(sidebar, documentitem, true, documentitem.canPreview() ? documentitem.getPreviewType() : "previewtype_notsupported", new ExtLONG(sidebar.getDialogsShell().handle));
                }
                return;
            }
        }
    }
}
