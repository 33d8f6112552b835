// Stand-in for org.eclipse.core.internal.jobs.JobChangeEvent (Eclipse jobs): the event given to job listeners.
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;

namespace org.eclipse.core.@internal.jobs
{
    public sealed class JobChangeEvent : java.lang.Object, IJobChangeEvent
    {
        private readonly Job _job;
        private readonly IStatus _result;
        private readonly long _delay;

        internal JobChangeEvent(Job job, IStatus result, long delay)
        {
            _job = job;
            _result = result;
            _delay = delay;
        }

        public Job getJob() => _job;
    }
}
