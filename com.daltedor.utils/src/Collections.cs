/*
 * Extension helpers for arrays, collections and dictionaries, plus a key-to-value lookup built
 * once from a sequence of values. ClosedDictionary computes each value's key through a converter
 * and fills its map in the constructor. It also copies the map's values into the Values array, and
 * no public member changes the map afterwards. Coll.getValues reads that array and turns a null
 * dictionary into an empty array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.daltedor.utils
{
  public static class Coll
  {
    public static bool isEmptyOrNull<T>(this T[] array)
    {
      return array == null || array.Length == 0;
    }
    public static bool notEmpty<T>(this T[] array)
    {
      return array != null && array.Length>0;
    }

    public static bool isEmptyOrNull<T>(this ICollection<T> coll)
    {
      return coll == null || coll.Count == 0;
    }
    public static bool notEmpty<T>(this ICollection<T> coll)
    {
      return coll != null && coll.Count>0;
    }
    public static T[] toArray<T>(this ICollection<T> coll)
    {
      T[] array = new T[coll.Count];
      coll.CopyTo(array, 0);
      return array;
    }
    public static int IndexOf<T>(this T[] array, T val, IComparer<T> compare)
    {
      return IndexOf(array, val, 0, compare);
    }
    public static int IndexOf<T>(this T[] array, T val, int start, IComparer<T> compare)
    {
      return IndexOf(array, val, start, array.Length - start, compare);
    }
    /// <summary>
    /// A match is any element the comparer reports as 0 against val. The scan covers count elements
    /// starting at start, so start + count must not pass the array length or the indexing throws.
    /// </summary>
    public static int IndexOf<T>(this T[] array, T val, int start, int count, IComparer<T> compare)
    {
      for (int i = 0; i < count; ++i)
        if (compare.Compare(val, array[i + start]) == 0)
          return i;
      return -1;
    }

    /// <summary>
    /// src1 is always added before the params elements, so at least one element goes in. The rest
    /// follow in argument order.
    /// </summary>
    public static void Add<T>(this IList<T> dst, T src1, params T[] src2)
    {
      dst.Add(src1);
      foreach (T val in src2)
        dst.Add(val);
    }
    public static void each<T>(this T[] that, Action<T> action)
    {
      Array.ForEach(that, action);
    }
    /// <summary>
    /// Keeps coll1's order and its duplicates. For example, {1,2,2,3} against {2} gives {1,3}, and
    /// {1,1} against {} gives {1,1}. Cost depends on how coll2 implements Contains.
    /// </summary>
    public static T[] difference<T>(ICollection<T> coll1, ICollection<T> coll2)
    {
      List<T> diff = new List<T>();
      foreach (var val in coll1)
        if (!coll2.Contains(val))
          diff.Add(val);
      return diff.ToArray();
    }

    /// <summary>
    /// Duplicates in coll1 survive: {1,2,2} against {2,5} gives {2,2}.
    /// </summary>
    public static T[] intersect<T>(ICollection<T> coll1, ICollection<T> coll2)
    {
      var diff = new List<T>();
      foreach (T val in coll1)
        if (coll2.Contains(val))
          diff.Add(val);
      return diff.ToArray();
    }

    /// <summary>
    /// Assigns through the indexer, so an existing key is overwritten rather than rejected.
    /// Returning the receiver allows chained calls.
    /// </summary>
    public static Dictionary<Key, Value> push<Key, Value>(this Dictionary<Key, Value> that, Key key, Value value)
    {
      that[key] = value;
      return that;
    }

    public static T push<T, T1>(this T that, T1 value) where T : ICollection<T1>
    {
      that.Add(value);
      return that;
    }

    /// <summary>
    /// Adds each element in order and returns the same collection for chaining.
    /// </summary>
    public static T push<T, T1>(this T that, T1[] values) where T : ICollection<T1>
    {
      foreach (T1 v in values)
      {
        that.Add(v);
      }
      return that;
    }

    /// <summary>
    /// Lazy: nothing runs until enumeration, and each item is yielded at its first occurrence using
    /// the items' own Equals and GetHashCode. A null item makes Dictionary throw
    /// ArgumentNullException.
    /// </summary>
    public static IEnumerable Distinct(this IEnumerable input)
    {
      Dictionary<object, object> dict = new Dictionary<object, object>();
      foreach (var item in input)
      {
        if (!dict.ContainsKey(item))
        {
          dict.Add(item, null);
          yield return item;
        }
      }
    }

    public static TOutput[] ConvertAll<TInput, TOutput>(this TInput[] array, Converter<TInput, TOutput> converter)
    {
      return Array.ConvertAll(array, converter);
    }

    /// <summary>
    /// gets a read-only shallow copy of the dict values.
    /// </summary>
    /// <typeparam name="Key"></typeparam>
    /// <typeparam name="Value"></typeparam>
    /// <param name="that"></param>
    /// <returns>a read only list with the values.</returns>
    public static Value[] getValues<Key, Value>(this ClosedDictionary<Key, Value> that)
    {
      // A null dictionary yields a fresh empty array instead of throwing.
      return that != null ? that.Values : new Value[0];
    }

  }

  public class ClosedDictionary<Key, Value>
  {
    private Dictionary<Key, Value> _map;

    public ClosedDictionary(IEnumerable<Value> values, Converter<Value, Key> toKey) : this(null, values, toKey)
    {
    }

    /// <summary>
    /// The initial capacity is the input count when it is known, otherwise 1. A null comparer means
    /// the key type's default equality. A later value with the same key replaces an earlier one, so
    /// Values can be shorter than the input. For example, values "a" and "A" keyed by themselves
    /// under a case-insensitive comparer leave one entry, "A".
    /// </summary>
    public ClosedDictionary(IEqualityComparer<Key> comparer, IEnumerable<Value> values, Converter<Value, Key> toKey)
    {
      _map = new Dictionary<Key, Value>(values is ICollection<Value> ? ((ICollection<Value>)values).Count : 1, comparer);
      foreach (Value v in values)
      {
        _map[toKey(v)] = v;
      }
      // Values is filled once from the finished map, so its order is the map's enumeration order,
      // not the input order.
      Values = new Value[_map.Count];
      _map.Values.CopyTo(Values, 0);
    }

    public Key[] getKeys()
    {
      return Coll.toArray(_map.Keys);
    }

		private Value[] _values;
    public Value[] Values { get => _values; private set => _values = value; }

    /// <summary>
    /// Tries the keys in the order given and returns the value of the first one present. For
    /// example, this["x","y"] with only "y" stored returns y's value. No keys, or no hit, returns
    /// default(Value).
    /// </summary>
    public Value this[params Key[] keys]
    {
      get
      {
        Value val;
        foreach (Key key in keys)
        {
          if (_map.TryGetValue(key, out val))
            return val;
        }
        return default(Value);
      }
    }
  }

  /// <summary>
  /// A closed dictionary from string to value.
  /// </summary>
  /// <typeparam name="Value"></typeparam>
  public class StringClosedDictionary<Value> : ClosedDictionary<string, Value>
  {
    public StringClosedDictionary(IEnumerable<Value> values, Converter<Value, string> toKey) : base(values, toKey)
    {
    }

    public StringClosedDictionary(IEqualityComparer<string> comparer, IEnumerable<Value> values, Converter<Value, string> toKey) : base(comparer, values, toKey)
    {
    }
  }
}
