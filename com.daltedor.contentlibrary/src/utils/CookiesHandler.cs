/*
 * Caches cookies per site URL. It fetches them once through WebHelpers.getCookies and reuses them
 * until an authentication change, a user refresh or an error removes that URL's entry. The
 * remaining handler members return fixed answers: no waiting, no flags and no properties.
 */
namespace com.daltedor.contentlibrary.utils {

using System;
using System.Collections.Generic;
using OfficeFormsResult = com.daltedor.utils.OfficeFormsResult;
using WebHelpers = com.daltedor.utils.WebHelpers;
using WebRequestProvider = com.daltedor.utils.WebRequestProvider;

public class CookiesHandler : ContentSiteCookieHandler {

    /// <summary>
    /// Keyed by the exact site URL string passed in, so different spellings of one site are cached
    /// apart.
    /// </summary>
    private readonly IDictionary<String , KeyValue[]> _cookies = new Dictionary<String , KeyValue[]>();
    private SiteNetworkCredential _siteCredentials;

    public KeyValue[] getCookies(WebRequestProvider requestProvider , String siteUrl) {
        if(_cookies.ContainsKey(siteUrl))
            return _cookies[siteUrl];
        OfficeFormsResult results = WebHelpers.getCookies(requestProvider , siteUrl);
        KeyValue[] cookies = new KeyValue[results.data.Length];
        for(int i = 0; i < cookies.Length; ++i) {
            String cookie = results.data[i];
            // The key is the text before the first '=', and the value keeps the whole cookie
            // string. Example: "a=1" gives key "a" and value "a=1". A cookie without '=' makes
            // Substring throw.
            int j = cookie.IndexOf('=');
            cookies[i] = new KeyValue(cookie.Substring(0 , j) , cookie);
        }
        _cookies.Add(siteUrl , cookies);
        return cookies;
    }

    /// <summary>
    /// Drops the cached cookies for this URL so the next getCookies call fetches them again.
    /// </summary>
    public void registerAuthentication(Object parentShell , String url , String id , SiteNetworkCredential creds , AuthenticationType newType , ContentSiteSocialType sType , bool isRecursive , bool refreshUser) {
        _cookies.Remove(url);
        _siteCredentials = creds;
    }

    public void unregisterAuthentication(String url , bool forceKMSI) {
        _cookies.Remove(url);
    }

    public bool waitIfConnecting(String siteUrl) {
        return false;
    }

    /// <summary>
    /// Returns true only if cookies were cached for this URL and have now been removed.
    /// </summary>
    public bool refreshOnError(String url , Exception ex) {
        return _cookies.Remove(url);
    }

    public void onUserRefresh(String url) {
        _cookies.Remove(url);
    }

    public bool isTrue(String siteUrl , String propName) {
        return false;
    }

    public Object getProperty(String siteUrl , String propName) {
        return null;
    }
}
}
