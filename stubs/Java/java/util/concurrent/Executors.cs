// Stand-in for java.util.concurrent.Executors (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public class Executors : java.lang.Object
    {
        private Executors() { }

        public static ExecutorService newSingleThreadExecutor() => new ThreadPoolExecutor(1);
        public static Callable callable(java.lang.Runnable task, object result) => new RunnableCallable(task, result);

        private sealed class RunnableCallable : java.lang.Object, Callable
        {
            private readonly java.lang.Runnable _task;
            private readonly object _result;
            internal RunnableCallable(java.lang.Runnable task, object result) { _task = task; _result = result; }
            public object call() { _task.run(); return _result; }
        }
    }
}
