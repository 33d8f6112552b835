/*
 * Declares a queue contract for disposable reference items that raises PerformedAction with an
 * item, plus an empty QueuedContact subclass.
 */
using System;
using System.Windows.Forms;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.utils;
using Daltedor.Windows.Forms;
// ReSharper disable once CheckNamespace
namespace Daltedor.Harmony.SpinMoudle.Bridge {
    public interface IActionsQueue<T> : IDisposable where T : class, IDisposable
    {
        event EventHandler<EventArgs<T>> PerformedAction;
        void Enqueue(T item);
    }
    public class DummyQueuedContact : QueuedContact {
       
    }
}
