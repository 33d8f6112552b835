// Stand-in for java.util.concurrent.ExecutorService (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public interface ExecutorService : Executor
    {
        void shutdown();
        List shutdownNow();
        bool isShutdown();
        bool isTerminated();
        bool awaitTermination(long timeout, TimeUnit unit);
        Future submit(Callable task);
        Future submit(java.lang.Runnable task);
    }
}
