// Stand-in for java.util.concurrent.FutureTask (the Java class library, served by IKVM in the product): runs a
// task once and hands its result or failure to whoever waits on it.
using System.Threading;

namespace java.util.concurrent
{
    public class FutureTask : java.lang.Object, java.lang.Runnable, Future
    {
        private readonly Callable _callable;
        private readonly java.lang.Runnable _runnable;
        private readonly object _runnableResult;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private object _result;
        private System.Exception _failure;
        private volatile bool _cancelled;
        private int _started;

        public FutureTask(Callable callable) { _callable = callable ?? throw new java.lang.NullPointerException(); }
        public FutureTask(java.lang.Runnable runnable, object result) { _runnable = runnable ?? throw new java.lang.NullPointerException(); _runnableResult = result; }

        public virtual void run()
        {
            if (Interlocked.Exchange(ref _started, 1) != 0 || _cancelled) return;
            try { _result = _callable != null ? _callable.call() : runRunnable(); }
            catch (System.Exception e) { _failure = e; }
            finally { _done.Set(); }
        }

        private object runRunnable()
        {
            _runnable.run();
            return _runnableResult;
        }

        public virtual bool cancel(bool mayInterruptIfRunning)
        {
            if (_done.WaitOne(0) || Interlocked.Exchange(ref _started, 1) != 0) return false;
            _cancelled = true;
            _done.Set();
            return true;
        }

        public virtual bool isCancelled() => _cancelled;
        public virtual bool isDone() => _done.WaitOne(0);

        public virtual object get()
        {
            _done.WaitOne();
            return report();
        }

        public virtual object get(long timeout, TimeUnit unit)
        {
            if (!_done.WaitOne(unit.toTimeSpan(timeout))) throw new TimeoutException();
            return report();
        }

        private object report()
        {
            if (_cancelled) throw new CancellationException();
            if (_failure != null) throw new ExecutionException(_failure);
            return _result;
        }
    }
}
