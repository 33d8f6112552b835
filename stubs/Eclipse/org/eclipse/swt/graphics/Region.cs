// Stand-in for org.eclipse.swt.graphics.Region (a set of rectangles; polygons count by their bounding box).
using System.Collections.Generic;

namespace org.eclipse.swt.graphics
{
    public sealed class Region : Resource
    {
        private readonly List<Rectangle> rects = new List<Rectangle>();

        public Region() : this(null) { }
        public Region(Device device) : base(device) { }

        private void check()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public void add(Rectangle rect)
        {
            check();
            if (rect == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            add(rect.x, rect.y, rect.width, rect.height);
        }

        public void add(int x, int y, int width, int height)
        {
            check();
            if (width > 0 && height > 0) rects.Add(new Rectangle(x, y, width, height));
        }

        public void subtract(Rectangle rect)
        {
            check();
            rects.RemoveAll(r => rect.x <= r.x && rect.y <= r.y && rect.x + rect.width >= r.x + r.width && rect.y + rect.height >= r.y + r.height);
        }

        public Rectangle getBounds()
        {
            check();
            if (rects.Count == 0) return new Rectangle(0, 0, 0, 0);
            var b = new Rectangle(rects[0].x, rects[0].y, rects[0].width, rects[0].height);
            foreach (var r in rects) b.add(r);
            return b;
        }
    }
}
