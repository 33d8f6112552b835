// Stand-in for org.eclipse.ui.progress.IProgressService (the Eclipse workbench): the workbench's progress service

namespace org.eclipse.ui.progress
{
    public interface IProgressService
    {
    }
}
