// Stand-in for org.eclipse.core.internal.runtime.AdapterManager (Eclipse runtime): finds an adapter for an object
// from the object itself, its IAdaptable implementation, or the factories registered for its class, superclasses
// and interfaces.
using System;
using System.Collections.Generic;
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.runtime
{
    public sealed class AdapterManager : java.lang.Object, IAdapterManager
    {
        private static readonly AdapterManager _instance = new AdapterManager();
        private readonly List<KeyValuePair<Type, IAdapterFactory>> _factories = new List<KeyValuePair<Type, IAdapterFactory>>();

        public static AdapterManager getDefault() => _instance;

        public object getAdapter(object adaptable, java.lang.Class adapterType)
        {
            if (adaptable == null) return null;
            Type wanted = adapterType.type();
            if (wanted.IsInstanceOfType(adaptable)) return adaptable;
            KeyValuePair<Type, IAdapterFactory>[] factories;
            lock (_factories) factories = _factories.ToArray();
            foreach (var entry in factories)
            {
                if (!entry.Key.IsInstanceOfType(adaptable)) continue;
                foreach (java.lang.Class offered in entry.Value.getAdapterList())
                {
                    if (offered.type() != wanted) continue;
                    object adapter = entry.Value.getAdapter(adaptable, adapterType);
                    if (adapter != null) return adapter;
                }
            }
            return null;
        }
    }
}
