/*
 * Creates threads that take the caller's culture and UI culture, request a single-threaded
 * apartment and run their body inside a catch that logs exceptions. The overloads default to
 * logging errors and to no thread name, and they all go through logThreadStart and
 * InternalCreateThread. CreateThread returns a thread that has not been started, StartThread
 * starts one at once, and RunJob starts one and waits for it, passing any exception back to the
 * caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

using com.daltedor.utils.log;

namespace com.daltedor.utils
{
    public static class Localize
    {
        public static Thread CreateThread(ThreadStart ts)
        {
            return CreateThread(true, ts);
        }

        public static Thread CreateThread(bool logErrors, ThreadStart ts)
        {
            return CreateThread(logErrors, null, ts);
        }

        public static Thread CreateThread(string threadName, ThreadStart ts)
        {
            return CreateThread(true, threadName, ts);
        }

        public static Thread CreateThread(bool logErrors, string threadName, ThreadStart ts)
        {
            return InternalCreateThread(threadName, logThreadStart(ts, logErrors, null));
        }

        public static Thread CreateThread(bool logErrors, ParameterizedThreadStart pts)
        {
            return CreateThread(logErrors, null, pts);
        }

        public static Thread CreateThread(bool logErrors, string threadName, ParameterizedThreadStart pts)
        {
            return InternalCreateThread(threadName, logThreadStart(pts, logErrors, null));
        }

        private static Thread InternalCreateThread(string threadName, ParameterizedThreadStart pts)
        {
            var thread = new Thread(pts);
            // A new thread does not take its creator's culture, so both cultures are copied to
            // make formatting in the body match the caller.
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            // TrySetApartmentState returns false instead of throwing when the state cannot be set,
            // and that result is not checked.
            thread.TrySetApartmentState(ApartmentState.STA);
            if (null != threadName) {
                thread.Name = threadName;
            }
            return thread;
        }

        public static void StartThread(ThreadStart ts)
        {
            StartThread(true, ts);
        }

        public static void StartThread(bool logErrors, ThreadStart ts)
        {
            StartThread(logErrors, null, ts);
        }

        public static void StartThread(string threadName, ThreadStart ts)
        {
            StartThread(true, threadName, ts);
        }

        public static void StartThread(bool logErrors, string threadName, ThreadStart ts)
        {
            CreateThread(logErrors, threadName, ts).Start();
        }

        public static bool RunJob(ThreadStart job)
        {
            // -1 is Timeout.Infinite, so this waits until the job ends.
            return RunJob(-1, job);
        }

        public static bool RunJob(int timeout, ThreadStart job)
        {
            return RunJob(timeout, true, job);
        }

        public static bool RunJob(int timeout, bool logError, ThreadStart job) {
            // Single-slot array that the wrapper writes the caught exception into, so this thread
            // can read it after Join.
            var errors = new Exception[1]{ null };
            var thread = InternalCreateThread(null, logThreadStart(job, logError, errors));
            thread.Start();
            // On timeout this returns false and leaves the thread running. An exception from the
            // job is rethrown here only when the job finished in time.
            if ( thread.Join(timeout) ) {
                if (errors[0] != null)
                    throw errors[0];
                return true;
            }
            return false;
        }

        private static ParameterizedThreadStart logThreadStart(ThreadStart ts, bool logErrors, Exception[] e)
        {
            // Adapts a parameterless body so both delegate kinds share one wrapper; the thread
            // argument is ignored.
            return logThreadStart(x => ts(), logErrors, e);
        }

        private static ParameterizedThreadStart logThreadStart(ParameterizedThreadStart pts, bool logErrors, Exception[] e)
        {
            return x =>
            {
                try
                {
                    pts(x);
                }
                catch (Exception fe)
                {
                    // Exceptions never leave the thread body; depending on the flags they are
                    // logged, captured for RunJob, or both.
                    if (logErrors)
                        Logger.Error(fe, string.Empty);
                    if (e != null)
                        e[0] = fe;
                }
            };
        }
    }
}
