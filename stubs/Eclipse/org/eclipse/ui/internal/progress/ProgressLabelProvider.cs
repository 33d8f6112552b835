// Stand-in for org.eclipse.ui.internal.progress.ProgressLabelProvider (the Eclipse workbench): shows a job as its display string

namespace org.eclipse.ui.@internal.progress
{
    public class ProgressLabelProvider : org.eclipse.jface.viewers.LabelProvider
    {
        public override string getText(object element) => element is JobInfo info ? info.getDisplayString() : base.getText(element);
    }
}
