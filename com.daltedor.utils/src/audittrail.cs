/*
 * Implements a multi-step Office365 sign-in that turns a user name and password into site cookies,
 * plus a lookup of the signed-in user and a helper that picks a network adapter's MAC address.
 * getCookies runs the steps in a fixed order, and each step stores what it parses in instance
 * fields for the next step. First the site's 401 challenge supplies policy, IDCRL type, endpoint
 * and root domain. Then the realm lookup may yield an STS URL, which gives a security token. Rst2
 * turns that token into a binary token, which is finally sent to the site in exchange for cookies.
 * A static custom-domain list, shared by all instances, widens which urls isOffice365Url accepts.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.utils
{
    public class Office365AuthHelpers
    {
        /// <summary>
        /// Format template whose {0} the constructor fills with the Azure application's LoginUrl.
        /// </summary>
        const string getuserrealm = "{0}/GetUserRealm.srf";
        /// <summary>
        /// Format template whose {0} the constructor fills with the Azure application's
        /// GraphEndpoint.
        /// </summary>
        const string rst2 = "{0}/rst2.srf";
        /// <summary>
        /// Relative REST query appended to the site url by getCurrentUser; $select limits the reply
        /// to the LoginName property.
        /// </summary>
        const string currentUserQry = "_api/web/currentuser?$select=LoginName";

        readonly WebRequestProvider m_provider;
        readonly string m_url;
        readonly string m_usr;
        readonly string m_pwd;
        /// <summary>
        /// Shared by every instance and by the static methods; set only by
        /// initOffice365AuthHelpers, and null when no custom domains were given.
        /// </summary>
        static string[] _extra365Domains;
        /// <summary>
        /// Filled by postToGetUserRealm; when it stays null or empty, getCookies builds the token
        /// locally instead of calling the STS.
        /// </summary>
        string m_STSAuthURL;
        /// <summary>
        /// Holds either the locally built UsernameToken fragment or the token returned by the STS;
        /// inserted into the Rst2 request body.
        /// </summary>
        string m_RequestSecurityToken;
        /// <summary>
        /// Defaults for these three fields apply whenever the site's WWW-Authenticate header lacks
        /// the matching parameter.
        /// </summary>
        string m_IDCRL_Type = "BPOSIDCRL";
        string m_EndPoint = "/_vti_bin/idcrl.svc/";
        string m_Policy = "MBI";
        /// <summary>
        /// Parsed from the Rst2 reply and sent in the Authorization header by getCookiesFromSite.
        /// </summary>
        string m_BinarySecurityToken;

        /// <summary>
        /// Аzure URL: https://login.microsoftonline.com/GetUserRealm.srf.
        /// where, GetUserRealm.srf - policy.
        /// </summary>
        readonly string m_getuserrealm;
        /// <summary>
        /// Azure URL: https://graph.windows.net/{root-domain}/wsfed.
        /// where, {root-domain} - root-domain of the tenant.
        /// </summary>
        string m_RootDomain;
        /// <summary>
        /// Azure URL: https://login.microsoftonline.com/rst2.srf.
        /// where, rst2.srf - policy.
        /// </summary>
        readonly string m_rst2;

        /// <summary>
        /// Init services.
        /// </summary>
        /// <param name="customDomains">
        /// Specifies permitted Office365 url domain with a ';' delimiter.
        /// </param>
        /// <remarks>For each server in Farm call this method to pass custom domains(properties saved in database).</remarks>
        public static void initOffice365AuthHelpers(string customDomains, string provCloudType)
        {
            // Splits on both ',' and ';' and trims each entry, so "a.example; b.example" becomes
            // ["a.example", "b.example"]. An empty item such as the one between ";;" stays as ""
            // and is skipped by isOffice365Url.
            _extra365Domains = !customDomains.NotEmpty() ? null : customDomains.Split(new []{',', ';'}).ConvertAll(d => d.Trim());
            MicrosoftCloudServiceType.Init(provCloudType);
        }

        /// <param name="requestProvider">Provider used to perform request.</param>
        /// <param name="url">Remote url to access.</param>
        public Office365AuthHelpers(WebRequestProvider requestProvider, string url)
        {
            // When the provider has no credentials for the url, user and password become empty
            // strings and the sign-in still runs with them.
            var cred = requestProvider.getBasicCredentials(url);
            m_provider = requestProvider;
            m_url = url;
            m_usr = cred == null ? String.Empty : cred.UserName;
            m_pwd = cred == null ? String.Empty : cred.Password;
            var azureApp = AzureApplicationInfo.getAzureApplication(url);
            m_getuserrealm = string.Format(getuserrealm, azureApp.LoginUrl);
            m_rst2 = string.Format(rst2, azureApp.GraphEndpoint);
            // A leading dot is dropped, so ".example.org" becomes "example.org"; initialAccess may
            // later replace this value with the RootDomain from the site's challenge.
            m_RootDomain = azureApp.Domain.TrimStart('.');
        }

        public static bool isOffice365Url(string url)
        {
            // Custom domains are checked first as case-insensitive suffixes of the host, so host
            // "sites.example.org" matches the entry "example.org".
            if (_extra365Domains.notEmpty())
            {
                var host = WebHelpers.getHostPartOfUrl(url);
                foreach (var s in _extra365Domains)
                    if (s.NotEmpty() && host.EndsWithIgnoreCase(s))
                        return true;
            }
            // Fallback: the code treats any non-null Azure application match for the url as an
            // Office365 url.
            return AzureApplicationInfo.getAzureApplication(url, null) != null;
        }

        public static string getAzureLoginUrl(string url)
        {
            return AzureApplicationInfo.getAzureApplication(url).LoginUrl;
        }


        /// <summary>
        /// Performs Office365 cookie authentication. 
        /// </summary>
        /// <returns>Cookies for url, or null in case of error.</returns>
        public OfficeFormsResult  getCookies()
        {
            // Each step returns false (or null) on failure, which ends the chain with null. The
            // order is required because every step reads fields set by the ones before it.
            if (!initialAccess()) return null;
            if (!postToGetUserRealm()) return null;
            // With no STS URL from the realm lookup, the token is built locally from the user and
            // password rather than requested over the network.
            if (String.IsNullOrEmpty(m_STSAuthURL))
            {
                initRequestSecurityToken();
            }
            else
            {
                if (!postToSTSAuthUrl()) return null;
            }
            if (!postSecurityTokenToRst2()) return null;
            return getCookiesFromSite();
        }
        
        #region Request Methods

        /// <summary>
        /// Ask site to retrieve Identity Information and return result Policy.
        /// </summary>
        /// <returns>Returns false in case of error.</returns>
        bool initialAccess()
        {
            try
            {
                // Created with WebRequest.Create rather than m_provider, so provider-specific
                // request setup is not applied to this probe.
                WebRequest wr = WebRequest.Create(m_url);
                wr.Method = WebRequestMethods.Http.Get;
                // Asks the site to describe its IDCRL parameters in the 401 challenge that the
                // catch block parses.
                wr.Headers.Add("X-IDCRL_ACCEPTED", "t");   
                // A successful response gives no challenge to read, so control reaches the final
                // return false.
                using (var tmp = wr.GetResponse()){}
            } 
            catch (WebException ex)
            {
                // Only an HTTP 401 counts as success here; other statuses or a missing response
                // return false, and exceptions other than WebException propagate to the caller.
                using (var errResp = ex.Response as HttpWebResponse)
                if (errResp != null && errResp.StatusCode == HttpStatusCode.Unauthorized)
                {
                    var wwwAuth = ex.Response.Headers["WWW-Authenticate"];
                    // Each parameter is matched independently; for example Policy="MBI" sets
                    // m_Policy to "MBI", and a parameter that is absent leaves the field's current
                    // value.
                    var match = Regex.Match(wwwAuth, "Policy=\"([^\"]*)\"");
                    if (match.Success) m_Policy = match.Groups[1].Value;
                    match = Regex.Match(wwwAuth, "IDCRL Type=\"([^\"]*)\"");
                    if (match.Success) m_IDCRL_Type = match.Groups[1].Value;
                    match = Regex.Match(wwwAuth, "EndPoint=\"([^\"]*)\"");
                    if (match.Success) m_EndPoint = match.Groups[1].Value;
                    match = Regex.Match(wwwAuth, "RootDomain=\"([^\"]*)\"");
                    if (match.Success) m_RootDomain = match.Groups[1].Value;
                    return true;
                }                
            }
            return false;
        }
        

        /// <summary>
        /// Request Authentication Info from "GetUserRealm.srf".
        /// </summary>
        /// <returns>Returns false in case of error.</returns>
        bool postToGetUserRealm()
        {
            try
            {
                // Each step uses a fresh cookie container, so no cookies pass between steps; only
                // the parsed fields carry state.
                var req = (HttpWebRequest) m_provider.createWebRequest(m_getuserrealm);
                req.CookieContainer = WebHelpers.CreateCookieContainer();
                req.Method = WebRequestMethods.Http.Post;
                req.SetFormBody(string.Format("login={0}&xml=1", HttpUtility.UrlEncode(m_usr)));

                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    if (resp != null)
                        using (var stream = resp.GetResponseStream())
                            if (stream != null)
                            {
                                var sr = new StreamReader(stream, Encoding.UTF8);
                                var output = sr.ReadToEnd();
                                // The greedy (.*) without Singleline cannot cross a line break,
                                // and on one line it captures up to the last closing tag.
                                var match = Regex.Match(output, "<STSAuthURL[^>]*>(.*)</STSAuthURL>");
                                if (match.Success) m_STSAuthURL = match.Groups[1].Value;
                                // Returns true even when no STSAuthURL tag is found; that empty
                                // result is what sends getCookies down the local-token path.
                                return true;
                            }
                }
            }
            catch (WebException ex)
            {
                Logger.Error("Office365AuthHelpers.postToGetUserRealm failed", ex);
            }
            return false;
        }
        
        /// <summary>
        /// Exclude step: Call STSAuthURL.
        /// </summary>
        void initRequestSecurityToken()
        {
            // Only a token fragment is built here; postSecurityTokenToRst2 embeds it into the Rst2
            // template in place of the STS reply.
            var created = DateTime.UtcNow;
            // The token is valid for ten minutes from UTC time; for example, created 10:00:00
            // expires 10:10:00, both in the sortable "s" format without a zone.
            m_RequestSecurityToken = MiscExts.xmlFormat(
                "<wsse:UsernameToken wsu:Id=\"user\"><wsse:Username>{0}</wsse:Username><wsse:Password>{1}</wsse:Password></wsse:UsernameToken>" +
                "<wsu:Timestamp Id=\"Timestamp\"><wsu:Created>{2}</wsu:Created><wsu:Expires>{3}</wsu:Expires></wsu:Timestamp>",
                m_usr, m_pwd, created.ToString("s"), created.AddMinutes(10).ToString("s")
            );
        }
        
        /// <summary>
        /// Request (on-premise adfs/ls) Security token.
        /// </summary>
        /// <returns>Returns false in case of error.</returns>
        bool postToSTSAuthUrl()
        {
            try
            {
                var req = (HttpWebRequest) m_provider.createWebRequest(m_STSAuthURL);
                req.CookieContainer = WebHelpers.CreateCookieContainer();
                req.Method = WebRequestMethods.Http.Post;
                // Redirects are not followed, so the reply parsed below is the STS's own response.
                req.AllowAutoRedirect = false;

                var created = DateTime.UtcNow;
                var tmpl = Resource.Office365ADFSTemplate;
                var msgId = Guid.NewGuid();
                // Template arguments in order: STS url, new message id, user, password, created
                // and expires times, giving the same ten-minute window as the local token.
                req.SetBody("application/soap+xml", tmpl.xmlFormat(m_STSAuthURL, msgId, m_usr, m_pwd, created.ToString("s"), created.AddMinutes(10).ToString("s")));
                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    if (resp != null)
                        using (var stream = resp.GetResponseStream())
                            if (stream != null)
                            {
                                using (var sr = new StreamReader(stream, Encoding.UTF8))
                                {
                                    var output = sr.ReadToEnd();
                                    var match = Regex.Match(output, "<t:RequestedSecurityToken[^>]*>(.*)</t:RequestedSecurityToken>");
                                    // Without a match the previous value is kept and the method
                                    // still returns true, so the Rst2 step may run with a null
                                    // token.
                                    if (match.Success) m_RequestSecurityToken = match.Groups[1].Value;
                                    return true;
                                }
                            }
                }
            }
            catch (WebException ex)
            {
                Logger.Error("Office365AuthHelpers.postToSTSAuthUrl failed.", ex);
            }
            return false;
        }
        
        /// <summary>
        /// Exchange Security token to Binary formated one.
        /// </summary>
        /// <returns>Returns false in case of error.</returns>
        bool postSecurityTokenToRst2()
        {
            try
            {
                var req = (HttpWebRequest) m_provider.createWebRequest(m_rst2);
                req.CookieContainer = WebHelpers.CreateCookieContainer();
                req.Method = WebRequestMethods.Http.Post;
                req.AllowAutoRedirect = false;

                // Uses string.Format rather than xmlFormat, so the token, which is already XML, is
                // inserted into the template unchanged, together with the Rst2 url, root domain
                // and policy.
                req.SetBody("application/soap+xml", string.Format(Resource.Office365Rst2, m_rst2, m_RequestSecurityToken, m_RootDomain, m_Policy));
                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    if (resp != null)
                        using (var stream = resp.GetResponseStream())
                            if (stream != null)
                            {
                                using (var sr = new StreamReader(stream, Encoding.UTF8))
                                {
                                    var output = sr.ReadToEnd();
                                    var match = Regex.Match(output, "<wsse:BinarySecurityToken[^>]*>(.*)</wsse:BinarySecurityToken>");
                                    if (match.Success) m_BinarySecurityToken = match.Groups[1].Value;
                                    return true;
                                }
                            }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Office365AuthHelpers.postToRst2 failed.", ex);
            }
            return false;
        }
        
        /// <summary>
        /// Get fedauth cookies.
        /// </summary>
        OfficeFormsResult getCookiesFromSite()
        {
            try
            {
                var req = (HttpWebRequest) m_provider.createWebRequest(string.Format("{0}{1}",m_url.TrimEnd('/'),m_EndPoint));
                req.CookieContainer = WebHelpers.CreateCookieContainer();
                req.Method = WebRequestMethods.Http.Get;
                req.AllowAutoRedirect = false;
                // With the default type the header reads "BPOSIDCRL <binary token>".
                req.Headers.Add("Authorization", string.Format("{0} {1}", m_IDCRL_Type, m_BinarySecurityToken));
                req.Headers.Add("X-IDCRL_ACCEPTED", "t");

                // read failed/succeeded
                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    if (resp != null)
                    {
                        // Copies every response cookie as its Cookie.ToString text so the result
                        // can carry them as plain strings.
                        var sc = new string[resp.Cookies.Count];
                        for (var i = 0; i < sc.Length; i++)
                        {
                            Cookie cookie = resp.Cookies[i];
                            sc[i] = cookie.ToString();
                        }
                        // The Office365 marker is set for any response here, even one that carries
                        // no cookies.
                        m_provider.setProperty("PropIsOffice365", bool.TrueString);
                        Logger.Debug(String.Format("Get cookie via CSOM: url={0} cookie={1}", m_url, sc.Length > 0 ? "found" : "not found"));
                        // Only the first cookie goes into the provider's container, keyed by the
                        // root site; all cookies are returned in the result. No cookies means the
                        // method returns null.
                        if (sc.Length > 0)
                        {
                            var site = new Uri(m_url.getRootSite());
                            m_provider.CookieContainer.SafeSetCookies(site, sc[0]);
                            return new OfficeFormsResult((int)resp.StatusCode, sc, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Office365AuthHelpers.getCookiesFromSite failed.", e);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Get user login.
        /// </summary>
        /// <param name="requestProvider"><see cref="WebRequestProvider"/></param>
        /// <param name="url">Site url.</param>
        /// <param name="cookies">Auth cookies collected by <see cref="OfficeFormsRequestHelpers"/>.</param>
        /// <returns>Current user name, or null in case of error (<see cref="Logger"/>).</returns>
        public static string getCurrentUser(WebRequestProvider requestProvider, string url, string[] cookies) 
        {
            // Urls that are not recognised as Office365 return null without any request.
            if (!isOffice365Url(url)) return null;
            if (!url.EndsWith("/")) url += "/";
            url += currentUserQry;
            try
            {
                var request = (HttpWebRequest) requestProvider.createWebRequest(url);
                request.CookieContainer = WebHelpers.CreateCookieContainer();
                // Each supplied cookie string is registered against the request's own URI so it is
                // sent with this query.
                foreach (var cookie in cookies)
                    request.CookieContainer.SafeSetCookies(request.RequestUri, cookie);

                if (Logger.IsEnabled(LogEnum.Debug))
                {
                    Logger.Debug("Office365AuthHelpers.getCurrentUser failed (url=\"{0}\". cookies=\"{1}\").", url, cookies.Length);                    
                }

                request.Method = WebRequestMethods.Http.Get;
                request.KeepAlive = true;
                // Verbose OData wraps the reply in a "d" object, which is why the property path
                // read below is "d.LoginName".
                request.Accept = "application/json; odata=verbose";

                using (var wr = (HttpWebResponse) request.GetResponse()) 
                { 
                    var streamReader = new StreamReader(wr.GetResponseStream());
                    var sb = streamReader.ReadToEnd();
                    Logger.Debug(String.Format("Office365AuthHelpers.getCurrentUser: stream: {0}", sb));
                    var obj = ExtJson.readJson(sb);
                    var loginNameObj = obj != null ? ExtJson.get(obj, "d.LoginName").ToString() : null;
                    var loginName = loginNameObj == null ? null : loginNameObj.ToString();
                    var segments = loginName != null ? loginName.Split('|') : new string[0];
                    if (segments.Length == 3 && segments[1] == "membership" && segments[2].Contains("@"))
                        return segments[2];
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Office365AuthHelpers.getCurrentUser failed (url=\"{0}\". cookies=\"{1}\").", url, cookies.Length);
            }
            return null;
        }
    }

    public class Platform
    {
        /// <summary>
        /// Get the primary MAC address of the host machine
        /// </summary>
        public static String getPrimaryMacAddr()
        {
            // Stays empty when the query returns no adapters.
            var mac = string.Empty;
            // The WQL filter excludes adapters with a null MAC address or device id, so the
            // indexers read below return values.
            using (var searchProcedure = new ManagementObjectSearcher("Select MACAddress,PNPDeviceID FROM Win32_NetworkAdapter WHERE MACAddress IS NOT NULL AND PNPDeviceID IS NOT NULL"))
            using (var moc = searchProcedure.Get())
            {
                // The first adapter's MAC is kept as a fallback. The loop then stops at the first
                // adapter whose device id contains "PCI\"; for example, a USB adapter listed
                // before a PCI one yields the PCI adapter's MAC.
                var isFirst = true;
                foreach (ManagementObject mo in moc)
                {
                    // Each ManagementObject is disposed as the loop moves on, including the one
                    // where the break exits.
                    using (mo)
                    {
                        var pnpDeviceId = mo["PNPDeviceID"].ToString();
                        if (isFirst)
                        {// get first mac as default
                            mac = mo["MACAddress"].ToString();
                            isFirst = false;
                        }
                        if (!pnpDeviceId.Contains("PCI\\")) continue;
                        mac = mo["MACAddress"].ToString();// update mac if pci mac
                        break;
                    }
                }
            }
            return mac;
        }
    }
}
