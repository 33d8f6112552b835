// Stand-in for org.eclipse.jface.viewers.ViewerFilter (JFace): keeps or drops a viewer's elements
using System.Collections.Generic;

namespace org.eclipse.jface.viewers
{
    public abstract class ViewerFilter : java.lang.Object
    {
        protected ViewerFilter() { }

        public virtual object[] filter(Viewer viewer, object parent, object[] elements)
        {
            var result = new List<object>(elements.Length);
            foreach (object e in elements) if (select(viewer, parent, e)) result.Add(e);
            return result.ToArray();
        }

        public virtual object[] filter(Viewer viewer, TreePath parentPath, object[] elements) => filter(viewer, parentPath.getLastSegment(), elements);

        public abstract bool select(Viewer viewer, object parentElement, object element);
    }
}
