using org.eclipse.swt.widgets;

namespace com.daltedor.common.dnd
{
    /// <summary>The sidebar's drag source: an SWT drag source the project can subclass and recognise.</summary>
    public class DragSource : org.eclipse.swt.dnd.DragSource
    {
        public DragSource(Control control, int style) : base(control, style)
        {
        }

        protected internal override void checkSubclass()
        {
        }
    }
}
