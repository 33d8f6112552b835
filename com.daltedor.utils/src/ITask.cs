/*
 * Minimal unit-of-work contract with one run method that takes no arguments and returns nothing.
 */
namespace com.daltedor.utils
{

	public interface ITask
	{
		void run();
	}
}
