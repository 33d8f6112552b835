// Stand-in for IKVM.Runtime.ByteCodeHelper (IKVM's runtime): helpers the compiled Java code calls for exception
// mapping, array copies, numeric conversions and class literals.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags
        {
            None = 0,
            NoRemapping = 1,
            Unused = 2,
        }

        private static readonly ConditionalWeakTable<Exception, Exception> _mapped = new ConditionalWeakTable<Exception, Exception>();

        /// <summary>Gives the Java view of a caught exception (NullReferenceException as NullPointerException ...)
        /// and returns it when it is a T, else null.</summary>
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            Exception e = (mode & MapFlags.NoRemapping) != 0 ? x : _mapped.GetValue(x, remap);
            return e as T;
        }

        private static Exception remap(Exception x)
        {
            switch (x)
            {
                case java.lang.Throwable _: return x;
                case NullReferenceException _: return new java.lang.NullPointerException(null, x);
                case InvalidCastException _: return new java.lang.ClassCastException(x.Message, x);
                case IndexOutOfRangeException _: return new java.lang.ArrayIndexOutOfBoundsException(x.Message, x);
                case ArrayTypeMismatchException _: return new java.lang.ArrayStoreException(x.Message, x);
                case DivideByZeroException _: return new java.lang.ArithmeticException("/ by zero", x);
                case OutOfMemoryException _: return new java.lang.OutOfMemoryError(x.Message, x);
                case ThreadInterruptedException _: return new java.lang.InterruptedException(x.Message, x);
                case TypeInitializationException t: return new java.lang.ExceptionInInitializerError(t.InnerException);
                default: return x;
            }
        }

        public static void arraycopy(object src, int srcStart, object dest, int destStart, int len) =>
            java.lang.System.arraycopy(src, srcStart, dest, destStart, len);

        public static void arraycopy_fast(Array src, int srcStart, Array dest, int destStart, int len) =>
            java.lang.System.arraycopy(src, srcStart, dest, destStart, len);

        // Java's narrowing: NaN gives 0, out-of-range values saturate.
        public static int d2i(double d) => double.IsNaN(d) ? 0 : d >= int.MaxValue ? int.MaxValue : d <= int.MinValue ? int.MinValue : (int)d;
        public static long d2l(double d) => double.IsNaN(d) ? 0 : d >= long.MaxValue ? long.MaxValue : d <= long.MinValue ? long.MinValue : (long)d;
        public static int f2i(float f) => d2i(f);

        public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle) => java.lang.Class.forType(Type.GetTypeFromHandle(handle));
        public static java.lang.Class GetClassFromTypeHandle(RuntimeTypeHandle handle) => getClassFromTypeHandle(handle);
    }
}
