// Stand-in for org.eclipse.jface.viewers.TreeSelection (JFace): a structured selection of tree paths
using System.Collections.Generic;

namespace org.eclipse.jface.viewers
{
    public class TreeSelection : StructuredSelection, ITreeSelection
    {
        public new static readonly TreeSelection EMPTY = new TreeSelection();

        private readonly TreePath[] paths;

        public TreeSelection() : base() { paths = new TreePath[0]; }

        public TreeSelection(TreePath[] paths) : base(lastSegments(paths)) { this.paths = (TreePath[])paths.Clone(); }

        private static object[] lastSegments(TreePath[] paths) => global::System.Array.ConvertAll(paths, p => p.getLastSegment());

        public virtual TreePath[] getPaths() => (TreePath[])paths.Clone();

        public virtual TreePath[] getPathsFor(object element)
        {
            var result = new List<TreePath>();
            foreach (TreePath p in paths) if (Equals(p.getLastSegment(), element)) result.Add(p);
            return result.ToArray();
        }

        public override bool equals(object o)
        {
            if (!(o is TreeSelection t)) return base.equals(o);
            if (t.paths.Length != paths.Length) return false;
            for (int i = 0; i < paths.Length; i++) if (!paths[i].equals(t.paths[i])) return false;
            return true;
        }

        public override int hashCode() => base.hashCode();
    }
}
