// Stand-in for org.eclipse.ui.internal.progress.ProgressInfoItem (the Eclipse workbench): one row of a progress viewer: the job's name
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.@internal.progress
{
    public class ProgressInfoItem : Composite
    {
        public const int DARK_COLOR = 0;

        private readonly Label label;
        private JobInfo info;

        internal ProgressInfoItem(Composite parent, int style, JobInfo info) : base(parent, style)
        {
            setLayout(new GridLayout(1, false));
            label = new Label(this, SWT.NONE);
            label.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            setInfo(info);
        }

        internal JobInfo getInfo() => info;

        internal void setInfo(JobInfo info)
        {
            this.info = info;
            setData(info);
            label.setText(info.getDisplayString());
        }

        internal void refresh() => label.setText(info.getDisplayString());

        /// <summary>Gives the row the theme's dark progress colour (DARK_COLOR) or the list background (LIGHT_COLOR).</summary>
        public virtual void setColor(int i)
        {
            var color = i == DARK_COLOR ? org.eclipse.jface.resource.JFaceResources.getColorRegistry().get("org.eclipse.ui.internal.progress.PROGRESS_DARK_COLOR")
                : getDisplay().getSystemColor(SWT.COLOR_LIST_BACKGROUND);
            if (color == null) return;
            setBackground(color);
            label.setBackground(color);
        }
    }
}
