// Stand-in for org.eclipse.ui.forms.FormColors (the Eclipse workbench): the colours of forms
using org.eclipse.swt.graphics;

namespace org.eclipse.ui.forms
{
    public class FormColors : java.lang.Object
    {
        /// <summary>Mixes two colours: ratio percent of c1, the rest of c2.</summary>
        public static RGB blend(RGB c1, RGB c2, int ratio) =>
            new RGB(blend(c1.red, c2.red, ratio), blend(c1.green, c2.green, ratio), blend(c1.blue, c2.blue, ratio));

        private static int blend(int v1, int v2, int ratio)
        {
            int b = (ratio * v1 + (100 - ratio) * v2) / 100;
            return global::System.Math.Min(255, b);
        }
    }
}
