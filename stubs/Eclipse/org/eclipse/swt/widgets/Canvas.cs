// Stand-in for org.eclipse.swt.widgets.Canvas (a composite the code paints on).

namespace org.eclipse.swt.widgets
{
    public class Canvas : Composite
    {
        protected internal Canvas() { }

        public Canvas(Composite parent, int style) : base(parent, style) { }
    }
}
