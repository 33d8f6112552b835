// Stand-in for java.util.concurrent.ThreadPoolExecutor (the Java class library, served by IKVM in the product): a
// fixed number of worker threads taking tasks from one queue in order. The workers are background threads, so a
// pool nobody shuts down does not keep the host process alive.
using System.Collections.Generic;
using System.Threading;

namespace java.util.concurrent
{
    public class ThreadPoolExecutor : java.lang.Object, ExecutorService
    {
        private static int _poolNumber;
        private readonly Queue<java.lang.Runnable> _queue = new Queue<java.lang.Runnable>();
        private readonly List<System.Threading.Thread> _workers = new List<System.Threading.Thread>();
        private readonly int _size;
        private readonly string _prefix;
        private int _idle;
        private bool _shutdown;

        public ThreadPoolExecutor(int poolSize)
        {
            _size = poolSize;
            _prefix = "pool-" + Interlocked.Increment(ref _poolNumber) + "-thread-";
        }

        public virtual void execute(java.lang.Runnable command)
        {
            if (command == null) throw new java.lang.NullPointerException();
            lock (_queue)
            {
                if (_shutdown) throw new RejectedExecutionException("Executor has been shut down");
                _queue.Enqueue(command);
                if (_idle == 0 && _workers.Count < _size)
                {
                    var t = new System.Threading.Thread(work) { IsBackground = true, Name = _prefix + (_workers.Count + 1) };
                    _workers.Add(t);
                    t.Start();
                }
                else Monitor.Pulse(_queue);
            }
        }

        private void work()
        {
            while (true)
            {
                java.lang.Runnable task;
                lock (_queue)
                {
                    _idle++;
                    while (_queue.Count == 0 && !_shutdown) Monitor.Wait(_queue);
                    _idle--;
                    if (_queue.Count == 0)
                    {
                        _workers.Remove(System.Threading.Thread.CurrentThread);
                        Monitor.PulseAll(_queue);
                        return;
                    }
                    task = _queue.Dequeue();
                }
                try { task.run(); }
                catch (System.Exception e) { System.Console.Error.WriteLine("Exception in thread \"" + System.Threading.Thread.CurrentThread.Name + "\" " + e); }
            }
        }

        public virtual Future submit(Callable task)
        {
            var f = new FutureTask(task);
            execute(f);
            return f;
        }

        public virtual Future submit(java.lang.Runnable task)
        {
            var f = new FutureTask(task, null);
            execute(f);
            return f;
        }

        public virtual void shutdown()
        {
            lock (_queue)
            {
                _shutdown = true;
                Monitor.PulseAll(_queue);
            }
        }

        public virtual List shutdownNow()
        {
            var pending = new ArrayList();
            lock (_queue)
            {
                while (_queue.Count > 0) pending.add(_queue.Dequeue());
                _shutdown = true;
                Monitor.PulseAll(_queue);
            }
            return pending;
        }

        public virtual bool isShutdown() { lock (_queue) return _shutdown; }
        public virtual bool isTerminated() { lock (_queue) return _shutdown && _workers.Count == 0; }

        public virtual bool awaitTermination(long timeout, TimeUnit unit)
        {
            var deadline = System.DateTime.UtcNow + unit.toTimeSpan(timeout);
            lock (_queue)
            {
                while (!(_shutdown && _workers.Count == 0))
                {
                    var left = deadline - System.DateTime.UtcNow;
                    if (left <= System.TimeSpan.Zero) return false;
                    Monitor.Wait(_queue, left);
                }
                return true;
            }
        }
    }
}
