// Stand-in for java.util.Timer (the Java class library, served by IKVM in the product): one background thread runs
// the scheduled tasks in time order. A task that throws ends the timer, as in Java.
using System.Collections.Generic;
using System.Threading;

namespace java.util
{
    public class Timer : java.lang.Object
    {
        private static int _serial;
        private readonly List<TimerTask> _queue = new List<TimerTask>();
        private bool _cancelled;

        public Timer() : this("Timer-" + (Interlocked.Increment(ref _serial) - 1), false) { }
        public Timer(bool isDaemon) : this("Timer-" + (Interlocked.Increment(ref _serial) - 1), isDaemon) { }
        public Timer(string name) : this(name, false) { }

        public Timer(string name, bool isDaemon)
        {
            new System.Threading.Thread(loop) { Name = name, IsBackground = true }.Start();
        }

        public virtual void schedule(TimerTask task, long delay)
        {
            if (delay < 0) throw new java.lang.IllegalArgumentException("Negative delay.");
            add(task, java.lang.System.currentTimeMillis() + delay, 0);
        }

        public virtual void schedule(TimerTask task, Date time) => add(task, time.getTime(), 0);

        public virtual void schedule(TimerTask task, long delay, long period)
        {
            if (delay < 0) throw new java.lang.IllegalArgumentException("Negative delay.");
            if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period.");
            add(task, java.lang.System.currentTimeMillis() + delay, -period);
        }

        public virtual void schedule(TimerTask task, Date firstTime, long period)
        {
            if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period.");
            add(task, firstTime.getTime(), -period);
        }

        /// <summary>period &gt; 0 is fixed rate, &lt; 0 fixed delay, 0 a single run.</summary>
        private void add(TimerTask task, long time, long period)
        {
            lock (_queue)
            {
                if (_cancelled) throw new java.lang.IllegalStateException("Timer already cancelled.");
                lock (task._lock)
                {
                    if (task._scheduled || task._cancelled) throw new java.lang.IllegalStateException("Task already scheduled or cancelled");
                    task._scheduled = true;
                    task._nextExecution = time;
                    task._period = period;
                }
                _queue.Add(task);
                Monitor.PulseAll(_queue);
            }
        }

        public virtual void cancel()
        {
            lock (_queue)
            {
                _cancelled = true;
                _queue.Clear();
                Monitor.PulseAll(_queue);
            }
        }

        public virtual int purge()
        {
            lock (_queue) return _queue.RemoveAll(t => t._cancelled);
        }

        private void loop()
        {
            try
            {
                while (true)
                {
                    TimerTask task;
                    lock (_queue)
                    {
                        while (true)
                        {
                            _queue.RemoveAll(t => t._cancelled);
                            if (_cancelled) return;
                            if (_queue.Count == 0) { Monitor.Wait(_queue); continue; }
                            task = _queue[0];
                            foreach (var t in _queue) if (t._nextExecution < task._nextExecution) task = t;
                            long wait = task._nextExecution - java.lang.System.currentTimeMillis();
                            if (wait <= 0) break;
                            Monitor.Wait(_queue, (int)System.Math.Min(wait, int.MaxValue));
                        }
                        lock (task._lock)
                        {
                            if (task._period == 0) { _queue.Remove(task); task._nextExecution = long.MinValue; }
                            else task._nextExecution = task._period < 0 ? java.lang.System.currentTimeMillis() - task._period : task._nextExecution + task._period;
                        }
                    }
                    task.run();
                }
            }
            catch (System.Exception e)
            {
                lock (_queue) { _cancelled = true; _queue.Clear(); }
                System.Console.Error.WriteLine("Exception in thread \"" + System.Threading.Thread.CurrentThread.Name + "\" " + e);
            }
        }
    }
}
