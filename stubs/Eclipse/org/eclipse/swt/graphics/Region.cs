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

        public void add(int[] pointArray)
        {
            check();
            if (pointArray == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (pointArray.Length < 2) return;
            int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
            for (int i = 0; i + 1 < pointArray.Length; i += 2)
            {
                minX = System.Math.Min(minX, pointArray[i]); maxX = System.Math.Max(maxX, pointArray[i]);
                minY = System.Math.Min(minY, pointArray[i + 1]); maxY = System.Math.Max(maxY, pointArray[i + 1]);
            }
            add(minX, minY, maxX - minX, maxY - minY);
        }

        public void add(Region region) { check(); rects.AddRange(region.rects); }

        public void subtract(Rectangle rect)
        {
            check();
            rects.RemoveAll(r => rect.x <= r.x && rect.y <= r.y && rect.x + rect.width >= r.x + r.width && rect.y + rect.height >= r.y + r.height);
        }

        public void intersect(Rectangle rect)
        {
            check();
            for (int i = 0; i < rects.Count; i++) rects[i] = rects[i].intersection(rect);
            rects.RemoveAll(r => r.isEmpty());
        }

        public bool contains(int x, int y) { check(); return rects.Exists(r => r.contains(x, y)); }
        public bool contains(Point pt) => contains(pt.x, pt.y);
        public bool intersects(Rectangle rect) { check(); return rects.Exists(r => r.intersects(rect)); }
        public bool intersects(int x, int y, int width, int height) => intersects(new Rectangle(x, y, width, height));
        public bool isEmpty() { check(); return rects.Count == 0; }

        public Rectangle getBounds()
        {
            check();
            if (rects.Count == 0) return new Rectangle(0, 0, 0, 0);
            var b = new Rectangle(rects[0].x, rects[0].y, rects[0].width, rects[0].height);
            foreach (var r in rects) b.add(r);
            return b;
        }

        public void translate(int x, int y)
        {
            check();
            foreach (var r in rects) { r.x += x; r.y += y; }
        }
    }
}
