// Stand-in for java.util.concurrent.Future (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public interface Future
    {
        bool cancel(bool mayInterruptIfRunning);
        bool isCancelled();
        bool isDone();
        object get();
        object get(long timeout, TimeUnit unit);
    }
}
