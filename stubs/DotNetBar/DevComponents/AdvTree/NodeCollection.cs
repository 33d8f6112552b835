// Stand-in for DevComponents.AdvTree.NodeCollection (DevComponents DotNetBar for Windows Forms).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// The child nodes of an AdvTree or a Node. Nodes added to a tree's own collection get their
    /// images, and those of their sub-nodes, put into the tree's image list.
    /// </summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly TreeNodeCollection _nodes;
        private readonly AdvTree _tree;

        internal NodeCollection(TreeNodeCollection nodes, AdvTree tree)
        {
            _nodes = nodes;
            _tree = tree;
        }

        public void Add(Node node)
        {
            if (_tree != null)
                _tree.ShowImages(node);
            _nodes.Add(node);
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node node in nodes)
            {
                if (_tree != null)
                    _tree.ShowImages(node);
            }
            _nodes.AddRange(nodes);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return _nodes.Cast<Node>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
