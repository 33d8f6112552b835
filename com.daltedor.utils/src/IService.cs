/*
 * Searchable item source that returns items matching text, capped by a limit, with keys for
 * caching.
 */
using System;

namespace com.daltedor.utils{
	public interface IService<T>{
		String CacheKey{get;}
		String GetKey(T item);
		T[] GetItems(String text,int limit);
		bool IsMatch(T item,String text);
	}
}
