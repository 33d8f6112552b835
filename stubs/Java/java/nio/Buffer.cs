// Stand-in for java.nio.Buffer (the Java class library, served by IKVM in the product).
namespace java.nio
{
    public abstract class Buffer : java.lang.Object
    {
        internal int pos, lim, cap;

        internal Buffer(int capacity) { cap = lim = capacity; }

        public int limit() => lim;

        public int position() => pos;

        public Buffer position(int newPosition)
        {
            if (newPosition < 0 || newPosition > lim) throw new java.lang.IllegalArgumentException();
            pos = newPosition;
            return this;
        }

        public Buffer clear()
        {
            pos = 0;
            lim = cap;
            return this;
        }
    }
}
