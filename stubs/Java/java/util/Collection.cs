// Stand-in for java.util.Collection (the Java class library, served by IKVM in the product). It is also a .NET
// IEnumerable, so the kept C# code can walk collections with foreach.
namespace java.util
{
    public interface Collection : java.lang.Iterable, System.Collections.IEnumerable
    {
        int size();
        bool isEmpty();
        bool contains(object o);
        object[] toArray();
        object[] toArray(object[] a);
        bool add(object e);
        bool remove(object o);
        bool containsAll(Collection c);
        bool addAll(Collection c);
        bool removeAll(Collection c);
        bool retainAll(Collection c);
        void clear();
    }
}
