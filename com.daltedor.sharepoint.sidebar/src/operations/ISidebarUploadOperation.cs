/*
 * Declares an upload operation that reports, as one bool, whether all uploads succeeded.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.operations {
    public interface ISidebarUploadOperation {
        bool uploadAllSucceeded();
    }
}
