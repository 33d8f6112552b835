// Stand-in for DevComponents.AdvTree.AdvTree (DevComponents DotNetBar for Windows Forms).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// A tree of Node items with check boxes. Each node shows its own Image; nodes without one
    /// show a blank image.
    /// </summary>
    public class AdvTree : TreeView, ISupportInitialize
    {
        private readonly NodeCollection _nodes;
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        private readonly List<ElementStyle> _styles = new List<ElementStyle>();

        public AdvTree()
        {
            CheckBoxes = true;
            _nodes = new NodeCollection(base.Nodes, this);
        }

        public new NodeCollection Nodes
        {
            get { return _nodes; }
        }

        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        public List<ElementStyle> Styles
        {
            get { return _styles; }
        }

        public ElementStyle NodeStyle { get; set; }
        public Image CheckBoxImageChecked { get; set; }
        public Image CheckBoxImageUnChecked { get; set; }
        public Image ExpandImage { get; set; }
        public Image ExpandImageCollapse { get; set; }
        public Size ExpandButtonSize { get; set; }
        public eExpandButtonType ExpandButtonType { get; set; }
        public string LicenseKey { get; set; }

        /// <summary>
        /// Puts the images of node and its sub-nodes into the image list; index 0 is the blank
        /// image of nodes without one.
        /// </summary>
        internal void ShowImages(Node node)
        {
            if (node.Image != null)
            {
                if (ImageList == null)
                {
                    ImageList = new ImageList();
                    ImageList.Images.Add(new Bitmap(ImageList.ImageSize.Width, ImageList.ImageSize.Height));
                }
                node.ImageIndex = node.SelectedImageIndex = ImageList.Images.Count;
                ImageList.Images.Add(node.Image);
            }
            foreach (Node child in node.Nodes)
                ShowImages(child);
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }
}
