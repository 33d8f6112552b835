// Stand-in for java.util.TimerTask (the Java class library, served by IKVM in the product).
namespace java.util
{
    public abstract class TimerTask : java.lang.Object, java.lang.Runnable
    {
        internal readonly object _lock = new object();
        internal bool _scheduled, _cancelled;
        internal long _nextExecution, _period;

        protected TimerTask() { }

        public abstract void run();

        public virtual bool cancel()
        {
            lock (_lock)
            {
                bool wasPending = _scheduled && !_cancelled && (_period != 0 || _nextExecution != long.MinValue);
                _cancelled = true;
                return wasPending;
            }
        }
    }
}
