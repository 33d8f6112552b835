// Stand-in for org.eclipse.ui.internal.progress.ProgressManager (the Eclipse workbench): the workbench's progress service: follows the job manager's jobs and tells the progress views
using System.Collections.Generic;
using org.eclipse.core.runtime.jobs;
using org.eclipse.ui.progress;

namespace org.eclipse.ui.@internal.progress
{
    public sealed class ProgressManager : java.lang.Object, IProgressService
    {
        private static ProgressManager instance;

        private readonly Dictionary<Job, JobInfo> jobs = new Dictionary<Job, JobInfo>();
        private readonly List<ProgressViewerContentProvider> listeners = new List<ProgressViewerContentProvider>();

        private ProgressManager() { Job.getJobManager().addJobChangeListener(new JobListener(this)); }

        public static ProgressManager getInstance()
        {
            lock (typeof(ProgressManager)) return instance ?? (instance = new ProgressManager());
        }

        private sealed class JobListener : JobChangeAdapter
        {
            private readonly ProgressManager owner;
            internal JobListener(ProgressManager owner) { this.owner = owner; }

            public override void scheduled(IJobChangeEvent e)
            {
                JobInfo info;
                lock (owner.jobs)
                {
                    if (owner.jobs.ContainsKey(e.getJob())) return;
                    owner.jobs[e.getJob()] = info = new JobInfo(e.getJob());
                }
                foreach (var l in owner.snapshot()) l.add(new object[] { info });
            }

            public override void running(IJobChangeEvent e)
            {
                JobInfo info;
                lock (owner.jobs) if (!owner.jobs.TryGetValue(e.getJob(), out info)) return;
                foreach (var l in owner.snapshot()) l.refresh(new object[] { info });
            }

            public override void done(IJobChangeEvent e)
            {
                JobInfo info;
                lock (owner.jobs)
                {
                    if (!owner.jobs.TryGetValue(e.getJob(), out info)) return;
                    owner.jobs.Remove(e.getJob());
                }
                foreach (var l in owner.snapshot()) l.remove(new object[] { info });
            }
        }

        private ProgressViewerContentProvider[] snapshot() { lock (listeners) return listeners.ToArray(); }

        internal void addListener(ProgressViewerContentProvider l) { lock (listeners) listeners.Add(l); }

        internal void removeListener(ProgressViewerContentProvider l) { lock (listeners) listeners.Remove(l); }

        internal JobInfo[] getJobInfos(bool debug)
        {
            var result = new List<JobInfo>();
            lock (jobs) foreach (JobInfo info in jobs.Values) if (debug || !info.getJob().isSystem()) result.Add(info);
            return result.ToArray();
        }
    }
}
