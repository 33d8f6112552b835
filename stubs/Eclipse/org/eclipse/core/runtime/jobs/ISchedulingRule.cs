// Stand-in for org.eclipse.core.runtime.jobs.ISchedulingRule (Eclipse jobs): jobs whose rules conflict never
// run at the same time.
namespace org.eclipse.core.runtime.jobs
{
    public interface ISchedulingRule
    {
        bool isConflicting(ISchedulingRule rule);
    }
}
