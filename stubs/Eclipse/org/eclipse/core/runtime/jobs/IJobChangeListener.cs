// Stand-in for org.eclipse.core.runtime.jobs.IJobChangeListener (Eclipse jobs): told of each step of a job's life.
namespace org.eclipse.core.runtime.jobs
{
    public interface IJobChangeListener
    {
        void aboutToRun(IJobChangeEvent @event);
        void awake(IJobChangeEvent @event);
        void done(IJobChangeEvent @event);
        void running(IJobChangeEvent @event);
        void scheduled(IJobChangeEvent @event);
    }
}
