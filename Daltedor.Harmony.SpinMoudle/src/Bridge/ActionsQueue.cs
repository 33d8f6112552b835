using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using com.daltedor.utils;
using Daltedor.Windows.Forms;
using log4net;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    /// <summary>
    /// Runs an action on each queued item, one at a time, on a background thread. When the action
    /// returns false (it had real work to do) the queue pauses for the given interval before the
    /// next item, so it does not keep the mail store busy.
    /// </summary>
    public class ActionsQueue<T> : IActionsQueue<T> where T : class, IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly BlockingCollection<T> _items = new BlockingCollection<T>();
        private readonly Func<T, bool> _action;
        private readonly int _interval;

        public event EventHandler<EventArgs<T>> PerformedAction;

        public ActionsQueue(string name, Func<T, bool> action, int interval)
        {
            _action = action;
            _interval = interval;
            Thread thread = Localize.CreateThread(name, Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Enqueue(T item)
        {
            if (!_items.IsAddingCompleted)
                _items.Add(item);
        }

        private void Run()
        {
            foreach (T item in _items.GetConsumingEnumerable())
            {
                using (item)
                {
                    bool handled = false;
                    try
                    {
                        handled = _action(item);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Queued action failed.", e);
                    }
                    var handler = PerformedAction;
                    if (handler != null)
                        handler(this, new EventArgs<T>(item));
                    if (!handled)
                        Thread.Sleep(_interval);
                }
            }
        }

        public void Dispose()
        {
            _items.CompleteAdding();
        }
    }
}
