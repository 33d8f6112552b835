// Stand-in for java.awt.geom.Rectangle2D (the Java class library, served by IKVM in the product).
namespace java.awt.geom
{
    public class Rectangle2D : java.lang.Object
    {
        private readonly double _x, _y, _w, _h;

        internal Rectangle2D(double x, double y, double w, double h) { _x = x; _y = y; _w = w; _h = h; }

        public virtual double getX() => _x;
        public virtual double getY() => _y;
        public virtual double getWidth() => _w;
        public virtual double getHeight() => _h;
    }
}
