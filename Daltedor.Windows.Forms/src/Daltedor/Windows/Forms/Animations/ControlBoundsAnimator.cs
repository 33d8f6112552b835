using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Daltedor.Windows.Forms.Animations
{
    /// <summary>
    /// Animates the bounds of Control from StartBounds to EndBounds. With AnimateHeight off the
    /// height stays as it is.
    /// </summary>
    public class ControlBoundsAnimator : AnimatorBase
    {
        private bool _animateHeight = true;

        public ControlBoundsAnimator()
        {
        }

        public ControlBoundsAnimator(IContainer container) : base(container)
        {
        }

        public Control Control { get; set; }

        public Rectangle StartBounds { get; set; }

        public Rectangle EndBounds { get; set; }

        [DefaultValue(true)]
        public bool AnimateHeight
        {
            get { return _animateHeight; }
            set { _animateHeight = value; }
        }

        public override object StartValue
        {
            get { return StartBounds; }
            set { StartBounds = (Rectangle)value; }
        }

        public override object EndValue
        {
            get { return EndBounds; }
            set { EndBounds = (Rectangle)value; }
        }

        protected override object CurrentValueInternal
        {
            get { return Control.Bounds; }
            set { Control.Bounds = (Rectangle)value; }
        }

        protected override object GetValueForStep(double step)
        {
            Rectangle from = StartBounds, to = EndBounds;
            int height = _animateHeight ? Interpolate(from.Height, to.Height, step) : Control.Height;
            return new Rectangle(Interpolate(from.X, to.X, step), Interpolate(from.Y, to.Y, step),
                Interpolate(from.Width, to.Width, step), height);
        }

        private static int Interpolate(int from, int to, double step)
        {
            return from + (int)((to - from) * step / 100.0);
        }
    }
}
