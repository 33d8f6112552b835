/*
 * Declares a resolver that builds user selection info under a progress monitor and also offers a
 * temporary title.
 */
using org.eclipse.core.runtime;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface UserSelectionInfoResolver {
        UserSelectionInfo resolve(org.eclipse.core.runtime.IProgressMonitor arg0);
        string getTemporaryTitle();
    }
}
