using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>A composite showing one of its children at a time (StackLayout).</summary>
    public class StackLayoutContainer : RedrawComposite
    {
        private readonly StackLayout _stackLayout = new StackLayout();

        public StackLayoutContainer(Composite parent, int style) : base(parent, style)
        {
            setLayout(_stackLayout);
        }

        public virtual Control getTopControl()
        {
            return _stackLayout.topControl;
        }

        public virtual void setTopControl(Control control)
        {
            setTopControl(control, false);
        }

        /// <summary>Shows control; with redrawAll the container and its children are repainted in full afterwards.</summary>
        public virtual void setTopControl(Control control, bool redrawAll)
        {
            _stackLayout.topControl = control;
            layout(true, false);
            if (redrawAll) JUIUtil.redraw(this, true);
        }
    }
}
