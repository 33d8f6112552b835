/*
 * Holds one process-wide map from names to bridge objects, with a single lock around every read
 * and write. The generic overloads build the key from the type argument's short name. Dispose
 * empties the map before it disposes the entries it removed.
 */
using System.Collections.Generic;

namespace com.daltedor.obvaro.bridge
{
    public static class BridgeContainer
    {

        private static readonly IDictionary<string, object> Bridges = new Dictionary<string, object>();
        private static readonly object LockObjcet = new object();

        public static object GetBridge(string name)
        {

            lock (LockObjcet)
            {
                object bridge;
                // A name that is not present leaves bridge null, so the lookup returns null
                // instead of throwing.
                Bridges.TryGetValue(name, out bridge);
                return bridge;
            }
        }

        public static T GetBridge<T>()
        {
            // Type.Name has no namespace, so Register<IMailBridge>(x) and GetBridge<IMailBridge>()
            // both use the key "IMailBridge", and types with the same name share one slot.
            var name = typeof(T).Name;
            return (T)GetBridge(name);
        }

        public static void Register<T>(T impl)
        {
            // The key comes from the compile-time T, not from impl's runtime class.
            var name = typeof(T).Name;
            Register(name, impl);
        }

        public static void Register(string name, object bridge)
        {
            lock (LockObjcet)
            {
                // Assigning through the indexer replaces any earlier bridge stored under the same
                // name.
                Bridges[name] = bridge;
            }
        }

        public static void Unregister(string name)
        {
            lock (LockObjcet)
            {
                Bridges.Remove(name);
            }
        }

        public static void Dispose()
        {
            ICollection<object> disposableBridges;
            lock (LockObjcet)
            {
                // The values are copied and the map is cleared while the lock is held, and
                // disposal runs after the lock is released.
                disposableBridges = new List<object>(Bridges.Values);
                Bridges.Clear();
            }

            foreach (var bridge in disposableBridges)
            {
                if (bridge is System.IDisposable)
                {
                    ((System.IDisposable)bridge).Dispose();
                }
            }
        }
    }
}
