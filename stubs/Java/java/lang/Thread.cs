// Stand-in for java.lang.Thread (the Java class library, served by IKVM in the product), run on a .NET thread.
using System;
using System.Threading;

namespace java.lang
{
    public class Thread : Object, Runnable
    {
        public const int MIN_PRIORITY = 1;
        public const int NORM_PRIORITY = 5;
        public const int MAX_PRIORITY = 10;

        [ThreadStatic] private static Thread _current;
        private static readonly global::System.Collections.Generic.HashSet<Thread> _live = new global::System.Collections.Generic.HashSet<Thread>();
        private static long _nextId;
        private static int _anonymous;

        private readonly Runnable _target;
        private readonly ManualResetEvent _interruptEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private readonly long _id = Interlocked.Increment(ref _nextId);
        private global::System.Threading.Thread _thread;
        private string _name;
        private bool _daemon;
        private int _priority = NORM_PRIORITY;
        private volatile bool _interrupted;
        private volatile bool _started;
        private ClassLoader _contextClassLoader;

        public Thread() : this(null, null) { }
        public Thread(Runnable target) : this(target, null) { }
        public Thread(string name) : this(null, name) { }
        public Thread(Runnable target, string name)
        {
            _target = target;
            _name = name ?? "Thread-" + Interlocked.Increment(ref _anonymous);
            var parent = currentThread();
            _daemon = parent._daemon;
            _contextClassLoader = parent._contextClassLoader;
        }

        /// <summary>Wraps a .NET thread that was not started through this class.</summary>
        private Thread(global::System.Threading.Thread adopted)
        {
            _thread = adopted;
            _name = adopted.Name ?? (adopted.ManagedThreadId == 1 ? "main" : "Thread-" + adopted.ManagedThreadId);
            _daemon = adopted.IsBackground;
            _started = true;
        }

        public static Thread currentThread() => _current ?? (_current = new Thread(global::System.Threading.Thread.CurrentThread));

        public virtual void run() => _target?.run();

        public void start()
        {
            lock (this)
            {
                if (_started) throw new IllegalThreadStateException();
                _started = true;
            }
            _thread = new global::System.Threading.Thread(body) { Name = _name, IsBackground = _daemon, Priority = dotnetPriority(_priority) };
            _thread.Start();
        }

        private void body()
        {
            _current = this;
            lock (_live) _live.Add(this);
            try { run(); }
            catch (global::System.Exception e)
            {
                // A Java thread that dies of an exception reports it and ends; it does not end the process.
                try { Console.Error.WriteLine("Exception in thread \"" + _name + "\" " + e); }
                catch (global::System.Exception) { }
            }
            finally
            {
                lock (_live) _live.Remove(this);
                _done.Set();
            }
        }

        public void join() => join(0);

        public void join(long millis)
        {
            if (!_started || _thread == null) return;
            var self = currentThread();
            var handles = new WaitHandle[] { _done, self._interruptEvent };
            int r = millis == 0 ? WaitHandle.WaitAny(handles) : WaitHandle.WaitAny(handles, TimeSpan.FromMilliseconds(millis));
            if (r == 1) { self.clearInterrupt(); throw new InterruptedException(); }
        }

        public static void sleep(long millis)
        {
            var self = currentThread();
            if (self._interruptEvent.WaitOne(TimeSpan.FromMilliseconds(global::System.Math.Max(0, millis))))
            {
                self.clearInterrupt();
                throw new InterruptedException("sleep interrupted");
            }
        }

        public static void @yield() => global::System.Threading.Thread.Yield();

        public void interrupt()
        {
            _interrupted = true;
            _interruptEvent.Set();
        }

        public static bool interrupted()
        {
            var self = currentThread();
            bool was = self._interrupted;
            if (was) self.clearInterrupt();
            return was;
        }

        private void clearInterrupt()
        {
            _interrupted = false;
            _interruptEvent.Reset();
        }

        public bool isAlive() => _thread != null && _thread.IsAlive && !_done.WaitOne(0);
        public long getId() => _id;
        public string getName() => _name;
        public void setName(string name) { _name = name; }
        public bool isDaemon() => _daemon;
        public int getPriority() => _priority;
        public void setPriority(int priority)
        {
            _priority = priority;
            if (_thread != null) _thread.Priority = dotnetPriority(priority);
        }
        private static ThreadPriority dotnetPriority(int p) =>
            p <= 2 ? ThreadPriority.Lowest : p < 5 ? ThreadPriority.BelowNormal : p == 5 ? ThreadPriority.Normal : p < 9 ? ThreadPriority.AboveNormal : ThreadPriority.Highest;

        public ClassLoader getContextClassLoader() => _contextClassLoader;
        public void setContextClassLoader(ClassLoader cl) { _contextClassLoader = cl; }

        public StackTraceElement[] getStackTrace() =>
            _current == this ? StackTraceElement.from(new global::System.Diagnostics.StackTrace(1, true)) : new StackTraceElement[0];

        /// <summary>The threads started through this class plus the calling one. .NET cannot read another
        /// running thread's stack, so only the calling thread's trace has frames.</summary>
        public static java.util.Map getAllStackTraces()
        {
            var map = new java.util.HashMap();
            var self = currentThread();
            lock (_live)
                foreach (var t in _live)
                    if (t != self) map.put(t, new StackTraceElement[0]);
            map.put(self, self.getStackTrace());
            return map;
        }

        public override string toString() => "Thread[" + _name + "," + _priority + "]";
    }
}
