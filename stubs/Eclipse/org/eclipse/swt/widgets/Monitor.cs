// Stand-in for org.eclipse.swt.widgets.Monitor (a screen: its bounds and work area).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public sealed class Monitor : java.lang.Object
    {
        public long handle = 1;
        private readonly Rectangle bounds, clientArea;

        internal Monitor(Rectangle bounds, Rectangle clientArea)
        {
            this.bounds = bounds;
            this.clientArea = clientArea;
        }

        public Rectangle getBounds() => new Rectangle(bounds.x, bounds.y, bounds.width, bounds.height);
        public Rectangle getClientArea() => new Rectangle(clientArea.x, clientArea.y, clientArea.width, clientArea.height);

        public override bool equals(object o) => o is Monitor m && m.handle == handle;
        public override int hashCode() => (int)handle;
    }
}
