// Stand-in for Microsoft.Office.Core.CustomTaskPane (the Office shared object model; Office is the host program).
// A pane docked on one side of a host window, holding the add-in's control under a title bar; its window is of
// Office's dock class, MsoCommandBarDock.
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    public interface CustomTaskPane
    {
        object ContentControl { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        MsoCTPDockPosition DockPosition { get; set; }
        void Delete();
    }

    public class CustomTaskPaneClass : CustomTaskPane
    {
        private readonly Panel _pane;
        private MsoCTPDockPosition _dock = MsoCTPDockPosition.msoCTPDockPositionRight;

        internal CustomTaskPaneClass(Form host, Control content, string title)
        {
            ContentControl = content;
            _pane = new DockPanel { Dock = DockStyle.Right, Width = 300, Visible = false };
            content.Dock = DockStyle.Fill;
            _pane.Controls.Add(content);
            _pane.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 20 });
            host.Controls.Add(_pane);
        }

        public object ContentControl { get; }
        public bool Visible { get => _pane.Visible; set => _pane.Visible = value; }
        public int Width { get => _pane.Width; set => _pane.Width = value; }

        public MsoCTPDockPosition DockPosition
        {
            get => _dock;
            set
            {
                _dock = value;
                _pane.Dock = value == MsoCTPDockPosition.msoCTPDockPositionLeft ? DockStyle.Left
                    : value == MsoCTPDockPosition.msoCTPDockPositionTop ? DockStyle.Top
                    : value == MsoCTPDockPosition.msoCTPDockPositionBottom ? DockStyle.Bottom : DockStyle.Right;
            }
        }

        private class DockPanel : Panel
        {
            protected override CreateParams CreateParams
            {
                get { var cp = base.CreateParams; cp.ClassName = "MsoCommandBarDock"; return cp; }
            }
        }

        /// <summary>Removes the pane and disposes the add-in's control.</summary>
        public void Delete()
        {
            _pane.Parent?.Controls.Remove(_pane);
            _pane.Dispose();
        }
    }
}
