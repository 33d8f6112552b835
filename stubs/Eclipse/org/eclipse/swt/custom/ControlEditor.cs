// Stand-in for org.eclipse.swt.custom.ControlEditor (keeps an editor control placed over a composite).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class ControlEditor : java.lang.Object
    {
        public int horizontalAlignment = SWT.CENTER, verticalAlignment = SWT.CENTER, minimumWidth, minimumHeight;
        public bool grabHorizontal, grabVertical;
        private readonly Composite parent;
        private Control editor;
        private readonly Listener relayout;

        // The editor follows its cell as the composite is resized (a grid's column takes the grid's width then).
        public ControlEditor(Composite parent)
        {
            this.parent = parent;
            relayout = new Relayout(this);
            parent.addListener(SWT.Resize, relayout);
        }

        private sealed class Relayout : java.lang.Object, Listener
        {
            private readonly ControlEditor owner;
            internal Relayout(ControlEditor owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.layout();
        }

        /// <summary>Where the editor goes within the given cell, by alignment, grab and minimum size.</summary>
        protected internal virtual Rectangle computeBounds(Rectangle cell)
        {
            if (editor == null || editor.isDisposed()) return cell;
            var size = editor.computeSize(SWT.DEFAULT, SWT.DEFAULT);
            int w = grabHorizontal ? System.Math.Max(cell.width, minimumWidth) : System.Math.Max(size.x, minimumWidth);
            int h = grabVertical ? System.Math.Max(cell.height, minimumHeight) : System.Math.Max(size.y, minimumHeight);
            int x = cell.x, y = cell.y;
            if (horizontalAlignment == SWT.RIGHT) x += cell.width - w;
            else if (horizontalAlignment != SWT.LEFT) x += (cell.width - w) / 2;
            if (verticalAlignment == SWT.BOTTOM) y += cell.height - h;
            else if (verticalAlignment != SWT.TOP) y += (cell.height - h) / 2;
            return new Rectangle(x, y, w, h);
        }

        internal virtual Rectangle cellBounds() => parent.getClientArea();

        public virtual Control getEditor() => editor;

        public virtual void setEditor(Control editor)
        {
            this.editor = editor;
            layout();
        }

        public virtual void layout()
        {
            if (editor == null || editor.isDisposed()) return;
            editor.setBounds(computeBounds(cellBounds()));
        }

        public virtual void dispose()
        {
            if (!parent.isDisposed()) parent.removeListener(SWT.Resize, relayout);
            editor = null;
        }
    }
}
