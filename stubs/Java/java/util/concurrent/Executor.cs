// Stand-in for java.util.concurrent.Executor (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public interface Executor
    {
        void execute(java.lang.Runnable command);
    }
}
