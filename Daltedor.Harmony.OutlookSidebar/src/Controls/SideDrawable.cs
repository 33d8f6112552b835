/*
 * Base item for SideContent's layout, holding an item's height, the gap above it and whether it
 * belongs to the bottom stack. The default draw paints nothing and reports success; subclasses
 * override draw and setWidth.
 */
namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Daltedor.Native;
    using Daltedor.Utils;
    using com.daltedor.utils;
    using System.Drawing.Drawing2D;
    using com.daltedor.utils.ui;

    class SideDrawable
    {
        private int _height;
        private int _topMargin;
        private bool _bottom;

        public SideDrawable(int height, int topMargin)
        {
            Height = height;
            TopMargin = topMargin;
        }

        public virtual bool draw(Graphics g, int vpod, int canvasHeight) 
        {
            return true;
        }

        public virtual void setWidth(int w)
        {
        }

        /// <summary>
        /// Space the layout advances past this item, margin plus content height.
        /// </summary>
        public int TotalHeight => Height + TopMargin;

        public int Height { get { return _height; } set { _height = value; } }

        public int TopMargin { get { return _topMargin; } set { _topMargin = value; } }

        public bool Bottom { get { return _bottom; } set { _bottom = value; } }
    }
}
