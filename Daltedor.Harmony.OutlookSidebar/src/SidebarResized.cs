/*
 * Event data that carries the sidebar's new width and height, both set once by the constructor.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.OutlookSidebar
{
    class SidebarResized : EventArgs
    {
        public SidebarResized(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Height { get; private set; }

        public int Width { get; private set; }

    }
}
