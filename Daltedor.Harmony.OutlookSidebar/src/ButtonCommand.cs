/*
 * Event-argument types that carry sidebar button commands. The abstract ButtonCommand holds the
 * target NavigationButton, and its subclasses add an enable flag, a visibility flag, or nothing
 * for a focus request. ShowOptionsMenu derives straight from EventArgs and carries no data.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.OutlookSidebar
{
    public abstract class ButtonCommand : EventArgs
    {
        /// <summary>
        /// Set once by the constructor and read-only to callers afterwards.
        /// </summary>
        public NavigationButton Button { get; private set; }

        protected ButtonCommand(NavigationButton button)
        {
            Button = button;
        }
    }

    public class EnableSidebarButton : ButtonCommand
    {
        public bool Enabled { get; private set; }

        public EnableSidebarButton(NavigationButton button, bool enabled)
            : base(button)
        {
            Enabled = enabled;
        }
    }

    public class ShowOptionsMenu : EventArgs
    {
        public ShowOptionsMenu()  { }
    }

    public class ShowSidebarButton : ButtonCommand
    {
        public bool Visible { get; private set; }

        public ShowSidebarButton(NavigationButton button, bool visible)
            : base(button)
        {
            Visible = visible;
        }
    }

    public class SetFocusToSidebarButton : ButtonCommand
    {
        public SetFocusToSidebarButton(NavigationButton button) : base(button)
        {}
    }
}
