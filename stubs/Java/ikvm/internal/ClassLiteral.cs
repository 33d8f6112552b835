// Stand-in for ikvm.internal.ClassLiteral<T> (IKVM's runtime): the Java class literal T.class.
namespace ikvm.@internal
{
    public static class ClassLiteral<T>
    {
        public static readonly java.lang.Class Value = java.lang.Class.forType(typeof(T));
    }
}
