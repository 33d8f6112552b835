/*
 * Adapts SiteCredentials to System.Net.ICredentials. It looks up credentials by URI text and auth
 * type, and falls back to the default credentials when none are found.
 */
namespace com.daltedor.contentlibrary.utils {

using System;

public class NetSiteCredentials : System.Net.ICredentials {
    private SiteCredentials _creds;

    public NetSiteCredentials(SiteCredentials creds) {
        _creds = creds;
    }

    public System.Net.NetworkCredential GetCredential(System.Uri uri , String authType) {
        SiteNetworkCredential creds = _creds.getCredential(uri.ToString() , authType);
        if(creds == null)
            return System.Net.CredentialCache.DefaultCredentials.GetCredential(uri , authType);
        return new System.Net.NetworkCredential(creds.UserName , creds.Password , creds.Domain);
    }
}
}
