/*
 * Static entry points for showing a document preview in an external process. open checks the
 * current preview window and schedules an OpenPreviewJob, close schedules a ClosePreviewJob, and
 * getSidebarListener returns a listener that calls open when the sidebar selection changes. The
 * static state is the logger and a flag that makes testDisablePreview start its watcher thread
 * only once. previewProcessMemoryTooHigh reads a registry preference and compares it with a
 * configured limit; OpenPreviewJob uses it to decide whether to restart the process.
 */
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using java.util.@logging;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.@internal;
using org.eclipse.swt.widgets;
using org.eclipse.jface.viewers;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32.prefs;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public partial class DocumentPreview : PreviewWindowHandler
    {
        private static Logger Log;
        /// <summary>
        /// Set once the watcher thread has started, so later calls to testDisablePreview return
        /// without starting another.
        /// </summary>
        private static bool _initTestDisablePreview;

        /// <summary>
        /// onlyIfOpened means only refresh a preview that already exists. Example: if no window is
        /// found (value 0) and onlyIfOpened is true, nothing is scheduled. If a window exists but
        /// is modal, nothing is scheduled either. Otherwise the found handle, which may be 0, goes
        /// to the job.
        /// </summary>
        public static void open(SideBarViewPart sidebar, DocumentItem item, bool onlyIfOpened, string previewType, global::com.daltedor.common.ExtLONG parentHandle)
        {
            LONG previewWindow = PreviewWindowHandler.findPreviewWindow();
            if ((previewWindow.value == 0L && onlyIfOpened) || (previewWindow.value != 0L && previewWindowIsModal()))
            {
                return;
            }
            new OpenPreviewJob(true, sidebar, item, previewType, parentHandle, onlyIfOpened, previewWindow).schedule();
            return;
        }

        public static ISelectionChangedListener getSidebarListener(SideBarViewPart sidebar)
        {
            return new SidebarSelectionListener(sidebar);
        }

        public static void close(SideBarViewPart sidebar)
        {
            new ClosePreviewJob(sidebar).schedule();
            return;
        }

        /// <summary>
        /// The preference defaults to "0". A parse failure is logged and leaves the value at 0. The
        /// result is true only when the value is strictly greater than the configured maximum.
        /// </summary>
        private static bool previewProcessMemoryTooHigh()
        {
            string prefValue = RegistryPreferences.getInstance().get("previewProcessMemory", "0");
            LONG processMemStrAsLong = new ExtLONG(0L);
            try
            {
                processMemStrAsLong = ExtLONG.parseLONG(prefValue);
            }
            catch (Exception pEx)
            {
                Log.log(Level.SEVERE, "DocumentPreview - Failed to parse the memory (in KB) of the preview winforms process", pEx);
            }
            if (processMemStrAsLong.value > ApplicationConfiguration.getApplicationConfiguration().getPreviewProcessMaxMemMB())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called after every process launch, but only the first call starts the watcher.
        /// </summary>
        private static void testDisablePreview()
        {
            if (_initTestDisablePreview)
            {
                return;
            }
            DisablePreviewWatcher thread = new DisablePreviewWatcher();
            thread.start();
            _initTestDisablePreview = true;
        }

        static DocumentPreview()
        {
            Log = Logger.getLogger(ClassLiteral<DocumentPreview>.Value.getName());
            _initTestDisablePreview = false;
        }

        public DocumentPreview()
        {
            return;
        }
    }
}
