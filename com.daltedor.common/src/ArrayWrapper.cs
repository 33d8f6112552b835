/*
 * Wraps an object array so it can act as a value with content-based equality and hashing, for
 * example as a map key or set element. Both hashCode and equals read the array's current elements,
 * so changing an element after the wrapper is stored in a hashed collection changes its hash.
 */
using System.Runtime.CompilerServices;
namespace com.daltedor.common
{
    [IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public class ArrayWrapper : java.lang.Object
    {
        [IKVM.Attributes.Signature("[TT;")]
        public object[] arr;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("([TT;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 137, 104 })]
        public ArrayWrapper(object[] arrP)
        {
            // The caller and the wrapper share the same array.
            this.arr = arrP;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 99, 114 })]
        public override int hashCode()
        {
            int i = 1;
            // The seed of 1 gives 31 * 1 + Arrays.hashCode(arr), so the result is always 31 plus
            // the contents hash; a null array hashes to 0 there, giving 31.
            i = 31 * i + java.util.Arrays.hashCode(this.arr);
            return i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 101, 99, 100, 99, 111, 99, 104, 116, 99 })]
        public override bool equals(object obj)
        {
            if ((object)this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // The runtime types must match exactly, so a subclass instance never equals an
            // ArrayWrapper, even with the same elements.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            ArrayWrapper other = (ArrayWrapper)obj;
            // Two distinct arrays holding equal elements in the same order compare equal, and so
            // do two null arrays.
            if (!java.util.Arrays.equals(this.arr, other.arr))
            {
                return false;
            }

            return true;
        }
    }
}
