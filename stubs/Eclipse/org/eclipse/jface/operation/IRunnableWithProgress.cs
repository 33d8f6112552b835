// Stand-in for org.eclipse.jface.operation.IRunnableWithProgress (JFace): work that reports progress to a monitor
using org.eclipse.core.runtime;

namespace org.eclipse.jface.operation
{
    public interface IRunnableWithProgress
    {
        void run(IProgressMonitor monitor);
    }
}
