// Stand-in for org.eclipse.jface.preference.PreferenceManager (JFace): the tree of preference nodes under an invisible root
using org.eclipse.jface.resource;

namespace org.eclipse.jface.preference
{
    public class PreferenceManager : java.lang.Object
    {
        public const int PRE_ORDER = 0;
        public const int POST_ORDER = 1;

        private readonly PreferenceNode root = new PreferenceNode("");
        private readonly char separator;

        public PreferenceManager(char separatorChar) { separator = separatorChar; }

        public virtual void addToRoot(IPreferenceNode node) => root.add(node);

        /// <summary>The node at the separator-delimited path of ids, or null.</summary>
        public virtual IPreferenceNode find(string path)
        {
            IPreferenceNode node = root;
            foreach (string id in path.Split(separator))
            {
                node = node.findSubNode(id);
                if (node == null) return null;
            }
            return node == root ? null : node;
        }

        /// <summary>All nodes, in pre-order (parents first) or post-order.</summary>
        public virtual java.util.List getElements(int order)
        {
            if (order != PRE_ORDER && order != POST_ORDER) throw new java.lang.IllegalArgumentException("invalid traversal order");
            var sequence = new java.util.ArrayList();
            foreach (IPreferenceNode node in root.getSubNodes()) buildSequence(node, sequence, order);
            return sequence;
        }

        private static void buildSequence(IPreferenceNode node, java.util.List sequence, int order)
        {
            if (order == PRE_ORDER) sequence.add(node);
            foreach (IPreferenceNode child in node.getSubNodes()) buildSequence(child, sequence, order);
            if (order == POST_ORDER) sequence.add(node);
        }

        public virtual IPreferenceNode[] getRootSubNodes() => root.getSubNodes();

        /// <summary>Removes the node at the path of ids; the removed node, or null.</summary>
        public virtual IPreferenceNode remove(string path)
        {
            int sep = path.LastIndexOf(separator);
            IPreferenceNode parent = sep < 0 ? root : find(path.Substring(0, sep));
            return parent?.remove(path.Substring(sep + 1));
        }

        public virtual void removeAll()
        {
            foreach (IPreferenceNode node in root.getSubNodes()) root.remove(node);
        }
    }
}
