// Stand-in for java.lang.reflect.Array (the Java class library, served by IKVM in the product).
namespace java.lang.reflect
{
    public sealed class Array
    {
        private Array() { }

        public static object newInstance(Class componentType, int length) => global::System.Array.CreateInstance(componentType.type(), length);
        public static int getLength(object array) => ((global::System.Array)array).Length;
        public static object get(object array, int index) => Boxing.toJava(((global::System.Array)array).GetValue(index));
        public static void set(object array, int index, object value)
        {
            var a = (global::System.Array)array;
            a.SetValue(Boxing.fromJava(value, a.GetType().GetElementType()), index);
        }
    }
}
