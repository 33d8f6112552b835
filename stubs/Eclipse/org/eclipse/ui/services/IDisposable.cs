// Stand-in for org.eclipse.ui.services.IDisposable (the Eclipse workbench): something that must be disposed

namespace org.eclipse.ui.services
{
    public interface IDisposable
    {
        void dispose();
    }
}
