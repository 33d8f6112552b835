/*
 * Callback that is handed the plug-in object when an activator starts.
 */
namespace com.daltedor.common
{
    public interface FragmentHostStartup
    {
        
        void onActivatorStart(org.eclipse.core.runtime.Plugin p);
    }
}
