// Stand-in for org.eclipse.ui.internal.progress.JobInfo (the Eclipse workbench): a scheduled or running job as the progress views show it
using org.eclipse.core.runtime.jobs;

namespace org.eclipse.ui.@internal.progress
{
    public class JobInfo : java.lang.Object, java.lang.Comparable
    {
        private static long nextOrder;
        private readonly Job job;
        private readonly long order = global::System.Threading.Interlocked.Increment(ref nextOrder);

        internal JobInfo(Job job) { this.job = job; }

        public virtual Job getJob() => job;

        public virtual string getDisplayString() => job.getState() == Job.RUNNING ? job.getName() : job.getName() + " (Waiting)";

        /// <summary>Running jobs first, then in the order they were scheduled.</summary>
        public virtual int compareTo(object o)
        {
            var other = (JobInfo)o;
            bool running = job.getState() == Job.RUNNING, otherRunning = other.job.getState() == Job.RUNNING;
            if (running != otherRunning) return running ? -1 : 1;
            return order.CompareTo(other.order);
        }

        int global::System.IComparable.CompareTo(object o) => compareTo(o);

        public override string toString() => getDisplayString();
    }
}
