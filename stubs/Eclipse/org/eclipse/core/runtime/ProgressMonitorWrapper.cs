// Stand-in for org.eclipse.core.runtime.ProgressMonitorWrapper (Eclipse runtime): forwards every call to a wrapped monitor.
namespace org.eclipse.core.runtime
{
    public abstract class ProgressMonitorWrapper : java.lang.Object, IProgressMonitor
    {
        private readonly IProgressMonitor _monitor;

        protected ProgressMonitorWrapper(IProgressMonitor monitor)
        {
            _monitor = monitor ?? new NullProgressMonitor();
        }

        public virtual void beginTask(string name, int totalWork) => _monitor.beginTask(name, totalWork);
        public virtual void done() => _monitor.done();
        public virtual void internalWorked(double work) => _monitor.internalWorked(work);
        public virtual bool isCanceled() => _monitor.isCanceled();
        public virtual void setCanceled(bool value) => _monitor.setCanceled(value);
        public virtual void setTaskName(string name) => _monitor.setTaskName(name);
        public virtual void subTask(string name) => _monitor.subTask(name);
        public virtual void worked(int work) => internalWorked(work);
    }
}
