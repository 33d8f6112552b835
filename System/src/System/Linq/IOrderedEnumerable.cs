/*
 * Declares the ordered-sequence contract. CreateOrderedEnumerable adds a further sort key, given
 * as selector, comparer and direction, below the existing ordering.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace System.Linq
{
    public interface IOrderedEnumerable<TElement> : IEnumerable<TElement>, IEnumerable
    {
        IOrderedEnumerable<TElement> CreateOrderedEnumerable<TKey>(Func<TElement, TKey> keySelector, IComparer<TKey> comparer, bool descending);
    }
}
