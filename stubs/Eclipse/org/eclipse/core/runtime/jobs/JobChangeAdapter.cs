// Stand-in for org.eclipse.core.runtime.jobs.JobChangeAdapter (Eclipse jobs): a listener that ignores every event.
namespace org.eclipse.core.runtime.jobs
{
    public abstract class JobChangeAdapter : java.lang.Object, IJobChangeListener
    {
        public virtual void aboutToRun(IJobChangeEvent @event) { }
        public virtual void awake(IJobChangeEvent @event) { }
        public virtual void done(IJobChangeEvent @event) { }
        public virtual void running(IJobChangeEvent @event) { }
        public virtual void scheduled(IJobChangeEvent @event) { }
    }
}
