/*
 * Declares a handler that uploads an array of upload file data.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.plugins {
    public interface SidebarPluginDropHandler {
        void uploadFiles(UploadFileData[] arg0);
    }
}
