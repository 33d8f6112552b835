// Stand-in for org.eclipse.jface.viewers.TreePath (JFace): the elements from a tree's root down to an element

namespace org.eclipse.jface.viewers
{
    public sealed class TreePath : java.lang.Object
    {
        public static readonly TreePath EMPTY = new TreePath(new object[0]);

        private readonly object[] segments;

        public TreePath(object[] segments) { this.segments = (object[])segments.Clone(); }

        public object getLastSegment() => segments.Length == 0 ? null : segments[segments.Length - 1];

        public object getSegment(int index) => segments[index];

        public int getSegmentCount() => segments.Length;

        public TreePath getParentPath()
        {
            if (segments.Length <= 1) return EMPTY;
            var parent = new object[segments.Length - 1];
            global::System.Array.Copy(segments, parent, parent.Length);
            return new TreePath(parent);
        }

        public TreePath createChildPath(object newSegment)
        {
            var child = new object[segments.Length + 1];
            segments.CopyTo(child, 0);
            child[segments.Length] = newSegment;
            return new TreePath(child);
        }

        public override bool equals(object o)
        {
            if (!(o is TreePath t) || t.segments.Length != segments.Length) return false;
            for (int i = 0; i < segments.Length; i++) if (!Equals(segments[i], t.segments[i])) return false;
            return true;
        }

        public override int hashCode()
        {
            int h = 0;
            foreach (object s in segments) h += s?.GetHashCode() ?? 0;
            return h;
        }
    }
}
