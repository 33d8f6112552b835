// Stand-in for org.eclipse.core.runtime.IExecutableExtension (Eclipse runtime): a class made from an extension
// that receives its configuration element after construction.
namespace org.eclipse.core.runtime
{
    public interface IExecutableExtension
    {
        void setInitializationData(IConfigurationElement config, string propertyName, object data);
    }
}
