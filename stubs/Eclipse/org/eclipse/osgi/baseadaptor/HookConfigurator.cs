// Stand-in for org.eclipse.osgi.baseadaptor.HookConfigurator (Equinox base adaptor): adds hooks to the registry;
// named by the osgi.hook.configurators.include property.
namespace org.eclipse.osgi.baseadaptor
{
    public interface HookConfigurator
    {
        void addHooks(HookRegistry hookRegistry);
    }
}
