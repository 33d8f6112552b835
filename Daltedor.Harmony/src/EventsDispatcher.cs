using System;
using System.Collections.Generic;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Keeps the handlers of an <see cref="IEventsProvider"/>, one list per event-args type. A
    /// handler gets only events of exactly its args type.
    /// </summary>
    public class EventsDispatcher : IDisposable
    {
        private readonly Dictionary<Type, List<Delegate>> _handlers = new Dictionary<Type, List<Delegate>>();

        public void Add<T>(EventHandler<T> handler) where T : EventArgs
        {
            if (handler == null) return;
            lock (_handlers)
            {
                List<Delegate> list;
                if (!_handlers.TryGetValue(typeof(T), out list))
                    _handlers[typeof(T)] = list = new List<Delegate>();
                list.Add(handler);
            }
        }

        public void Remove<T>(EventHandler<T> handler) where T : EventArgs
        {
            if (handler == null) return;
            lock (_handlers)
            {
                List<Delegate> list;
                if (_handlers.TryGetValue(typeof(T), out list))
                    list.Remove(handler);
            }
        }

        /// <summary>
        /// Calls the handlers registered at the moment of firing, in the order they were added.
        /// </summary>
        public void Fire<T>(object sender, T args) where T : EventArgs
        {
            Delegate[] handlers;
            lock (_handlers)
            {
                List<Delegate> list;
                if (!_handlers.TryGetValue(typeof(T), out list) || list.Count == 0) return;
                handlers = list.ToArray();
            }
            foreach (EventHandler<T> handler in handlers)
                handler(sender, args);
        }

        public void Dispose()
        {
            lock (_handlers)
                _handlers.Clear();
        }
    }
}
