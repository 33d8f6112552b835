/*
 * Background job scheduled by DocumentPreview.close. It closes the preview window synchronously,
 * then disposes the sidebar's document preview handler.
 */
using com.daltedor.sharepoint.sidebar;
using java.lang;
using org.eclipse.core.runtime.jobs;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public partial class DocumentPreview
    {
        internal sealed class ClosePreviewJob : SecondJob
        {
            private SideBarViewPart sidebar;

            internal ClosePreviewJob(SideBarViewPart sbvp)
            {
                sidebar = sbvp;
                return;
            }

            protected internal override void run()
            {
                // This call completes before the handler is disposed.
                PreviewWindowHandler.syncClose();
                sidebar.getDocumentPreviewHandler().dispose();
                return;
            }
        }
    }
}
