// Stand-in for java.util.List (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface List : Collection
    {
        object get(int index);
        object set(int index, object element);
        void add(int index, object element);
        object remove(int index);
        int indexOf(object o);
        int lastIndexOf(object o);
        bool addAll(int index, Collection c);
        ListIterator listIterator();
        ListIterator listIterator(int index);
        List subList(int fromIndex, int toIndex);
    }
}
