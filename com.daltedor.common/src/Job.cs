using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
    /// <summary>
    /// Eclipse job that also runs "synchronously" on a chosen thread: asyncUIExec queues the job for the UI thread,
    /// waitForSyncComplete blocks until it has run there, and execPendingSyncJobs runs whatever is queued for the
    /// calling thread. An exception thrown by run is kept (setException) and handed back through
    /// getException/checkException.
    /// </summary>
    public abstract class Job : global::__WorkaroundBaseClass__.com.daltedor.common.Job
    {
        protected internal static Logger Log = Logger.getLogger("com.daltedor.common.Job");

        /// <summary>Jobs queued per thread (java.lang.Thread -> java.util.ArrayList of Job).</summary>
        private static readonly java.util.HashMap _pending = new java.util.HashMap();

        private System.Exception _exception;
        private bool _syncDone;
        private readonly object _syncLock = new object();

        protected Job(string name) : base(name)
        {
        }

        /// <summary>Only makes sure the class is initialized (IKVM emits the call from subclasses' initializers).</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public static void ClassInit() { }

        public virtual System.Exception getException()
        {
            return _exception;
        }

        public virtual void setException(System.Exception e)
        {
            _exception = e;
        }

        /// <summary>Rethrows the kept exception when rethrow is true.</summary>
        public virtual void checkException(bool rethrow)
        {
            if (rethrow && _exception != null)
                com.daltedor.utils.Utils.rethrow(_exception);
        }

        /// <summary>
        /// Runs the job on the UI thread and waits for it: inline when called on the UI thread, otherwise queued for
        /// the UI thread. With throwException the exception run threw is rethrown here.
        /// </summary>
        public virtual void syncUIExec(bool throwException)
        {
            Display display = Display.getDefault();
            if (display.getThread() == java.lang.Thread.currentThread())
            {
                runQueued();
            }
            else
            {
                asyncUIExec();
                waitForSyncComplete();
            }
            checkException(throwException);
        }

        /// <summary>Queues the job for the UI thread and returns at once.</summary>
        public virtual void asyncUIExec()
        {
            Display display = Display.getDefault();
            lock (_syncLock) _syncDone = false;
            enqueue(display.getThread(), this);
            display.asyncExec(new PendingJobsRunnable());
        }

        /// <summary>
        /// Blocks until the job queued by asyncUIExec has run, running meanwhile the jobs queued for this thread.
        /// </summary>
        public virtual void waitForSyncComplete()
        {
            while (true)
            {
                execPendingSyncJobs();
                lock (_syncLock)
                {
                    if (_syncDone) return;
                    System.Threading.Monitor.Wait(_syncLock, 10);
                    if (_syncDone) return;
                }
            }
        }

        /// <summary>
        /// Runs the job and returns when it is done; on the UI thread it runs on a worker thread while the UI events
        /// keep being dispatched. With throwException the exception run threw is rethrown here.
        /// </summary>
        public virtual void execute(bool throwException)
        {
            Display display = Display.getCurrent();
            if (display == null)
            {
                runQueued();
            }
            else
            {
                lock (_syncLock) _syncDone = false;
                var worker = new System.Threading.Thread(runQueued) { IsBackground = true, Name = getName() };
                worker.Start();
                while (true)
                {
                    lock (_syncLock)
                    {
                        if (_syncDone) break;
                    }
                    if (!display.readAndDispatch()) java.lang.Thread.sleep(1L);
                }
            }
            checkException(throwException);
        }

        /// <summary>Runs, on the calling thread, the jobs queued for it.</summary>
        public static void execPendingSyncJobs()
        {
            java.lang.Thread current = java.lang.Thread.currentThread();
            while (true)
            {
                Job job;
                lock (_pending)
                {
                    java.util.ArrayList queue = (java.util.ArrayList)_pending.get(current);
                    if (queue == null || queue.isEmpty())
                    {
                        _pending.remove(current);
                        return;
                    }
                    job = (Job)queue.remove(0);
                }
                job.runQueued();
            }
        }

        private static void enqueue(java.lang.Thread thread, Job job)
        {
            lock (_pending)
            {
                java.util.ArrayList queue = (java.util.ArrayList)_pending.get(thread);
                if (queue == null)
                {
                    queue = new java.util.ArrayList();
                    _pending.put(thread, queue);
                }
                queue.add(job);
            }
        }

        private void runQueued()
        {
            try
            {
                run(new NullProgressMonitor());
            }
            catch (System.Exception e)
            {
                setException(e);
            }
            finally
            {
                lock (_syncLock)
                {
                    _syncDone = true;
                    System.Threading.Monitor.PulseAll(_syncLock);
                }
            }
        }

        private sealed class PendingJobsRunnable : java.lang.Object, java.lang.Runnable
        {
            public void run()
            {
                execPendingSyncJobs();
            }
        }
    }
}
