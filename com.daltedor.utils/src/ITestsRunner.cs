/*
 * Single-method contract for anything that executes a set of tests.
 */
namespace com.daltedor.utils
{

	public interface ITestsRunner
	{
		void Run();
	}
}
