// Stand-in for org.eclipse.swt.widgets.Group (a titled frame around child controls).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Group : Composite
    {
        private string text = "";

        public Group(Composite parent, int style) : base(parent, checkBits(style, SWT.SHADOW_ETCHED_IN, SWT.SHADOW_ETCHED_OUT, SWT.SHADOW_IN, SWT.SHADOW_OUT, SWT.SHADOW_NONE, 0)) { }

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            text = @string;
        }

        private int titleHeight() => new FontMetrics(getFont()).getHeight();

        public override Rectangle getClientArea()
        {
            var r = base.getClientArea();
            int t = titleHeight();
            return new Rectangle(r.x + 3, r.y + t, System.Math.Max(0, r.width - 6), System.Math.Max(0, r.height - t - 3));
        }

        public override Rectangle computeTrim(int x, int y, int width, int height)
        {
            var r = base.computeTrim(x, y, width, height);
            int t = titleHeight();
            return new Rectangle(r.x - 3, r.y - t, r.width + 6, r.height + t + 3);
        }

        internal override string getNameText() => text;
    }
}
