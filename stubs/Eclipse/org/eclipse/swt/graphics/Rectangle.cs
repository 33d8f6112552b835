// Stand-in for org.eclipse.swt.graphics.Rectangle (SWT value type).
namespace org.eclipse.swt.graphics
{
    public sealed class Rectangle : java.lang.Object
    {
        public int x, y, width, height;

        public Rectangle(int x, int y, int width, int height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public void add(Rectangle rect)
        {
            int left = System.Math.Min(x, rect.x), top = System.Math.Min(y, rect.y);
            int right = System.Math.Max(x + width, rect.x + rect.width), bottom = System.Math.Max(y + height, rect.y + rect.height);
            x = left; y = top; width = right - left; height = bottom - top;
        }

        public bool contains(int px, int py) => px >= x && py >= y && px < x + width && py < y + height;
        public bool contains(Point pt) => contains(pt.x, pt.y);

        public void intersect(Rectangle rect)
        {
            if (this == rect) return;
            int left = System.Math.Max(x, rect.x), top = System.Math.Max(y, rect.y);
            int right = System.Math.Min(x + width, rect.x + rect.width), bottom = System.Math.Min(y + height, rect.y + rect.height);
            x = left; y = top; width = System.Math.Max(right - left, 0); height = System.Math.Max(bottom - top, 0);
        }

        public Rectangle intersection(Rectangle rect)
        {
            var r = new Rectangle(x, y, width, height);
            r.intersect(rect);
            return r;
        }

        public bool intersects(int rx, int ry, int rw, int rh) =>
            rx < x + width && ry < y + height && rx + rw > x && ry + rh > y;
        public bool intersects(Rectangle rect) => rect == this || intersects(rect.x, rect.y, rect.width, rect.height);

        public override bool equals(object o) =>
            o is Rectangle r && r.x == x && r.y == y && r.width == width && r.height == height;
        public override int hashCode() => x ^ y ^ width ^ height;
        public override string toString() => "Rectangle {" + x + ", " + y + ", " + width + ", " + height + "}";
    }
}
