/*
 * Read-only description of a host: URL, network credentials, site configuration id, the two login
 * field names and a parent ExtLONG.
 */
namespace com.daltedor.common
{
    using global::com.daltedor.contentlibrary;

    using global::org.eclipse.swt.widgets;

    public interface IHostInfo
    {
        
        string getUrl();
        
        SiteNetworkCredential getNetworkCredentials();
        
        string getSiteConfigId();
        
        string getUserFieldName();
        
        string getPasswordFieldName();
        
        ExtLONG getParent();
    }
}
