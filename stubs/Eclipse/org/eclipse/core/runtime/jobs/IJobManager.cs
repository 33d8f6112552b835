// Stand-in for org.eclipse.core.runtime.jobs.IJobManager (Eclipse jobs): the scheduler of all jobs.
namespace org.eclipse.core.runtime.jobs
{
    public interface IJobManager
    {
        void addJobChangeListener(IJobChangeListener listener);
        void cancel(object family);
        Job currentJob();
        Job[] find(object family);
        void join(object family, IProgressMonitor monitor);
        void removeJobChangeListener(IJobChangeListener listener);
    }
}
