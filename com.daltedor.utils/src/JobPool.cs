/*
 * Runs a batch of queued delegates across several threads, with the calling thread also working as
 * one of them. Callers add jobs with enqueueJob and then call runAndWait once; after that the pool
 * is marked running and further enqueueing throws. Every worker pulls from one shared queue under
 * a lock on the pool instance and counts its jobs in flight. The worker that finishes the last job
 * pulses the waiting caller awake. TaskClass separately wraps a ThreadStart so it can be used as
 * an ITask.
 */
using System;
using System.Collections.Generic;

using com.daltedor.utils.log;

namespace com.daltedor.utils 
{
    public class TaskClass : ITask
    {
        private readonly System.Threading.ThreadStart Task;
        public TaskClass(System.Threading.ThreadStart t)
        {
            Task = t;
        }

        public void run()
        {
            Task();
        }
    }

    public class JobPool
    {
        private readonly Queue<System.Threading.ThreadStart> _pendingJobs = new Queue<System.Threading.ThreadStart>();
        private readonly string _poolName;
        private readonly int _maxThreads;
        /// <summary>
        /// Pending jobs per thread, used to size the worker count; it must be non-zero because
        /// runAndWait divides by it.
        /// </summary>
        private readonly int _avgCallsPerThread;

        /// <summary>
        /// Set by runAndWait and never cleared, so one pool instance handles only one batch.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Jobs that have been dequeued but have not finished yet; together with the queue length
        /// it decides when runAndWait may return.
        /// </summary>
        private int _runningJobsCount = 0;

        public JobPool(string poolName, int maxThreads, int avgCallsPerThread)
        {
            _poolName = poolName;
            _maxThreads = maxThreads;
            _avgCallsPerThread = avgCallsPerThread;
        }

        public void enqueueJob(System.Threading.ThreadStart job)
        {
            lock (this)
            {
                if (_isRunning)
                    throw new ArgumentException("Cannot enque jobs after runJobs");
                _pendingJobs.Enqueue(job);
            }
        }

        public void runAndWait()
        {
            var threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            var time = Environment.TickCount;
            int pendingJobsCount;
            int threadCount;
            lock (this)
            {
                pendingJobsCount = _pendingJobs.Count;
                _isRunning = true;
                // This is one less than the total because the calling thread also runs jobs.
                // Example: 25 jobs, 10 per thread and max 4 give Min(4, 2) - 1 = 1 extra thread.
                // With fewer jobs than avgCallsPerThread the result is negative, and the loop
                // below starts no threads.
                threadCount = Math.Min(_maxThreads, pendingJobsCount / _avgCallsPerThread) - 1;
            }
            for (var i = 0; i < threadCount; i++)
                Localize.StartThread(runJobs);
            runJobs();
            lock (this)
            {
                // The caller's own runJobs can return while other threads are still on their last
                // job; Wait releases the lock until the final PulseAll in runJobs.
                while (_runningJobsCount > 0 || _pendingJobs.Count > 0)
                    System.Threading.Monitor.Wait(this);
            }
            var updatedTime = Environment.TickCount;
            Logger.Debug("Thread {1}, RunAndWait for {0} with {2} threads: {3}", _poolName, threadId, threadCount + 1, updatedTime - time);
        }

        private void runJobs()
        {
            System.Threading.Thread.Sleep(1);
            var threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            var time = Environment.TickCount;
            int handledJobs = 0;
            while (true)
            {
                System.Threading.ThreadStart job;
                lock (this)
                {
                    if (_pendingJobs.Count == 0)
                        break;
                    //Remove job from queue. 
                    job = _pendingJobs.Dequeue();
                    _runningJobsCount++;
                }

                handledJobs++;
                // A job's exception is logged and swallowed, so the worker keeps draining the
                // queue and the finally block still lowers the in-flight count.
                try
                {
                    job();
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Failed during from JobPool {0}", _poolName);
                }
                finally
                {
                    lock (this)
                    {
                        _runningJobsCount--;
                        // Only the worker that finishes the last job while the queue is empty
                        // wakes the waiting caller.
                        if (_runningJobsCount == 0 && _pendingJobs.Count == 0)
                            System.Threading.Monitor.PulseAll(this);
                    }
                }
            }
            var updatedTime = Environment.TickCount;
            Logger.Debug("Thread {1}, Run {2} jobs from one thread for {0}: {3}", _poolName, threadId, handledJobs, updatedTime - time);
        }
    }
}
