/*
 * Callback contract that takes one object argument and returns an object result.
 */
namespace com.daltedor.utils
{

	public interface IRunnableParam
	{
		object run(object param);
	}
}
