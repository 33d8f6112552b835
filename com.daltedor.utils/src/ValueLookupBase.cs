/*
 * Non-generic lookup contract that maps an object key to an object value.
 */
namespace com.daltedor.utils
{
	
	public interface ValueLookupBase
	{
		object getValue(object key);
	}
}
