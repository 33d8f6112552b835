// Stand-in for org.eclipse.core.runtime.jobs.IJobChangeEvent (Eclipse jobs): a change in a job's life.
namespace org.eclipse.core.runtime.jobs
{
    public interface IJobChangeEvent
    {
        Job getJob();
    }
}
