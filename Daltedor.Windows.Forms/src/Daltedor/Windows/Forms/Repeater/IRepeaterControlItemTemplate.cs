using System.Windows.Forms;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// The content control of a RepeaterControlItem. The item tells it about presses, double
    /// clicks and the mouse entering or leaving it.
    /// </summary>
    public interface IRepeaterControlItemTemplate
    {
        void HandleMouseClick(MouseEventArgs e);
        void HandleDoubleClick();
        void HandleMouseEnter();
        void HandleMouseLeave();
    }
}
