/*
 * Declares the LINQ grouping and lookup contracts. A grouping is a sequence of elements with one
 * key, and a lookup is a counted, key-indexed set of such groupings with a Contains test.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;

#endregion

namespace System.Linq
{   
    public interface IGrouping<TKey, TElement> : IEnumerable<TElement>, IEnumerable
    {
        TKey Key { get; }
    }

    public interface ILookup<TKey, TElement> : IEnumerable<IGrouping<TKey, TElement>>, IEnumerable
    {
        int Count { get; }
        IEnumerable<TElement> this[TKey key] { get; }
        bool Contains(TKey key);
    }
}
