// Stand-in for org.eclipse.core.runtime.NullProgressMonitor (Eclipse runtime): a monitor that only keeps the cancel flag.
namespace org.eclipse.core.runtime
{
    public class NullProgressMonitor : java.lang.Object, IProgressMonitor
    {
        private volatile bool _cancelled;

        public virtual void beginTask(string name, int totalWork) { }
        public virtual void done() { }
        public virtual void internalWorked(double work) { }
        public virtual bool isCanceled() => _cancelled;
        public virtual void setCanceled(bool cancelled) { _cancelled = cancelled; }
        public virtual void setTaskName(string name) { }
        public virtual void subTask(string name) { }
        public virtual void worked(int work) { }
    }
}
