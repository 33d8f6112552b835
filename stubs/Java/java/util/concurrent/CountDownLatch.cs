// Stand-in for java.util.concurrent.CountDownLatch (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public class CountDownLatch : java.lang.Object
    {
        private long _count;

        public CountDownLatch(int count)
        {
            if (count < 0) throw new java.lang.IllegalArgumentException("count < 0");
            _count = count;
        }

        public virtual void await()
        {
            lock (this) while (_count > 0) System.Threading.Monitor.Wait(this);
        }
    }
}
