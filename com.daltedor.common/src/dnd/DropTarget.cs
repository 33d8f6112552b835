using org.eclipse.swt.widgets;

namespace com.daltedor.common.dnd
{
    /// <summary>The sidebar's drop target: an SWT drop target the project can subclass and recognise.</summary>
    public class DropTarget : org.eclipse.swt.dnd.DropTarget
    {
        public DropTarget(Control control, int style) : base(control, style)
        {
        }

        protected internal override void checkSubclass()
        {
        }
    }
}
