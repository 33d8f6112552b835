/*
 * Times a block meant for a using statement. The constructor records the current tick count, and
 * Dispose passes the message and the elapsed milliseconds to Logger.WritePerformance.
 */
using System;

namespace com.daltedor.utils.log {

    public class PerformanceChecker : IDisposable {
        private readonly long _tiks;
        private readonly string _msg;
        public PerformanceChecker(string msg, params object[] prms) : this(Utils.logFormat(msg, prms)) { }
        public PerformanceChecker(string msg)
        {
            _tiks = DateTime.Now.Ticks;
            _msg = msg;
        }

        public void Dispose()
        {
            // A tick is 100 nanoseconds, so a difference of 5,000,000 ticks is reported as 500
            // milliseconds.
            Logger.WritePerformance("{0} complited - total miliseconds : {1}", _msg,
                                         TimeSpan.FromTicks(DateTime.Now.Ticks - _tiks).TotalMilliseconds);
        }
    }
}
