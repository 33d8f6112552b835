/*
 * Places a form just below the control that opened it, then moves it back inside that control's
 * screen working area.
 */
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace Daltedor.Harmony
{
    public static class FormMethods
    {
        public static void SetStartLocation(this Form form, Control activatingControl)
        {
            var tl = activatingControl.PointToScreen(Point.Empty);
            tl.Y += activatingControl.Height;
            form.Location = tl;

            var screen = Screen.FromControl(activatingControl).WorkingArea;
            var bounds = form.Bounds;

            if (Daltedor.Utils.BiDiForm.IsRightToLeft)
            {  // Move left (to right upper corner from right bottom corner) in RTL modes
                // In right-to-left mode the form's right edge is lined up with the control's: a
                // 300-wide form under a 100-wide control moves 200 left.
                bounds.X -= bounds.Width - activatingControl.Width;
            }


            if (bounds.Right > screen.X + screen.Width)
                bounds.X -= bounds.Right - screen.X - screen.Width;

            if (bounds.X < screen.X)
                bounds.X = screen.X;

            if (bounds.Bottom > screen.Y + screen.Height)
                bounds.Y -= bounds.Bottom - screen.Y - screen.Height;

            // Only right, left and bottom overflow were moved above; any part still outside, such
            // as a form taller than the screen, is cut off here, shrinking the form.
            bounds.Intersect(screen);

            form.Bounds = bounds;
        }
    }
}
