// Stand-in for org.eclipse.swt.widgets.Layout (positions a composite's children).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public abstract class Layout : java.lang.Object
    {
        protected internal abstract Point computeSize(Composite composite, int wHint, int hHint, bool flushCache);

        protected internal abstract void layout(Composite composite, bool flushCache);
    }
}
