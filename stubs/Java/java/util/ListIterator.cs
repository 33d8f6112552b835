// Stand-in for java.util.ListIterator (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface ListIterator : Iterator
    {
        bool hasPrevious();
        object previous();
        int nextIndex();
        int previousIndex();
        void set(object e);
        void add(object e);
    }
}
