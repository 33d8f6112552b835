// Stand-in for org.eclipse.core.runtime.SubProgressMonitor (Eclipse runtime): runs a sub-task that reports its
// own total work as a fixed number of ticks of the parent monitor.
namespace org.eclipse.core.runtime
{
    public class SubProgressMonitor : ProgressMonitorWrapper
    {
        public const int SUPPRESS_SUBTASK_LABEL = 2;
        public const int PREPEND_MAIN_LABEL_TO_SUBTASK = 4;

        private readonly int _parentTicks;
        private readonly int _style;
        private double _scale;
        private double _sentToParent;
        private int _nestedBeginTasks;
        private bool _usedUp;
        private string _mainTaskLabel;

        public SubProgressMonitor(IProgressMonitor monitor, int ticks) : this(monitor, ticks, 0) { }

        public SubProgressMonitor(IProgressMonitor monitor, int ticks, int style) : base(monitor)
        {
            _parentTicks = ticks > 0 ? ticks : 0;
            _style = style;
        }

        public override void beginTask(string name, int totalWork)
        {
            // Only the outermost beginTask counts; nested ones are ignored, as are their done calls.
            if (_nestedBeginTasks++ > 0) return;
            _scale = totalWork <= 0 ? 0 : (double)_parentTicks / totalWork;
            if ((_style & PREPEND_MAIN_LABEL_TO_SUBTASK) != 0) _mainTaskLabel = name;
        }

        public override void done()
        {
            if (_nestedBeginTasks == 0 || --_nestedBeginTasks > 0) return;
            double remaining = _parentTicks - _sentToParent;
            if (remaining > 0) base.internalWorked(remaining);
            _sentToParent = 0;
            base.subTask("");
        }

        public override void internalWorked(double work)
        {
            if (_usedUp || _nestedBeginTasks != 1) return;
            double real = work > 0 ? _scale * work : 0;
            base.internalWorked(real);
            _sentToParent += real;
            if (_sentToParent >= _parentTicks) _usedUp = true;
        }

        public override void subTask(string name)
        {
            if ((_style & SUPPRESS_SUBTASK_LABEL) != 0) return;
            base.subTask(_mainTaskLabel != null && _mainTaskLabel.Length > 0 ? _mainTaskLabel + ' ' + name : name);
        }

        public override void worked(int work) => internalWorked(work);
    }
}
