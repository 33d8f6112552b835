using System;
using System.Collections.Generic;

namespace com.daltedor.utils
{
	/// <summary>
	/// Type-ahead suggestions from an IService, cached per service CacheKey and typed prefix. A
	/// cached list that came back shorter than asked for holds every match of its prefix, so a
	/// longer text is answered by filtering it with IsMatch instead of asking the service again.
	/// </summary>
	public class SuggestionsManager<T>
	{
		private static readonly ExpiredCache Cache = new ExpiredCache();

		private readonly IService<T> _service;
		private readonly int _fetchSize;
		private readonly int _minLength;

		/// <param name="fetchSize">items asked from the service for one prefix</param>
		/// <param name="minLength">shorter texts get no suggestions</param>
		public SuggestionsManager(IService<T> service, int fetchSize, int minLength)
		{
			_service = service;
			_fetchSize = fetchSize;
			_minLength = minLength;
		}

		private sealed class Entry
		{
			public T[] Items;
			public bool Complete;
		}

		private ExpiredCache.CacheKey key(string prefix)
		{
			return new ExpiredCache.CacheKey(_service.CacheKey, prefix.ToLowerInvariant(), null);
		}

		public T[] GetSuggestions(string text, int limit)
		{
			text = text ?? string.Empty;
			if (text.Length < _minLength)
				return new T[0];

			T[] res = GetCachedSuggestions(text);
			if (res == null)
			{
				int count = Math.Max(limit, _fetchSize);
				var items = new List<T>();
				var keys = new HashSet<string>();
				foreach (T item in _service.GetItems(text, count) ?? new T[0])
				{
					if (keys.Add(_service.GetKey(item)))
						items.Add(item);
				}
				res = items.ToArray();
				Cache.Set(key(text), new Entry { Items = res, Complete = res.Length < count }, ExpiredCache.CacheDuration.Short);
			}
			return res.Length > limit && limit > 0 ? new List<T>(res).GetRange(0, limit).ToArray() : res;
		}

		/// <summary>
		/// Null when neither the text nor a shorter prefix with a complete list is cached.
		/// </summary>
		public T[] GetCachedSuggestions(string text)
		{
			text = text ?? string.Empty;
			for (int len = text.Length; len >= 0; len--)
			{
				var entry = Cache.Get(key(text.Substring(0, len))) as Entry;
				if (entry == null)
					continue;
				if (len == text.Length)
					return entry.Items;
				return entry.Complete ? Array.FindAll(entry.Items, item => _service.IsMatch(item, text)) : null;
			}
			return null;
		}

		/// <summary>
		/// Drops the cached lists of every prefix of text, since a new item starting with text is
		/// missing from them.
		/// </summary>
		public void RemoveFromSuggestions(string text)
		{
			text = text ?? string.Empty;
			for (int len = 0; len <= text.Length; len++)
				Cache.Remove(key(text.Substring(0, len)));
		}

		public void ClearExpireCache()
		{
			Cache.RemoveByBase(_service.CacheKey);
		}
	}
}
