/*
 * Callback receiving an owner and a service through serviceAdded.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.adapters
{
	public interface IServiceRegistryListener
	{
		void serviceAdded(object owner, object service);
	}
}
