// Stand-in for org.eclipse.ui.progress.IDeferredWorkbenchAdapter (the Eclipse workbench): a workbench adapter whose children are fetched in a background job
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.ui.model;

namespace org.eclipse.ui.progress
{
    public interface IDeferredWorkbenchAdapter : IWorkbenchAdapter
    {
        void fetchDeferredChildren(object @object, IElementCollector collector, IProgressMonitor monitor);
        ISchedulingRule getRule(object @object);
        bool isContainer();
    }
}
