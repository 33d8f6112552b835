// Stand-in for org.eclipse.ui.progress.IElementCollector (the Eclipse workbench): receives children fetched in the background
using org.eclipse.core.runtime;

namespace org.eclipse.ui.progress
{
    public interface IElementCollector
    {
        void add(object element, IProgressMonitor monitor);
        void add(object[] elements, IProgressMonitor monitor);
        void done();
    }
}
