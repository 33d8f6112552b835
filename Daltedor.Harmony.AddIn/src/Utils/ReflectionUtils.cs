/*
 * Subscribes, unsubscribes and builds event handlers, and reads properties, all by name through
 * reflection. Events are looked up on the compile-time type argument TSource, not on the runtime
 * type of source. GetProperty alone falls back to the runtime type.
 */
using System;
using System.Reflection;

namespace Daltedor.Harmony.AddIn.Utils
{
    public static class ReflectionUtils
    {
        public static void AddEvent<TSource>(TSource source, string eventName, Delegate handler)
        {
            // Only public instance events are found; an unknown name leaves event1 null, so the
            // next line throws.
            var event1 = typeof (TSource).GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance);
            event1.AddEventHandler(source, handler);
        }

        public static void RemoveEvent<TSource>(TSource source, string eventName, Delegate handler)
        {
            var event1 = typeof(TSource).GetEvent(eventName);
            event1.RemoveEventHandler(source, handler);
        }

        public static Delegate AddEvent<TSource>(TSource source, string eventName, object target, string handlerName)
        {
            var event1 = typeof(TSource).GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance);
            // Binds the named instance method on target; its signature must match the event's
            // handler type, or CreateDelegate throws. Keep the returned delegate so that
            // RemoveEvent can detach it later.
            var eventDelegate = Delegate.CreateDelegate(event1.EventHandlerType, target, handlerName);
            event1.AddEventHandler(source, eventDelegate);
            return eventDelegate;
        }

        public static Delegate CreateEventHandler<TSource>(TSource source, string eventName, object target, string handlerName)
        {
            var event1 = typeof (TSource).GetEvent(eventName);
            return Delegate.CreateDelegate(event1.EventHandlerType, target, handlerName);
        }

        public static Delegate CreateEventHandler<TSource>(string eventName, object target, string handlerName)
        {
            // Needs only the type argument, with no source instance.
            var event1 = typeof(TSource).GetEvent(eventName);
            return Delegate.CreateDelegate(event1.EventHandlerType, target, handlerName);
        }

        public static object GetProperty<T>(T obj, String propertyName)
        {
            // The lookup tries the declared type T first, then obj's runtime type; if neither has
            // the property, GetValue is called on null and throws.
            var property = typeof (T).GetProperty(propertyName);
            if (property == null)
            {
                property = obj.GetType().GetProperty(propertyName);
            }
            return property.GetValue(obj, null);
        }
    }
}
