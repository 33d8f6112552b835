// Stand-in for org.eclipse.ui.internal.progress.ProgressViewerContentProvider (the Eclipse workbench): gives a progress viewer the current jobs and passes it the job changes, on the UI thread
using org.eclipse.jface.viewers;

namespace org.eclipse.ui.@internal.progress
{
    public class ProgressViewerContentProvider : java.lang.Object, IStructuredContentProvider
    {
        private readonly DetailedProgressViewer progressViewer;
        private readonly bool debug;

        public ProgressViewerContentProvider(DetailedProgressViewer structured, bool debug, bool showFinished)
        {
            progressViewer = structured;
            this.debug = debug;
            ProgressManager.getInstance().addListener(this);
        }

        public virtual object[] getElements(object inputElement) => ProgressManager.getInstance().getJobInfos(debug);

        public virtual void inputChanged(Viewer viewer, object oldInput, object newInput) { }

        public virtual void dispose() => ProgressManager.getInstance().removeListener(this);

        private bool accepts(object element) => debug || !((JobInfo)element).getJob().isSystem();

        public virtual void add(object[] elements) => inUI(() => progressViewer.add(System.Array.FindAll(elements, accepts)));

        public virtual void refresh(object[] elements) => inUI(() => progressViewer.refresh(elements));

        public virtual void remove(object[] elements) => inUI(() => progressViewer.remove(elements));

        private void inUI(System.Action action)
        {
            var control = progressViewer.getControl();
            if (control == null || control.isDisposed()) return;
            control.getDisplay().asyncExec(new UIRunnable(progressViewer, action));
        }

        private sealed class UIRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly DetailedProgressViewer viewer;
            private readonly System.Action action;
            internal UIRunnable(DetailedProgressViewer viewer, System.Action action) { this.viewer = viewer; this.action = action; }
            public void run()
            {
                var control = viewer.getControl();
                if (control != null && !control.isDisposed()) action();
            }
        }
    }
}
