// Stand-in for java.util.Map (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Map
    {
        int size();
        bool isEmpty();
        bool containsKey(object key);
        bool containsValue(object value);
        object get(object key);
        object put(object key, object value);
        object remove(object key);
        void putAll(Map m);
        void clear();
        Set keySet();
        Collection values();
        Set entrySet();

        public interface Entry
        {
            object getKey();
            object getValue();
            object setValue(object value);
        }
    }
}
