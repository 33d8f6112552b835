/*
 * Keeps a keyed collection of items and, once trackChanges is called, records for each key whether
 * its item was added, modified, removed or left unchanged compared with a baseline. Subclasses
 * supply getItemId, which gives the map key, and equals, which decides whether an updated item
 * matches its baseline. Items added before trackChanges become the baseline (origin) of their
 * Record. After that call, addOrUpdate and remove only adjust changed and isRemoved, and getState
 * derives the state from those three fields. getAdded, getModified, getRemoved and isDirty read
 * those states, and getList gives the current view of all non-removed items.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.util;
using Enum = java.lang.Enum;

namespace com.daltedor.common.collections
{
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("TrackingStateList.java")]
    public abstract class TrackingStateList : java.lang.Object
    {
        /// <summary>
        /// Per-key entry: origin holds the baseline item, changed holds a differing item recorded
        /// during tracking, and isRemoved marks a deleted baseline item. outer links the entry back
        /// to its owning list.
        /// </summary>
        [InnerClass(null, Modifiers.Private)]
        [Signature("<T1:Ljava/lang/Object;>Ljava/lang/Object;")]
        internal class Record : java.lang.Object
        {
            public bool isRemoved;

            /// <summary>
            /// Set only while tracking is off. Null means the key first appeared after
            /// trackChanges, which getState reports as Added.
            /// </summary>
            [Signature("TT1;")]
            public object origin;

            /// <summary>
            /// Set during tracking when the item differs from origin. It is reset to null when an
            /// update matches origin again or when the record is removed.
            /// </summary>
            [Signature("TT1;")]
            public object changed;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal TrackingStateList outer;

            [LineNumberTable(9)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Record(TrackingStateList tsl)
            {
                outer = tsl;
            }

            /// <summary>
            /// Checks in a fixed priority: removal wins, then a missing origin means Added, then a
            /// non-null changed means Modified. Example: origin A, changed A2 and isRemoved false
            /// gives Modified; after remove, changed is null and isRemoved is true, giving Removed.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 138, 98, 105, 135, 105, 135, 105, 135 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual RecordState getState()
            {
                if (isRemoved)
                {
                    return RecordState.Removed;
                }
                if (origin == null)
                {
                    return RecordState.Added;
                }
                if (changed != null)
                {
                    return RecordState.Modified;
                }
                return RecordState.Unmodified;
            }

            /// <summary>
            /// Delegates to the one-argument constructor to record the owning list; addOrUpdate
            /// calls it with null as the second argument.
            /// </summary>
            [LineNumberTable(9)]
            [Modifiers(Modifiers.Synthetic)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Record(TrackingStateList tsl, Record tslr)
                : this(tsl)
            {
            }
        }

        /// <summary>
        /// The four states getState can report, with ordinals 0 to 3 in declaration order.
        /// </summary>
        [System.Serializable]
        [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Super)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/common/collections/TrackingStateList$RecordState;>;")]
        [InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal sealed class RecordState : Enum
        {
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RecordState Unmodified;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RecordState Added;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RecordState Removed;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RecordState Modified;

            /// <summary>
            /// Backing array for values(), in ordinal order.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static RecordState[] valuesArray;

            [LineNumberTable(30)]
            static RecordState()
            {
                RecordState.Unmodified = new RecordState("Unmodified", 0);
                RecordState.Added = new RecordState("Added", 1);
                RecordState.Removed = new RecordState("Removed", 2);
                RecordState.Modified = new RecordState("Modified", 3);
                RecordState.valuesArray = new RecordState[4]
                {
                    RecordState.Unmodified,
                    RecordState.Added,
                    RecordState.Removed,
                    RecordState.Modified
                };
            }

            /// <summary>
            /// Returns a copy, so callers cannot reorder or replace entries in the shared array.
            /// </summary>
            [LineNumberTable(1)]
            public static RecordState[] values()
            {
                return (RecordState[])valuesArray.Clone();
            }

            /// <summary>
            /// Looks up a constant by its exact name through java.lang.Enum.valueOf, which throws
            /// IllegalArgumentException for an unknown name.
            /// </summary>
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static RecordState valueOf(string str)
            {
                return (RecordState)Enum.valueOf(ClassLiteral<RecordState>.Value, str);
            }

            [LineNumberTable(30)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private RecordState(string name, int ordinal)
                : base(name, ordinal)
            {
            }
        }

        /// <summary>
        /// False until trackChanges is called. It decides whether addOrUpdate sets the baseline or
        /// records a change, and whether remove deletes an entry or only marks it.
        /// </summary>
        private bool _isTracking;

        /// <summary>
        /// Maps an item id to its Record. The LinkedHashMap keeps keys in the order they first
        /// appeared, and every returned list follows that order.
        /// </summary>
        [Signature("Ljava/util/LinkedHashMap<Ljava/lang/Object;Lcom/daltedor/common/collections/TrackingStateList<TT;>.Record<TT;>;>;")]
        private LinkedHashMap _map;

        /// <summary>
        /// Finds or creates the Record for the item's id. With tracking off, the item becomes the
        /// new baseline. With tracking on, an item equal to the baseline clears changed, and any
        /// other item is stored in changed; isRemoved is then cleared so that a removed key comes
        /// back. Example: with baseline A and tracking on, an update with A2 that is not equal to A
        /// gives Modified, and a later update equal to A returns the record to Unmodified.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 127, 98, 201, 111, 181, 105, 175, 105, 120, 138, 136, 170, 168 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        public virtual void addOrUpdate(object item)
        {
            object itemId = getItemId(item);
            Record value;
            if (_map.containsKey(itemId))
            {
                value = (Record)_map.get(itemId);
            }
            else
            {
                // A new key is appended at the end of the map's iteration order.
                value = new Record(this, null);
                _map.put(itemId, value);
            }
            if (_isTracking)
            {
                // The null check keeps the subclass equals from being called for keys that
                // appeared after tracking began, because they have no baseline and always store
                // the item in changed.
                if (value.origin != null && equals(value.origin, item))
                {
                    value.changed = null;
                }
                else
                {
                    value.changed = item;
                }
                value.isRemoved = false;
            }
            else
            {
                value.origin = item;
            }
        }

        /// <summary>
        /// Unknown ids are ignored. Before tracking, or for a key that only appeared after tracking
        /// began, the entry is dropped outright, so an item added and then removed during tracking
        /// shows up in neither getAdded nor getRemoved. A key with a baseline is kept and marked
        /// removed, and its changed value is discarded, so getRemoved can still report the original
        /// item.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 118, 98, 201, 111, 147, 113, 176, 104, 200 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        public virtual void remove(object item)
        {
            object itemId = getItemId(item);
            if (_map.containsKey(itemId))
            {
                Record record = (Record)_map.get(itemId);
                if (!_isTracking || record.origin == null)
                {
                    _map.remove(itemId);
                }
                else
                {
                    record.changed = null;
                    record.isRemoved = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty list while tracking is off. For Removed records the baseline origin is
        /// reported, because changed was cleared on removal. For Added and Modified records,
        /// changed holds the current item.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 109, 98, 135, 105, 131, 127, 1, 106, 110, 144, 238, 59, 233, 73 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/daltedor/common/collections/TrackingStateList$RecordState;)Ljava/util/List<TT;>;")]
        private List getByState(RecordState state)
        {
            ArrayList arrayList = new ArrayList();
            if (!_isTracking)
            {
                return arrayList;
            }
            Iterator iterator = _map.values().iterator();
            while (iterator.hasNext())
            {
                Record record = (Record)iterator.next();
                if (record.getState() == state)
                {
                    if (record.getState() == RecordState.Removed)
                    {
                        arrayList.add(record.origin);
                    }
                    else
                    {
                        arrayList.add(record.changed);
                    }
                }
            }
            return arrayList;
        }

        [LineNumberTable(new byte[] { 159, 133, 66, 9, 236, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TrackingStateList()
        {
            _map = new LinkedHashMap();
        }

        /// <summary>
        /// Switches to tracking mode; every item added before this call forms the baseline.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 131, 162, 104 })]
        public virtual void trackChanges()
        {
            _isTracking = true;
        }

        /// <summary>
        /// Applies addOrUpdate to each element in array order, so a later element with the same id
        /// overrides an earlier one.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 129, 98, 110, 40, 169 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("([TT;)V")]
        public virtual void addOrUpdateAll(object[] items)
        {
            int count = items.Length;
            for (int i = 0; i < count; i++)
            {
                object item = items[i];
                addOrUpdate(item);
            }
        }

        /// <summary>
        /// Array overload of remove: each element is removed by its id in turn, with the same rules
        /// as the single-item form.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 120, 98, 110, 40, 169 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("([TT;)V")]
        public virtual void remove(object[] items)
        {
            int count = items.Length;
            for (int i = 0; i < count; i++)
            {
                object item = items[i];
                remove(item);
            }
        }

        [LineNumberTable(117)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<TT;>;")]
        public virtual List getRemoved()
        {
            return getByState(RecordState.Removed);
        }

        [LineNumberTable(122)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<TT;>;")]
        public virtual List getAdded()
        {
            return getByState(RecordState.Added);
        }

        [LineNumberTable(127)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<TT;>;")]
        public virtual List getModified()
        {
            return getByState(RecordState.Modified);
        }

        /// <summary>
        /// Unlike the state queries, this works whether or not tracking is on. Each non-removed
        /// record contributes its changed item if one is set, and otherwise its baseline, so the
        /// list reflects the latest value for every live key.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 104, 162, 135, 127, 1, 105, 131, 105, 144, 238, 57, 233, 74 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<TT;>;")]
        public virtual List getList()
        {
            ArrayList arrayList = new ArrayList();
            Iterator iterator = _map.values().iterator();
            while (iterator.hasNext())
            {
                Record record = (Record)iterator.next();
                if (!record.isRemoved)
                {
                    if (record.changed != null)
                    {
                        arrayList.add(record.changed);
                    }
                    else
                    {
                        arrayList.add(record.origin);
                    }
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Always false while tracking is off. Otherwise it is true once any record is Added,
        /// Modified or Removed, and the scan stops at the first such record.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 99, 66, 105, 131, 127, 1, 110, 3, 233, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isDirty()
        {
            if (!_isTracking)
            {
                return false;
            }
            Iterator iterator = _map.values().iterator();
            while (iterator.hasNext())
            {
                Record record = (Record)iterator.next();
                if (record.getState() != RecordState.Unmodified)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Key under which an item is stored; items whose ids are equal under Java equals and
        /// hashCode share one Record.
        /// </summary>
        [Signature("(TT;)Ljava/lang/Object;")]
        public abstract object getItemId(object obj);

        /// <summary>
        /// Decides whether an item updated during tracking matches its baseline. It is called only
        /// when the baseline is non-null, with the baseline as the first argument.
        /// </summary>
        [Signature("(TT;TT;)Z")]
        public abstract bool equals(object obj1, object obj2);
    }
}
