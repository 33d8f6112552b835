/*
 * Generic delegate that maps a key of one type to a value of another.
 */
namespace com.daltedor.utils{
	public delegate Value ValueLookup<Key,Value>(Key key);
}
