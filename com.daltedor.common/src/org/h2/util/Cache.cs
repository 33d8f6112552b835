/*
 * Declares a cache of CacheObject entries keyed by int. It has a memory limit, lookup, insertion,
 * replacement, removal, clearing and a list of changed entries.
 */
#pragma warning disable 109
namespace org.h2.util
{
	public interface Cache
	{
		void setMaxMemory(int i);
		int getMaxMemory();
		int getMemory();
		[IKVM.Attributes.Signature("()Ljava/util/ArrayList<Lorg/h2/util/CacheObject;>;")]
		java.util.ArrayList getAllChanged();
		void clear();
		org.h2.util.CacheObject @get(int i);
		void put(org.h2.util.CacheObject co);
		org.h2.util.CacheObject update(int i, org.h2.util.CacheObject co);
		bool @remove(int i);
		org.h2.util.CacheObject find(int i);
	}
}
