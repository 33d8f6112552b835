// Stand-in for java.util.Dictionary (the Java class library, served by IKVM in the product).
namespace java.util
{
    public abstract class Dictionary : java.lang.Object
    {
        public abstract int size();
        public abstract bool isEmpty();
        public abstract Enumeration keys();
        public abstract Enumeration elements();
        public abstract object get(object key);
        public abstract object put(object key, object value);
        public abstract object remove(object key);
    }
}
