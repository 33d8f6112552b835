/*
 * Caches values per key and computes a missing value with a lookup supplied by the caller, so
 * concurrent requests for one key run that lookup once and share its result. LookupDictionary is a
 * typed wrapper that casts to and from the object-based LookupDictionaryBase. The base keeps
 * finished values in one dictionary and in-progress lookups in another, with one QueuedOperation
 * per key. The first caller to wait on an operation runs the lookup on its own thread, and the
 * other callers block on that operation's monitor. The lock statements and the Synchronized
 * methods both lock the base instance, so that one lock guards all of its state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

using com.daltedor.utils.log;

// A dictionary that lookups for values by the given lookup delegate. The synchronization is done, so that the value will be initialized only once.
namespace com.daltedor.utils {
    public class LookupDictionary<Key, Value> {
        private LookupDictionaryBase _lookupDict;

        public LookupDictionary() {
            _lookupDict = new LookupDictionaryBase();
        }

        public LookupDictionary<Key, Value>.KeyValue[] toArray()
        {
            var arr = _lookupDict.toArray();
            var res = new LookupDictionary<Key, Value>.KeyValue[arr.Length];
            for (int i = 0; i < arr.Length;i++ )
                res[i] = new LookupDictionary<Key, Value>.KeyValue((Key)arr[i].key, (Value)arr[i].value);
            return res;
        }

        public void clear() {
            _lookupDict.clear();
        }


        public Value getValue(Key key, ValueLookup<Key, Value> lookup) {
            // A new adapter is made on every call, but only the adapter from the call that creates
            // the pending operation is ever run.
            return (Value)_lookupDict.getValue(key, new LookupByDelegate() { LDelegate = lookup });
        }

        public Value getValue(Key key) {
            // Reads only the cache and never starts a lookup.
            return (Value)_lookupDict.getValue(key);
        }

        public void setValue(Key key, Value value) {
            _lookupDict.setValue(key, value);
        }

        public bool compareRemoveValue(Key key, Value comparand) {
            return _lookupDict.compareRemoveValue(key, comparand);
        }

        public Value compareExchangeValue(Key key, Value exhcnage, Value comparand) {
            return (Value)_lookupDict.compareExchangeValue(key, exhcnage, comparand);
        }

        private class LookupByDelegate : ValueLookupBase {
            public ValueLookup<Key, Value> LDelegate;
            public object getValue(Object key) {
                return LDelegate((Key)key);
            }
        }

        public class KeyValue
        {
            public readonly Key key;
            public readonly Value value;

            public KeyValue(Key key, Value value)
            {
                this.key = key;
                this.value = value;
            }
        }
    }

    public class LookupDictionaryBase {
        /// <summary>
        /// Sentinel stored in place of null, so a cached null can be told apart from a missing key;
        /// testNullValue turns it back into null on the way out.
        /// </summary>
        private static readonly Object NullValue = new Object();

        private readonly Dictionary<Object, Object> _lookupValues = new Dictionary<Object, Object>();
        /// <summary>
        /// Lookups in progress, keyed like _lookupValues. An entry lives from the first cache miss
        /// until a waiter stores the result.
        /// </summary>
        private readonly Dictionary<Object, QueuedOperation> _pendingOperations = new Dictionary<Object, QueuedOperation>();

        public class KeyValue
        {
            public readonly object key;
            public readonly object value;

            public KeyValue(object key, object value)
            {
                this.key = key;
                this.value = value;
            }
        }

        public LookupDictionaryBase()
        {
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void clear()
        {
            // Only cached values are dropped. A lookup still pending keeps running and stores its
            // result afterwards, unless the key has been set again by then.
            _lookupValues.Clear();
        }

        private Object testNullValue(Object value) {
            return (value != NullValue) ? (Object)value : null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setValue(Object key, Object value) {
            _lookupValues[key] = value ?? NullValue;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool compareRemoveValue(Object key, Object comparand) {
            Object prevValue;
            // The comparison is by reference after the sentinel is mapped back, so a null
            // comparand matches a stored null but not a missing key.
            if (_lookupValues.TryGetValue(key, out prevValue) && (testNullValue(prevValue) == comparand)) {
                _lookupValues.Remove(key);
                return true;
            }
            else
                return false;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Object compareExchangeValue(Object key, Object exchange, Object comparand) {
            // The single-argument getValue takes the same lock again, which the re-entrant monitor
            // allows. A missing key reads as null, so a null comparand inserts exchange when the
            // key is absent.
            var currentValue = getValue(key);
            if (currentValue == comparand)
                _lookupValues[key] = exchange ?? NullValue;
            return currentValue;
        }

        /// <summary>
        /// One shared lookup for a key. Start is guarded by _operationStarted, so the thread that
        /// calls it first runs the lookup and later callers go straight to waiting.
        /// </summary>
        private class QueuedOperation
        {
            private readonly Object _key;
            private Object _value;
            private Boolean _operationFinished;
            private readonly ValueLookupBase _lookup;
            private Boolean _operationStarted = false;

            public QueuedOperation(ValueLookupBase lookup, Object key)
            {
                _lookup = lookup;
                _key = key;
            }

            public Object waitForResult() {
                Start();
                lock (this) {
                    while (!_operationFinished)
                        Monitor.Wait(this, 100);
                    return _value;
                }
            }

            private void Start() {
                lock (this) {
                    if (_operationStarted)
                        return;
                    _operationStarted = true;
                }
                try
                {
                    var res = _lookup.getValue(_key);
                    lock (this)
                    {
                        _value = res;
                    }
                }
                catch (Exception e)
                {
                    // A failing lookup is logged and leaves _value null, so every waiter gets null
                    // and getValue caches that null.
                    Logger.Error(e, "Lookup operation failed.");
                }
                lock (this) {
                    _operationFinished = true;
                    Monitor.PulseAll(this);
                }
            }
        }

        public object getValue(object key, ValueLookupBase lookup)
        {
            object currValue;
            QueuedOperation myOp;

            lock (this)
            {
                _lookupValues.TryGetValue(key, out currValue);
                // The sentinel is non-null, so a cached null also returns here without a new
                // lookup.
                if (currValue != null)
                    return testNullValue(currValue);

                // An existing operation is reused, so concurrent misses for one key share a single
                // lookup; the lookup argument of later callers is ignored.
                if (!_pendingOperations.TryGetValue(key, out myOp))
                    _pendingOperations[key] = myOp = new QueuedOperation(lookup, key);
            }
                
            // Runs outside the dictionary lock, so other keys are not blocked while this lookup
            // runs.
            currValue = myOp.waitForResult();
            lock (this)
            {
                // A value set with setValue while the lookup ran stays in the cache, but this call
                // still returns the lookup result.
                if (!_lookupValues.ContainsKey(key))
                    _lookupValues[key] = currValue ?? NullValue;
                // Every waiter removes the entry; the removals after the first find nothing and do
                // nothing.
                _pendingOperations.Remove(key);
            }

            return currValue;
        }

        public object getValue(object key)
        {
            object currValue;
            lock (this)
            {
                _lookupValues.TryGetValue(key, out currValue);
            }
            // Does not wait for a pending lookup, so a key that is still being computed reads as
            // null.
            return testNullValue(currValue);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public KeyValue[] toArray()
        {
            var ret = new KeyValue[_lookupValues.Count];
            int i = 0;
            foreach (var kvp in _lookupValues)
                ret[i++] = new KeyValue(kvp.Key, testNullValue(kvp.Value));
            return ret;
        }
    }
}
