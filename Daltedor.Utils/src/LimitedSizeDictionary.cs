/*
 * Dictionary that evicts the oldest-added keys once Count exceeds MaxItems, keeping insertion
 * order in a queue.
 */
using System.Collections.Generic;

namespace Daltedor.Utils
{
	public class LimitedSizeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
			//MaxItems of 0 means unlimited
			public int MaxItems { get; set; }
			readonly Queue<TKey> orderedKeys = new Queue<TKey>();

			public LimitedSizeDictionary(int maxItems)
			{
					this.MaxItems = maxItems;
			}

			new public void Add(TKey key, TValue value)
			{
					base.Add(key, value);
					orderedKeys.Enqueue(key);
					while (this.MaxItems != 0 && this.Count > this.MaxItems && orderedKeys.Count > 0) this.Remove(orderedKeys.Dequeue());
			}
	}
}
