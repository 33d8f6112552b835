// Stand-in for org.eclipse.swt.graphics.Point (SWT value type).
namespace org.eclipse.swt.graphics
{
    public sealed class Point : java.lang.Object
    {
        public int x, y;

        public Point(int x, int y) { this.x = x; this.y = y; }

        public override bool equals(object o) => o is Point p && p.x == x && p.y == y;
        public override int hashCode() => x ^ y;
        public override string toString() => "Point {" + x + ", " + y + "}";
    }
}
