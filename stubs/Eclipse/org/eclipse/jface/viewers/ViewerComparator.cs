// Stand-in for org.eclipse.jface.viewers.ViewerComparator (JFace): orders a viewer's elements by category, then by label text

namespace org.eclipse.jface.viewers
{
    public class ViewerComparator : java.lang.Object
    {
        public ViewerComparator() { }

        public virtual int category(object element) => 0;

        public virtual int compare(Viewer viewer, object e1, object e2)
        {
            int cat1 = category(e1), cat2 = category(e2);
            if (cat1 != cat2) return cat1 - cat2;
            string name1 = getLabel(viewer, e1) ?? "", name2 = getLabel(viewer, e2) ?? "";
            return global::System.StringComparer.CurrentCultureIgnoreCase.Compare(name1, name2);
        }

        private static string getLabel(Viewer viewer, object e)
        {
            if (viewer is ContentViewer cv)
            {
                IBaseLabelProvider prov = cv.getLabelProvider();
                if (prov is ILabelProvider lp) return lp.getText(e);
                if (prov is ITableLabelProvider tp) return tp.getColumnText(e, 0);
            }
            return e?.ToString();
        }

        /// <summary>Sorts the elements in place with compare (a stable sort, as Java's).</summary>
        public virtual void sort(Viewer viewer, object[] elements) => stableSort(elements, (a, b) => compare(viewer, a, b));

        internal static void stableSort(object[] elements, global::System.Comparison<object> comparison)
        {
            var indexed = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<int, object>>(elements.Length);
            for (int i = 0; i < elements.Length; i++) indexed.Add(new global::System.Collections.Generic.KeyValuePair<int, object>(i, elements[i]));
            indexed.Sort((x, y) => { int c = comparison(x.Value, y.Value); return c != 0 ? c : x.Key - y.Key; });
            for (int i = 0; i < elements.Length; i++) elements[i] = indexed[i].Value;
        }
    }
}
