// Stand-in for org.eclipse.core.runtime.jobs.Job (Eclipse jobs): a unit of background work that the job manager
// runs on a worker thread once it is scheduled (after an optional delay) and no running job holds a conflicting
// rule. run is public here because Java-world subclasses widen it to public.
using System.Collections.Generic;
using org.eclipse.core.@internal.jobs;

namespace org.eclipse.core.runtime.jobs
{
    public abstract class Job : java.lang.Object, IAdaptable
    {
        public const int NONE = 0;
        public const int SLEEPING = 1;
        public const int WAITING = 2;
        public const int RUNNING = 4;

        public const int LONG = 30;

        private string _name;
        private int _priority = LONG;
        private bool _system;
        private ISchedulingRule _rule;
        private readonly ListenerList _listeners = new ListenerList(ListenerList.IDENTITY);
        private readonly Dictionary<QualifiedName, object> _properties = new Dictionary<QualifiedName, object>();

        // Owned by the job manager, guarded by its lock.
        internal int state = NONE;
        internal IStatus result;
        internal long wakeTime;
        internal bool asleep;
        internal bool rescheduleWhenDone;
        internal long rescheduleDelay;
        internal long scheduleOrder;
        internal IProgressMonitor monitor;
        internal java.lang.Thread thread;

        protected Job(string name)
        {
            _name = name ?? throw new AssertionFailedException("null argument:");
        }

        public static IJobManager getJobManager() => JobManager.getInstance();

        public abstract IStatus run(IProgressMonitor monitor);

        public virtual object getAdapter(java.lang.Class adapter) => org.eclipse.core.@internal.runtime.AdapterManager.getDefault().getAdapter(this, adapter);

        public void schedule() => schedule(0L);
        public void schedule(long delay) { if (shouldSchedule()) JobManager.getInstance().schedule(this, delay); }
        public bool cancel() => JobManager.getInstance().cancel(this);
        public void join() => JobManager.getInstance().join(this);

        public virtual bool belongsTo(object family) => false;
        public virtual bool shouldRun() => true;
        public virtual bool shouldSchedule() => true;
        protected virtual void canceling() { }
        internal void notifyCanceling() => canceling();

        public int getState() { lock (JobManager.getInstance().Lock) return state; }
        public string getName() => _name;
        public void setName(string name) { _name = name ?? throw new AssertionFailedException("null argument:"); }
        public int getPriority() => _priority;

        public bool isSystem() => _system;
        public void setSystem(bool value) { _system = value; }
        public ISchedulingRule getRule() => _rule;
        public void setRule(ISchedulingRule rule) { _rule = rule; }

        public object getProperty(QualifiedName key) { lock (_properties) return _properties.TryGetValue(key, out object v) ? v : null; }

        public void setProperty(QualifiedName key, object value)
        {
            lock (_properties) { if (value == null) _properties.Remove(key); else _properties[key] = value; }
        }

        internal object[] getListeners() => _listeners.getListeners();

        public override string toString() => getClass().getName() + "(" + _name + ")";
    }
}
