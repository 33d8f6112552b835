// Stand-in for org.eclipse.swt.internal.C (SWT's native-size constants).
namespace org.eclipse.swt.@internal
{
    public class C : java.lang.Object
    {
        public static readonly int PTR_SIZEOF = System.IntPtr.Size;
    }
}
