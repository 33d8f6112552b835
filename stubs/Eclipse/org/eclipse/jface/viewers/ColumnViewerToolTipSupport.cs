// Stand-in for org.eclipse.jface.viewers.ColumnViewerToolTipSupport (JFace): shows the label provider's tooltip text for the element under the mouse
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public class ColumnViewerToolTipSupport : java.lang.Object
    {
        private readonly ColumnViewer viewer;

        protected ColumnViewerToolTipSupport(ColumnViewer viewer)
        {
            this.viewer = viewer;
            Control control = viewer.getControl();
            var l = new HoverListener(this);
            control.addListener(SWT.MouseHover, l);
            control.addListener(SWT.MouseMove, l);
        }

        public static void enableFor(ColumnViewer viewer) => new ColumnViewerToolTipSupport(viewer);

        private sealed class HoverListener : java.lang.Object, Listener
        {
            private readonly ColumnViewerToolTipSupport owner;
            internal HoverListener(ColumnViewerToolTipSupport owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.update(new Point(e.x, e.y));
        }

        /// <summary>Sets the control's tooltip to the text the cell label provider gives for the element at the point.</summary>
        private void update(Point point)
        {
            Control control = viewer.getControl();
            Item item = control is Tree t ? t.getItem(point) : control is Table tb ? tb.getItem(point) : null;
            object element = item?.getData();
            string text = element != null && viewer.getLabelProvider() is CellLabelProvider clp ? clp.getToolTipText(element) : null;
            control.setToolTipText(text);
        }
    }
}
