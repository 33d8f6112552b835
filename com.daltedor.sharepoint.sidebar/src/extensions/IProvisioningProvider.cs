/*
 * Declares a provider of provisioning keys, returned as a string array.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IProvisioningProvider {
        string[] getProvisioningKeys();
    }
}
