// Stand-in for org.eclipse.core.runtime.jobs.IJobManager (Eclipse jobs): the scheduler of all jobs.
namespace org.eclipse.core.runtime.jobs
{
    public interface IJobManager
    {
        void addJobChangeListener(IJobChangeListener listener);
        Job[] find(object family);
        void join(object family, IProgressMonitor monitor);
    }
}
