// Stand-in for org.eclipse.ui.internal.progress.DetailedProgressViewer (the Eclipse workbench): a viewer showing one ProgressInfoItem per job, in a scrolled area
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.jface.viewers;
using org.eclipse.swt.custom;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.@internal.progress
{
    public class DetailedProgressViewer : StructuredViewer
    {
        private readonly ScrolledComposite scrolled;
        private readonly Composite control;

        public DetailedProgressViewer(Composite parent, int style)
        {
            scrolled = new ScrolledComposite(parent, style);
            control = new Composite(scrolled, SWT.NONE);
            var layout = new GridLayout();
            layout.marginHeight = 0;
            layout.marginWidth = 0;
            layout.verticalSpacing = 1;
            control.setLayout(layout);
            scrolled.setContent(control);
            scrolled.setExpandHorizontal(true);
            scrolled.setExpandVertical(true);
            hookControl(control);
        }

        public override Control getControl() => scrolled;

        private ProgressInfoItem[] items()
        {
            var list = new List<ProgressInfoItem>();
            foreach (Control c in control.getChildren()) if (c is ProgressInfoItem item && !item.isDisposed()) list.Add(item);
            return list.ToArray();
        }

        public virtual void add(object[] elements)
        {
            foreach (object e in elements)
                if (findItem(e) == null) createItem((JobInfo)e);
            sortAndLayout();
        }

        public virtual void remove(object[] elements)
        {
            foreach (object e in elements)
                if (findItem(e) is ProgressInfoItem item) { unmapElement(e, item); item.dispose(); }
            sortAndLayout();
        }

        public virtual void refresh(object[] elements)
        {
            foreach (object e in elements) (findItem(e) as ProgressInfoItem)?.refresh();
            sortAndLayout();
        }

        private void createItem(JobInfo info)
        {
            var item = new ProgressInfoItem(control, SWT.NONE, info);
            item.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
            mapElement(info, item);
        }

        /// <summary>Orders the rows with the viewer's comparator and resizes the scrolled area.</summary>
        private void sortAndLayout()
        {
            ProgressInfoItem[] current = items();
            ViewerComparator comparator = getComparator();
            if (comparator != null && current.Length > 1)
            {
                object[] infos = System.Array.ConvertAll(current, i => (object)i.getInfo());
                comparator.sort(this, infos);
                for (int i = 0; i < infos.Length; i++)
                    if (findItem(infos[i]) is ProgressInfoItem item)
                    {
                        if (i == 0) item.moveAbove(null);
                        else item.moveBelow((Control)findItem(infos[i - 1]));
                    }
            }
            control.layout(true);
            scrolled.setMinSize(control.computeSize(SWT.DEFAULT, SWT.DEFAULT));
        }

        protected internal override Widget doFindInputItem(object element) => null;

        protected internal override void doUpdateItem(Widget item, object element, bool fullMap) => (item as ProgressInfoItem)?.refresh();

        protected internal override java.util.List getSelectionFromWidget() => new java.util.ArrayList();

        protected internal override void setSelectionToWidget(java.util.List l, bool reveal) { }

        protected internal override void inputChanged(object input, object oldInput) => internalRefresh(null);

        /// <summary>Makes one row per job the content provider gives.</summary>
        protected internal override void internalRefresh(object element)
        {
            foreach (ProgressInfoItem item in items()) { unmapElement(item.getInfo(), item); item.dispose(); }
            foreach (object e in getSortedChildren(getRoot())) createItem((JobInfo)e);
            sortAndLayout();
        }
    }
}
