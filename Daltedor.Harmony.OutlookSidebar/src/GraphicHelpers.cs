using System.Drawing;
using System.Drawing.Drawing2D;

namespace Daltedor.Harmony.OutlookSidebar
{
    static class GraphicHelpers
    {
        /// <summary>
        /// A closed path around bounds with quarter-circle corners of the given radius. A radius of
        /// zero or less gives a plain rectangle.
        /// </summary>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            var path = new GraphicsPath();
            if (radius <= 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            int d = radius * 2;
            var arc = new Rectangle(bounds.Location, new Size(d, d));
            path.AddArc(arc, 180, 90);
            arc.X = bounds.Right - d;
            path.AddArc(arc, 270, 90);
            arc.Y = bounds.Bottom - d;
            path.AddArc(arc, 0, 90);
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
