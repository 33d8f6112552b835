using System;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Typed events on any <see cref="IEventsProvider"/>: handlers subscribe by event-args type and
    /// get the provider as sender.
    /// </summary>
    public static class EventsProviderExtensions
    {
        public static void AddHandler<T>(this IEventsProvider provider, EventHandler<T> handler) where T : EventArgs
        {
            provider.Events.Add(handler);
        }

        public static void RemoveHandler<T>(this IEventsProvider provider, EventHandler<T> handler) where T : EventArgs
        {
            provider.Events.Remove(handler);
        }

        public static void FireEvent<T>(this IEventsProvider provider, T args) where T : EventArgs
        {
            provider.Events.Fire(provider, args);
        }
    }
}
