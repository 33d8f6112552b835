// Stand-in for java.awt.geom.AffineTransform (the Java class library, served by IKVM in the product), over a
// System.Drawing matrix.
namespace java.awt.geom
{
    public class AffineTransform : java.lang.Object
    {
        internal readonly System.Drawing.Drawing2D.Matrix matrix;

        private AffineTransform(float m00, float m10, float m01, float m11, float m02, float m12)
        {
            matrix = new System.Drawing.Drawing2D.Matrix(m00, m10, m01, m11, m02, m12);
        }

        public static AffineTransform getTranslateInstance(double tx, double ty) => new AffineTransform(1, 0, 0, 1, (float)tx, (float)ty);

        public static AffineTransform getScaleInstance(double sx, double sy) => new AffineTransform((float)sx, 0, 0, (float)sy, 0, 0);
    }
}
