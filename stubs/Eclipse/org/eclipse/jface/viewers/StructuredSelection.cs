// Stand-in for org.eclipse.jface.viewers.StructuredSelection (JFace): an immutable list of selected elements

namespace org.eclipse.jface.viewers
{
    public class StructuredSelection : java.lang.Object, IStructuredSelection, global::System.Collections.IEnumerable
    {
        public static readonly StructuredSelection EMPTY = new StructuredSelection();

        private readonly object[] elements;

        public StructuredSelection() { elements = new object[0]; }

        public StructuredSelection(object[] elements) { this.elements = (object[])elements.Clone(); }

        public StructuredSelection(object element) { elements = element == null ? new object[0] : new[] { element }; }

        public StructuredSelection(java.util.List elements) { this.elements = elements.toArray(); }

        public virtual object getFirstElement() => elements.Length == 0 ? null : elements[0];

        public virtual bool isEmpty() => elements.Length == 0;

        public virtual java.util.Iterator iterator() => java.util.Arrays.asList(elements).iterator();

        public virtual int size() => elements.Length;

        public virtual object[] toArray() => (object[])elements.Clone();

        public virtual java.util.List toList() => java.util.Arrays.asList(elements);

        public global::System.Collections.IEnumerator GetEnumerator() => elements.GetEnumerator();

        public override bool equals(object o)
        {
            if (this == o) return true;
            if (!(o is StructuredSelection s) || s.elements.Length != elements.Length) return false;
            for (int i = 0; i < elements.Length; i++) if (!Equals(elements[i], s.elements[i])) return false;
            return true;
        }

        public override int hashCode()
        {
            int h = 0;
            foreach (object e in elements) h = h * 31 + (e?.GetHashCode() ?? 0);
            return h;
        }

        public override string toString() => "[" + string.Join(", ", global::System.Array.ConvertAll(elements, e => java.lang.String.valueOf(e))) + "]";
    }
}
