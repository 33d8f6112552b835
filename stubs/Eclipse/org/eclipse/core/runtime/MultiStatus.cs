// Stand-in for org.eclipse.core.runtime.MultiStatus (Eclipse runtime): a status made of child statuses; its
// severity is the highest of its own and its children's.
using System.Collections.Generic;

namespace org.eclipse.core.runtime
{
    public class MultiStatus : Status
    {
        private readonly List<IStatus> _children = new List<IStatus>();

        public MultiStatus(string pluginId, int code, IStatus[] newChildren, string message, global::System.Exception exception)
            : this(pluginId, code, message, exception)
        {
            foreach (IStatus child in newChildren) add(child);
        }

        public MultiStatus(string pluginId, int code, string message, global::System.Exception exception)
            : base(IStatus.OK, pluginId, code, message, exception) { }

        public virtual void add(IStatus status)
        {
            _children.Add(status);
            if (status.getSeverity() > getSeverity()) setSeverity(status.getSeverity());
        }

        public virtual void addAll(IStatus status)
        {
            foreach (IStatus child in status.getChildren()) add(child);
        }

        public virtual void merge(IStatus status)
        {
            if (status.isMultiStatus()) addAll(status); else add(status);
        }

        public override IStatus[] getChildren() => _children.ToArray();
        public override bool isMultiStatus() => true;
    }
}
