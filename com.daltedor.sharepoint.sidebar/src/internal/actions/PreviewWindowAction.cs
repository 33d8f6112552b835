/*
 * Locates and signals a separate preview window whose native handle and modal flag are stored as
 * strings in registry-backed preferences. findPreviewWindow turns the stored handle into a usable
 * handle or zero, and syncClose relies on it to send a close message only when a usable handle is
 * found.
 */
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    [System.Obsolete]
    public class PreviewWindowAction {
        public const string ARGS_DELIMITER = "___argsDelimiter___";
        public const string PREVIEW_EXTRA_ARGS = "extraArgs";
        public const string PreviewResponse = "previewResponse";
        protected internal const string NOLOGIN = "nologin";
        protected internal const string PreviewWindowHandle = "previewWindowHandle";
        protected internal const string PreviewWindowIsModal = "previewWindowIsModal";
        protected internal const string PreviewParentWindowHandle = "previewPopupOwnerWindowHandle";
        protected internal const string PreviewProcessMemory = "previewProcessMemory";
        protected internal const string CLOSE_MSG = "harmon.ie.Preview.close";
        protected internal const string previewDisableSite = "previewDisableSite";
        protected internal const int CREATE_DEFAULT_ERROR_MODE = 67108864;
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(PreviewWindowAction).FullName);

        public static org.eclipse.swt.@internal.LONG findPreviewWindow() {
            // A missing entry defaults to "0", so with no stored handle the method returns a zero
            // handle.
            string handle = com.daltedor.common.win32.prefs.RegistryPreferences.getInstance().get(PreviewWindowHandle, "0");
            // Starts at zero so that if parsing throws, the caught failure is logged and zero is
            // returned.
            org.eclipse.swt.@internal.LONG window = new com.daltedor.common.ExtLONG(0L);
            try {
                window = com.daltedor.common.ExtLONG.parseLONG(handle);
                // A window that is not enabled is treated as absent, and its handle is reset to
                // zero.
                window = !org.eclipse.swt.@internal.win32.OS.IsWindowEnabled(window.value) ? new com.daltedor.common.ExtLONG(0L) : window;
            } catch (System.Exception e) {
                Log.log(java.util.logging.Level.SEVERE, "PreviewWindowAction: Failed to parse the handle of the preview winforms process", e);
            }
            return window;
        }

        public PreviewWindowAction() {
        }

        public static bool previewWindowIsModal() {
            // A missing entry reads as "false", so the window counts as non-modal unless the flag
            // was stored.
            return com.daltedor.common.JTextUtil.isTrue(com.daltedor.common.win32.prefs.RegistryPreferences.getInstance().get(PreviewWindowIsModal, "false"));
        }

        public static void syncClose() {
            org.eclipse.swt.@internal.LONG window = findPreviewWindow();
            // Zero means no usable preview window, so no message is sent.
            if (window.value != 0L) {
                com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener.sendMessageToNetApp(window, CLOSE_MSG, new object[0]);
            }
        }
    }
}
