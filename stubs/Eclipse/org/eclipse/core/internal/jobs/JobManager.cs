// Stand-in for org.eclipse.core.internal.jobs.JobManager (Eclipse jobs): keeps the waiting queue (by priority,
// then scheduling order), wakes delayed jobs with a timer and starts each runnable job on its own worker thread
// when no running job holds a conflicting scheduling rule.
using System;
using System.Collections.Generic;
using System.Linq;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;

namespace org.eclipse.core.@internal.jobs
{
    public sealed class JobManager : java.lang.Object, IJobManager
    {
        private static readonly JobManager _instance = new JobManager();
        [ThreadStatic] private static Job _current;

        internal readonly object Lock = new object();
        private readonly List<Job> _waiting = new List<Job>();
        private readonly List<Job> _sleeping = new List<Job>();
        private readonly List<Job> _running = new List<Job>();
        private readonly ListenerList _listeners = new ListenerList(ListenerList.IDENTITY);
        private readonly System.Threading.Timer _timer;
        private long _order;
        private int _workers;

        private JobManager()
        {
            _timer = new System.Threading.Timer(_ => { lock (Lock) dispatch(); });
        }

        public static JobManager getInstance() => _instance;

        private static long now() => java.lang.System.currentTimeMillis();

        internal void schedule(Job job, long delay)
        {
            var events = new List<Action>();
            lock (Lock)
            {
                if (delay < 0) delay = 0;
                if (job.state == Job.RUNNING)
                {
                    job.rescheduleWhenDone = true;
                    job.rescheduleDelay = delay;
                    return;
                }
                if (job.state != Job.NONE) return;
                job.result = null;
                job.asleep = false;
                job.scheduleOrder = _order++;
                job.wakeTime = now() + delay;
                job.state = delay > 0 ? Job.SLEEPING : Job.WAITING;
                (delay > 0 ? _sleeping : _waiting).Add(job);
                events.Add(() => fire(job, (l, e) => l.scheduled(e), null, delay));
            }
            run(events);
            lock (Lock) dispatch();
        }

        internal bool cancel(Job job)
        {
            IProgressMonitor monitor = null;
            lock (Lock)
            {
                switch (job.state)
                {
                    case Job.NONE:
                        return true;
                    case Job.RUNNING:
                        job.rescheduleWhenDone = false;
                        monitor = job.monitor;
                        break;
                    default:
                        _waiting.Remove(job);
                        _sleeping.Remove(job);
                        job.state = Job.NONE;
                        job.result = Status.CANCEL_STATUS;
                        System.Threading.Monitor.PulseAll(Lock);
                        break;
                }
            }
            if (monitor != null)
            {
                monitor.setCanceled(true);
                job.notifyCanceling();
                return false;
            }
            fire(job, (l, e) => l.done(e), Status.CANCEL_STATUS, 0);
            return true;
        }

        internal void join(Job job)
        {
            if (_current == job) throw new java.lang.IllegalStateException("Job attempted to join itself");
            lock (Lock)
            {
                while (job.state != Job.NONE) System.Threading.Monitor.Wait(Lock);
            }
        }

        /// <summary>Wakes due sleepers, starts every waiting job whose rule is free, and re-arms the timer. Caller holds Lock.</summary>
        private void dispatch()
        {
            long time = now();
            long nextWake = long.MaxValue;
            foreach (Job sleeper in _sleeping.ToArray())
            {
                if (sleeper.asleep) continue;
                if (sleeper.wakeTime <= time)
                {
                    _sleeping.Remove(sleeper);
                    sleeper.state = Job.WAITING;
                    _waiting.Add(sleeper);
                    Job awoken = sleeper;
                    System.Threading.ThreadPool.QueueUserWorkItem(_ => fire(awoken, (l, e) => l.awake(e), null, 0));
                }
                else nextWake = Math.Min(nextWake, sleeper.wakeTime);
            }
            _timer.Change(nextWake == long.MaxValue ? System.Threading.Timeout.Infinite : Math.Min(int.MaxValue, nextWake - time), System.Threading.Timeout.Infinite);

            foreach (Job job in _waiting.OrderBy(j => j.getPriority()).ThenBy(j => j.scheduleOrder).ToList())
            {
                ISchedulingRule rule = job.getRule();
                if (rule != null && _running.Any(r => r.getRule() != null && r.getRule().isConflicting(rule))) continue;
                _waiting.Remove(job);
                _running.Add(job);
                job.state = Job.RUNNING;
                job.monitor = new NullProgressMonitor();
                Job started = job;
                var worker = new System.Threading.Thread(() => runJob(started)) { IsBackground = true, Name = "Worker-" + _workers++ };
                worker.Start();
            }
        }

        private void runJob(Job job)
        {
            lock (Lock) job.thread = java.lang.Thread.currentThread();
            _current = job;
            IStatus result;
            try
            {
                fire(job, (l, e) => l.aboutToRun(e), null, 0);
                if (!job.shouldRun()) result = Status.CANCEL_STATUS;
                else
                {
                    fire(job, (l, e) => l.running(e), null, 0);
                    result = job.run(job.monitor);
                    if (result == null)
                        result = new Status(IStatus.ERROR, "org.eclipse.core.jobs", 2, "Job " + job + " returned a null result.", null);
                }
            }
            catch (global::System.Exception e)
            {
                result = new Status(IStatus.ERROR, "org.eclipse.core.jobs", 2, "An internal error occurred during: \"" + job.getName() + "\".", e);
            }
            finally
            {
                _current = null;
            }
            if (result.getSeverity() == IStatus.ERROR) org.eclipse.core.@internal.runtime.InternalPlatform.log(result);

            bool reschedule;
            long delay;
            lock (Lock)
            {
                _running.Remove(job);
                job.state = Job.NONE;
                job.result = result;
                job.thread = null;
                job.monitor = null;
                reschedule = job.rescheduleWhenDone;
                delay = job.rescheduleDelay;
                job.rescheduleWhenDone = false;
                System.Threading.Monitor.PulseAll(Lock);
                dispatch();
            }
            fire(job, (l, e) => l.done(e), result, 0);
            if (reschedule) job.schedule(delay);
        }

        private void fire(Job job, Action<IJobChangeListener, IJobChangeEvent> call, IStatus result, long delay)
        {
            var @event = new JobChangeEvent(job, result, delay);
            foreach (object l in job.getListeners().Concat(_listeners.getListeners()))
            {
                try { call((IJobChangeListener)l, @event); }
                catch (global::System.Exception e)
                {
                    org.eclipse.core.@internal.runtime.InternalPlatform.log(new Status(IStatus.ERROR, "org.eclipse.core.jobs", 2, "Job listener failed", e));
                }
            }
        }

        private static void run(List<Action> actions) { foreach (Action a in actions) a(); }

        public void addJobChangeListener(IJobChangeListener listener) => _listeners.add(listener);

        public Job[] find(object family)
        {
            lock (Lock)
                return _running.Concat(_waiting).Concat(_sleeping).Where(j => family == null || j.belongsTo(family)).ToArray();
        }

        public void join(object family, IProgressMonitor monitor)
        {
            foreach (Job job in find(family))
            {
                if (monitor != null && monitor.isCanceled()) throw new org.eclipse.core.runtime.OperationCanceledException();
                if (job != _current) job.join();
            }
        }
    }
}
