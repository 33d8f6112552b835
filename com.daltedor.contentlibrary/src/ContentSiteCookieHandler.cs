using System;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary {

/// <summary>
/// Holds per-site authentication, cookies and reconnect handling.
/// </summary>
public interface ContentSiteCookieHandler
{
    /// <summary>
    /// Returns the cookies to send with requests to the given site.
    /// </summary>
    KeyValue[] getCookies(WebRequestProvider requestProvider, String siteUrl);
    
    void registerAuthentication(Object parentShell,
                                String url,
                                String id,
                                SiteNetworkCredential creds,
                                AuthenticationType newType,
                                ContentSiteSocialType socialType,
                                bool isRecursive,
                                bool refreshUser);

    /// <summary>
    /// Removes stored authentication for the address. forceKMSI controls the keep-me-signed-in
    /// handling.
    /// </summary>
    void unregisterAuthentication(String url, bool forceKMSI);

    // possible states:
    // - site didn't start connecting =  also means canceled - return false
    // - connecting and waiting = wait and return  false if canceled
    // - connecting ended: wait and return true
    bool waitIfConnecting(String siteUrl);

    /* Returns:
     * true - call should retryToConnect
     * false - error is not recoevrable and no more attempts are needed
     * */
    bool refreshOnError(String url, Exception ex);

    /// <summary>
    /// Called when the user for the site has been refreshed.
    /// </summary>
    void onUserRefresh(String url);

    bool isTrue(String siteUrl, String propName);

    /// <summary>
    /// Reads a named connection property stored for the site.
    /// </summary>
    Object getProperty(String siteUrl, String propName);
}
}
