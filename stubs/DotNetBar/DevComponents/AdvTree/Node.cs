// Stand-in for DevComponents.AdvTree.Node (DevComponents DotNetBar for Windows Forms).
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// A tree node with its own image; the AdvTree it is added to shows the image.
    /// </summary>
    public class Node : TreeNode
    {
        private NodeCollection _nodes;

        public bool CheckBoxVisible { get; set; }
        public object DataKey { get; set; }
        public Image Image { get; set; }

        public new NodeCollection Nodes
        {
            get { return _nodes ?? (_nodes = new NodeCollection(base.Nodes, null)); }
        }

        public void Expand(eTreeAction action)
        {
            Expand();
        }
    }
}
