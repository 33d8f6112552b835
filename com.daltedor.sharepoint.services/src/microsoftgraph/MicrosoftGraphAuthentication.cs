/*
 * Handles OAuth sign-in against Microsoft identity endpoints for Microsoft Graph. It builds the
 * authorize URL with a PKCE challenge, then exchanges the returned code, a stored refresh token,
 * or a username and password for tokens at the token endpoint. Public methods first reduce a
 * resource URL to its scheme and host, and that host is the key for everything stored. The nested
 * OAuthData keeps a synchronized in-memory token cache and mirrors refresh tokens into
 * Office365Configuration.Office365GraphInfo, so getAccessToken can rebuild an access token from a
 * persisted refresh token after the cache is lost. Configuration read at type initialization fixes
 * the tenant in every endpoint path and may replace the registered Azure application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web;
using com.daltedor.configurations;
using com.daltedor.obvaro.data;
using com.daltedor.settings;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services.microsoftgraph
{
    public static class MicrosoftGraphAuthentication
    {
        private static readonly MixpanelLogger Log = new MixpanelLogger(typeof (MicrosoftGraphAuthentication));

        /// <summary>
        /// Static initializers run once at type initialization, so this and the other tenant paths
        /// keep the tenant id read then; a later change to that setting does not reach them.
        /// </summary>
        public static readonly string OAuthAuthorize = ApplyTenantId("/{0}/oauth2/v2.0/authorize");

        public static readonly string[] OldGraphScopes =
        {
            "User.Read", "Files.Read", "Sites.Read.All", "Team.ReadBasic.All", "Channel.ReadBasic.All"
        };

        /// <summary>
        /// Requested only while Office365GraphUseNewScope is true; see GraphScopes.
        /// </summary>
        public static readonly string[] NewGraphScopes =
        {
            "User.Read", "User.ReadBasic.All", "Files.ReadWrite.All", "Sites.ReadWrite.All", "Team.ReadBasic.All",
            "Channel.ReadBasic.All", "ChannelMessage.Send", "Chat.ReadWrite", "Chat.Create", "People.Read", "offline_access"
        };

        private static readonly string OAuthLogout = ApplyTenantId("/{0}/oauth2/v2.0/logout");

        /// <summary>
        /// The v1 token path, picked by getOAuthV2TokenEndpoint when the new-scope setting is off.
        /// </summary>
        private static readonly string OAuthToken = ApplyTenantId("/{0}/oauth2/token");

        private static readonly string OAuthTokenV2 = ApplyTenantId("/{0}/oauth2/v2.0/token");

        private static string ApplyTenantId(string s)
        {
            // Fills {0} with the configured tenant, so "/{0}/oauth2/token" becomes
            // "/<tenant>/oauth2/token", to be appended to a login URL.
            return s.format(Office365Configuration.Office365GraphTenantId.getValue());
        }

        private static string[] GraphScopes
        {
            // With the setting off the array is empty, so the scope parameter joins to an empty
            // string. The same flag also switches the token endpoint to v2, so scopes and endpoint
            // change together.
            get { return Office365Configuration.Office365GraphUseNewScope.isTrue() ? NewGraphScopes : new string[0]; }
        }

        /// <summary>
        /// Runs once before first use. When a client id is configured, the registered application
        /// is replaced by one with that id, taking login URL and Graph endpoint from configuration
        /// and falling back to the current application's values. A value that is not a GUID makes
        /// new Guid throw, and the type then fails to initialize.
        /// </summary>
        static MicrosoftGraphAuthentication()
        {
            var app = Office365Configuration.Office365GraphClientId.getValue();
            if (app.NotEmpty())
            {
                var current = AzureApplicationInfo.getAzureApplication();
                var newApp = new AzureApplicationInfo
                {
                    LoginUrl = Office365Configuration.Office365GraphLoginUrl.getValue(current.LoginUrl),
                    GraphEndpoint = Office365Configuration.Office365GraphEndpoint.getValue(current.GraphEndpoint),
                    ClientId = new Guid(app),
                    CloudServiceType = current.CloudServiceType,
                    SupportChannels = current.SupportChannels,
                    Domain = current.Domain
                };
                AzureApplicationInfo.overrideRegisteredApplications(newApp, current);
            }
        }

        /// <summary>
        /// Callers in this class cast the result to Guid, which relies on ClientId holding a Guid.
        /// </summary>
        public static object getClientId(string resource)
        {
            return getAzureApplication(resource).ClientId;
        }

        public static string getCloudLoginForResource(object clientId)
        {
            var ret = getAzureApplication(clientId).LoginUrl;
            Log.Debug("MSGraphAuth.getCloudLoginUrlForResource: cloud {0} found for resource {1}.", ret, clientId);
            return ret;
        }

        public static string getMSGraphEndpoint(object clientId)
        {
            var ret = getAzureApplication(clientId).GraphEndpoint;
            Log.Debug("MSGraphAuth.getMSGraphEndpoint: ep {0} found for resource {1}.", ret, clientId);
            return ret;
        }

        public static string getRedirectUrl()
        {
            var ret = Office365Configuration.Office365GraphRedirectUrl.getValue();
            Log.Debug("MSGraphAuth.getRedirectUrl: url {0}.", ret);
            return ret;
        }

        /// <summary>
        /// The logout path already carries the tenant, so only the cloud login URL is prefixed.
        /// </summary>
        public static string getLogoutUrl(object clientId)
        {
            var ret = getCloudLoginForResource(clientId) + OAuthLogout;
            Log.Debug("MSGraphAuth.getLogoutUrl: url {0} found for resource {1}.", ret, clientId);
            return ret;
        }

        /// <summary>
        /// Builds the authorize URL for the authorization-code flow with PKCE. The challenge is
        /// derived from ctx.CodeVerifier, and that same verifier must later reach getNewTokens. The
        /// random state is checked against the redirect by getAccessCode.
        /// </summary>
        public static string getAccessCodeUrl(object clientId, AuthenticationContext ctx)
        {
            var ret = new UriQueryBuilder(getAzureApplication(clientId).LoginUrl + OAuthAuthorize)
                .addQueryParam(OAuthParams.ClientId, clientId != null ? clientId.ToString() : null)
                .addQueryParam(OAuthParams.Scope, MiscExts.join(GraphScopes, " "))
                .addQueryParam(OAuthParams.RedirectUri, getRedirectUrl())
                .addQueryParam(OAuthParams.ResponseType, OAuthParams.Code)
                .addQueryParam(OAuthParams.CodeChallenge, PKCEGenerator.GenerateCodeChallenge(ctx.CodeVerifier))
                .addQueryParam(OAuthParams.CodeChallengeMethod, OAuthParams.Sha256)
                .addQueryParam(OAuthParams.State, Guid.NewGuid().ToString())
                .addQueryParam(OAuthParams.InstanceAware, bool.TrueString.ToLowerInvariant());

            // An explicit prompt, or any login outside the add-cloud path, passes LoginPrompt and
            // LoginHint as given. Example: FromAddCloud true, LoginPrompt empty and LoginHint set
            // gives prompt=none with no login_hint. With both empty on that path, no prompt is
            // sent.
            if (ctx.LoginPrompt.NotEmpty() || !ctx.FromAddCloud)
                ret.addQueryParam(OAuthParams.Prompt, ctx.LoginPrompt)
                   .addQueryParam(OAuthParams.LoginHint, ctx.LoginHint);
            else if(ctx.LoginHint.NotEmpty())
                ret.addQueryParam(OAuthParams.Prompt, OAuthParams.PromptNone);
            
            Log.Debug("MSGraphAuth.getAccessCodeUrl: url {0} is built for resource {1}.", ret, clientId);

            return ret.ToString();
        }

        /// <summary>
        /// True only when the resource has a host and no access token can be obtained, either
        /// cached or by refresh. A resource without a host gives false.
        /// </summary>
        public static bool requiresAuthenticationRefresh(string resource, bool sso)
        {
            var host = WebHelpers.getHostPartAndSchema(resource);
            var refresh = host.NotEmpty() && getAccessToken(host, sso).isEmpty();
            Log.Debug("MSGraphAuth.requiresAuthenticationRefresh: refresh required: {0} for resource {1}. sso: {2}", refresh, resource, sso);
            return refresh;
        }

        /// <summary>
        /// Lookup order: unexpired cached token, then a refresh using the stored refresh token,
        /// else an empty string. A successful refresh replaces the cache entry and persists the new
        /// refresh token.
        /// </summary>
        public static string getAccessToken(string resource, bool sso)
        {
            var host = WebHelpers.getHostPartAndSchema(resource);
            if (host.isEmpty())
                return string.Empty;
            var cached = OAuthData.getCachedAccessToken(host, false);
            if (cached.NotEmpty())
                return cached;
            var refreshToken = OAuthData.getRefreshTokenInternal(host, sso);
            if (refreshToken.NotEmpty())
            {
                try
                {
                    // Non-rethrowing call: most failures come back as an empty string, and only a
                    // proxy-authentication failure arrives here as a WebException.
                    var @new = refreshAccessToken(refreshToken, host);
                    OAuthData.setTokensInfo(host, @new, sso);
                    // Skips the expiry test because the token was just issued. If setTokensInfo
                    // cleared the host instead, there is no entry and null is returned.
                    return OAuthData.getCachedAccessToken(host, true);
                }
                catch (WebException e)
                {
                    Log.Error(e, "@MSGraphAuth: Refresh access token failed");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns one claim of the current access token as a string. It returns null when no token
        /// is available, parsing fails or the claim is absent.
        /// </summary>
        public static string getParamFromAccessToken(string resource, bool sso, string param)
        {
            var host = WebHelpers.getHostPartAndSchema(resource);
            var token = getAccessToken(host, sso);
            var json = parseAccessToken(token);
            return json != null && json.ContainsKey(param) ? json[param].ToString() : null;
        }

        /// <summary>
        /// Decodes the middle, dot-separated segment of a JWT-style token as JSON. A null token or
        /// one with fewer than two segments throws inside the try, and the method returns null.
        /// </summary>
        public static IDictionary<string, object> parseAccessToken(string token)
        {
            try
            {
                var parts = token.Split('.');
                // Turns base64url into standard base64 so Convert.FromBase64String accepts it.
                var b64Str = parts[1].Replace('-', '+').Replace('_', '/');
                var b64 = roundBase64String(b64Str);
                var bytes = Convert.FromBase64String(b64);
                var str = Encoding.UTF8.GetString(bytes);

                return ExtJson.readJson(str);
            }
            catch (Exception e)
            {
                Log.Error(e, "@MSGraphAuth.parseAccessToken failed. Token present: {0}", token != null);
            }
            return null;
        }

        /// <summary>
        /// Completes the code flow: accessCodeData is the redirect URL and accessCodeUrl the
        /// authorize URL built by getAccessCodeUrl. Errors from the token request are not caught
        /// here and reach the caller.
        /// </summary>
        public static bool refreshAuthentication(string resource, string accessCodeData, string accessCodeUrl, string codeVerifier, bool sso)
        {
            var host = WebHelpers.getHostPartAndSchema(resource);
            if (host.isEmpty())
                return false;
            if (accessCodeData.NotEmpty() && accessCodeUrl.NotEmpty())
            {
                var accessCode = getAccessCode(accessCodeData, accessCodeUrl);
                if (accessCode.NotEmpty())
                    return refreshAuthenticationInfo(host, accessCode, codeVerifier, sso);
            }
            return false;
        }

        /// <summary>
        /// Password-grant sign-in. Unlike refreshAuthentication, every exception is logged and
        /// turned into false.
        /// </summary>
        public static bool refreshAuthenticationWithCredentials(string resource, string usr, string pwd, bool sso)
        {
            if (usr.isEmpty() || pwd.isEmpty())
                return false;
            var host = WebHelpers.getHostPartAndSchema(resource);
            if (host.isEmpty())
                return false;
            try
            {
                return refreshAuthenticationInfoFromCredentials(host, usr, pwd, sso);
            }
            catch (Exception e)
            {
                Log.Error(e, "@MSGraphAuth.refreshAuthenticationWithCredentials failed. User: {0}", usr);
            }
            return false;
        }

        /// <summary>
        /// Matches only these two exact messages, so any other wording is not treated as expiry.
        /// </summary>
        public static bool isTokenExpiredError(WebException error)
        {
            return error != null && (error.Message == "Unsupported security token." || error.Message == "Invalid JWT token. The token is expired.");
        }

        /// <summary>
        /// A resource without a host has nothing to clear and counts as success. Otherwise the
        /// clear writes NoToken markers and returns true.
        /// </summary>
        public static bool resetAuthInfo(string resource, bool sso)
        {
            Log.Debug("MSGraphAuth.resetAuthInfo: resource: {0}, sso: {1}.", resource, sso);
            var host = WebHelpers.getHostPartAndSchema(resource);
            return host.isEmpty() ? true : OAuthData.clear(host, sso);
        }

        /// <summary>
        /// Clears the client's Graph endpoint with SSO markers, then every stored host whose
        /// application has the same client id.
        /// </summary>
        public static void resetAllAuthInfo(Guid clientId)
        {
            Log.Debug("MSGraphAuth.resetAllAuthInfo: id: {0}", clientId);
            OAuthData.clear(clientId);
        }

        public static string getRefreshToken(string resource, bool sso)
        {
            var host = WebHelpers.getHostPartAndSchema(resource);
            return OAuthData.getRefreshTokenInternal(host, sso);
        }

        /// <summary>
        /// Copies the SSO refresh token stored for one host to the client-wide keys and, if given,
        /// to a second host. An empty target becomes null, and only the client-wide and endpoint
        /// keys are written.
        /// </summary>
        public static void setSsoRefreshToken(string from, string to)
        {
            Log.Debug("MSGraphAuth.setSsoRefreshToken: resource: {0}.", from);
            if (from.isEmpty()) return;
            var hostFrom = WebHelpers.getHostPartAndSchema(from);
            var hostTo = to.isEmpty() ? null : WebHelpers.getHostPartAndSchema(to);
            OAuthData.setSsoRefreshTokenInternal(hostFrom, hostTo);
        }

        /// <summary>
        /// Restores base64 padding removed in JWT segments: a 10-character string has 10 % 4 = 2,
        /// so two '=' are appended, and an 11-character string gets one.
        /// </summary>
        private static string roundBase64String(string b64)
        {
            var i = b64.Length % 4;
            return i == 0 ? b64 : new StringBuilder(b64).Append('=', 4 - i).ToString();
        }

        private static AzureApplicationInfo getAzureApplication(object resource)
        {
            return AzureApplicationInfo.getAzureApplication(resource.ToString());
        }

        /// <summary>
        /// Success is judged by re-running requiresAuthenticationRefresh, which reads the entry
        /// just cached, so a token response without a usable access token reports false.
        /// </summary>
        private static bool refreshAuthenticationInfo(string host, string accessCode, string codeVerifier, bool sso)
        {
            Log.Debug("MSGraphAuth.refreshAuthenticationInfo for host: {0}", host);
            OAuthData.setTokensInfo(host, getNewTokens(accessCode, codeVerifier, host), sso);
            var ret = !requiresAuthenticationRefresh(host, sso);
            return ret;
        }

        private static bool refreshAuthenticationInfoFromCredentials(string host, string usr, string pwd, bool sso)
        {
            Log.Debug("MSGraphAuth.refreshAuthenticationInfo for host: {0} and user {1}", host, usr);
            OAuthData.setTokensInfo(host, getNewTokensWithUserCredentials(host, usr, pwd), sso);
            var ret = !requiresAuthenticationRefresh(host, sso);
            return ret;
        }

        /// <summary>
        /// Accepts the code only when the state in the redirect URL equals the state in the
        /// authorize URL. A mismatch or an unparsable URL is logged and returns null.
        /// </summary>
        private static string getAccessCode(string accessData, string accessUrl)
        {
            Log.Debug("MSGraphAuth.checkStateAndGetAccessCode: Access data: {0}. Access Url: {1}", accessData, accessUrl);

            try
            {
                var accessQuery = HttpUtility.ParseQueryString(new Uri(accessData).Query);
                var tenantQuery = HttpUtility.ParseQueryString(new Uri(accessUrl).Query);
                if (accessQuery["state"] == tenantQuery["state"])
                    return accessQuery["code"];
                Log.Error("MSGraphAuth.checkStateAndGetAccessCode failed due to different status. Access data: {0}. Access url: {1}.",
                    accessData, accessUrl);
            }
            catch(Exception e)
            {
                Log.Error(e, "MSGraphAuth.checkStateAndGetAccessCode failed. Access data: {0}. Access url: {1}.", accessData, accessUrl);
            }

            return null;
        }

        /// <summary>
        /// Appends the v2 or v1 token path to the login URL, following the same flag that chooses
        /// GraphScopes.
        /// </summary>
        public static string getOAuthV2TokenEndpoint(string endpoint)
        {
            bool isNewAPIAv = Office365Configuration.Office365GraphUseNewScope.isTrue();
            return endpoint + (isNewAPIAv ? OAuthTokenV2 : OAuthToken);
        }

        /// <summary>
        /// Posts the form-encoded data to the token endpoint of the client's login URL and returns
        /// the raw response text.
        /// </summary>
        private static string getOAuthTokensWithWebRequest(Guid clientId, UriQueryBuilder data, bool rethrow)
        {
            var azureApp = getAzureApplication(clientId);
            var authority = azureApp.LoginUrl;
            var request = Connectivity.CreateRequest(getOAuthV2TokenEndpoint(authority), WebRequestMethods.Http.Post);
            try
            {
                var ret = WebHelpers.GetResponseText(WebHelpers.SetFormBody(request, data.ToString()));
                Log.Debug("Graph endpoint {0} succeeded", request.RequestUri);
                return ret;
            }
            catch (WebException e)
            {
                // With rethrow set, every WebException reaches the caller. Otherwise the response
                // body is logged, and only a 407 proxy failure is rethrown.
                if (rethrow) throw;
                var response = e.Response as HttpWebResponse;
                Log.TrackError(request.RequestUri.ToString(), e, "@MSGraphAuth.getOAuthTokensWithWebRequest failed. Response: {0}",
                    response != null ? WebHelpers.GetResponseText(response) : "No response");
                if (e.getStatusCode() == HttpStatusCode.ProxyAuthenticationRequired) throw;
            }

            // An empty string signals failure to callers; setTokensInfo then gets no JSON.
            return string.Empty;
        }

        private static string refreshAccessToken(string refreshToken, string host)
        {
            Log.Debug("MSGraphAuth: refreshing access token for host: {0}", host);
            var clientId = getClientId(host);
            var data = new UriQueryBuilder(string.Empty, string.Empty)
                .addQueryParam(OAuthParams.ClientId, clientId.ToString())
                .addQueryParam(OAuthParams.GrantType, OAuthParams.RefreshToken)
                .addQueryParam(OAuthParams.RefreshToken, refreshToken);

            // Refresh failures are not rethrown, so getAccessToken sees an empty result rather
            // than an exception.
            return getOAuthTokensWithWebRequest((Guid) clientId, data, false);
        }

        /// <summary>
        /// Redeems the authorization code. codeVerifier must be the one whose challenge went into
        /// getAccessCodeUrl, and the redirect URL must match the one sent there.
        /// </summary>
        private static string getNewTokens(string code, string codeVerifier, string host)
        {
            Log.Debug("MSGraphAuth: getting now token for host: {0}", host);
            var clientId = getClientId(host);
            var data = new UriQueryBuilder(string.Empty, string.Empty)
                .addQueryParam(OAuthParams.ClientId, clientId.ToString())
                .addQueryParam(OAuthParams.Code, code)
                .addQueryParam(OAuthParams.CodeVerifier, codeVerifier)
                .addQueryParam(OAuthParams.Scope, MiscExts.join(GraphScopes, " "))
                .addQueryParam(OAuthParams.GrantType, OAuthParams.AuthorizationCode)
                .addQueryParam(OAuthParams.RedirectUri, getRedirectUrl());

            // Rethrows, so refreshAuthentication callers receive the WebException.
            return getOAuthTokensWithWebRequest((Guid) clientId, data, true);
        }

        private static string getNewTokensWithUserCredentials(string host, string usr, string pwd)
        {
            Log.Debug("MSGraphAuth.getNewTokensWithUserCredentials: get token for user: {0}", usr);
            var clientId = getClientId(host);
            var data = new UriQueryBuilder(string.Empty, string.Empty)
                .addQueryParam(OAuthParams.ClientId, clientId.ToString())
                .addQueryParam(OAuthParams.Scope, MiscExts.join(GraphScopes, " "))
                .addQueryParam(OAuthParams.GrantType, OAuthParams.Password)
                .addQueryParam(OAuthParams.Username, usr)
                .addQueryParam(OAuthParams.Password, pwd);

            // Do not rethrow any errors
            return getOAuthTokensWithWebRequest((Guid)clientId, data, false);
        }

        /// <summary>
        /// Token state per host, kept in two places: an in-memory cache and persisted entries in
        /// Office365GraphInfo. The persisted entries are keyed by host and client id, plus
        /// client-wide and Graph-endpoint keys when SSO is used.
        /// </summary>
        private static class OAuthData
        {
            /// <summary>
            /// Marker written into persisted entries on clear. Lookups treat it like a missing
            /// value.
            /// </summary>
            private const string NoToken = "NoToken";

            private const string ExpiresIn = "expires_in";

            /// <summary>
            /// Per-host OAuthInfo cache, keyed by scheme and host. Synchronized for single
            /// operations; getRefreshTokenInternal locks SyncRoot for its read-then-write.
            /// </summary>
            private static readonly Hashtable data = Hashtable.Synchronized(new Hashtable(5));

            /// <summary>
            /// Parses a token response and stores its tokens. JSON that cannot be read clears the
            /// host instead, so a failed request also wipes its stored state.
            /// </summary>
            internal static void setTokensInfo(string host, string value, bool sso)
            {
                var json = ExtJson.readJson(value);
                if (json != null)
                {
                    Log.Debug("MSGraphAuth.OAuthData.setTokensInfo: host: {0} sso: {1}", host, sso);
                    try
                    {
                        var refreshToken = ExtJson.getString(json, OAuthParams.RefreshToken);
                        var accessToken = ExtJson.getString(json, OAuthParams.AccessToken);
                        // expires_in is read whether the response carries it as a string or as a
                        // number.
                        long expiresIn = ExtJson.getString(json, ExpiresIn) != null? ExtJson.getString(json, ExpiresIn).InvParseLong() : ExtJson.getLong(json, ExpiresIn);
                        // Stored in UTC so getCachedAccessToken can compare it with
                        // DateTime.UtcNow; for example, expires_in 3600 means one hour from now.
                        var expiration = DateTime.Now.ToUniversalTime().AddSeconds(expiresIn);
                        var encrypted = CryptoUtils.functon23(refreshToken);

                        // The cache entry is replaced before persisting, so it remains even if a
                        // later write throws.
                        data[host] = new OAuthInfo
                        {
                            RefreshToken = refreshToken,
                            AccessToken = accessToken,
                            AccessTokenExpiration = expiration,
                            EncryptedToken = encrypted
                        };
                        var clientId = getClientId(host);
                        Office365Configuration.Office365GraphInfo.setProperty(host, clientId.ToString(), encrypted);
                        // With SSO, the same value is also stored under the client-wide key and
                        // the client's Graph endpoint, where SSO lookups and setSsoRefreshToken
                        // read it.
                        if (sso)
                        {
                            Office365Configuration.Office365GraphInfo.setProperty(clientId.ToString(), encrypted);
                            var endpoint = getMSGraphEndpoint(clientId);
                            Office365Configuration.Office365GraphInfo.setProperty(endpoint, clientId.ToString(), encrypted);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "MSGraphAuth.OAuthData.setTokensInfo failed.");
                    }
                }
                else clear(host, sso);
            }

            /// <summary>
            /// Reads the refresh token for hostFrom with SSO fallback and persists the value
            /// returned by functon23 to the client-wide key, to the endpoint key unless it is
            /// hostFrom itself, and to hostTo if given.
            /// </summary>
            internal static void setSsoRefreshTokenInternal(string hostFrom, string hostTo)
            {
                var tk = getRefreshTokenInternal(hostFrom, true);
                if (tk.NotEmpty() && tk != NoToken)
                {
                    Log.Debug("MSGraphAuth.OAuthData.setSsoRefreshToken: token found for {0}. Copying to {1}", hostFrom, hostTo);
                    var encrypted = CryptoUtils.functon23(tk);
                    var clientId = getClientId(hostFrom);
                    Office365Configuration.Office365GraphInfo.setProperty(clientId.ToString(), encrypted);
                    var endpoint = getMSGraphEndpoint(clientId);
                    if (!endpoint.Equals(hostFrom))
                        Office365Configuration.Office365GraphInfo.setProperty(endpoint, clientId.ToString(), encrypted);
                    if (hostTo.NotEmpty())
                        Office365Configuration.Office365GraphInfo.setProperty(hostTo, clientId.ToString(), encrypted);
                }
                else
                {
                    Log.Debug("MSGraphAuth.OAuthData.setSsoRefreshToken: token not found for {0}.", hostFrom);
                }
            }

            /// <summary>
            /// noTest returns the cached access token without checking expiry. Otherwise only a
            /// token whose expiration is still in the future is returned.
            /// </summary>
            internal static string getCachedAccessToken(string host, bool noTest)
            {
                var info = data[host] as OAuthInfo;
                if (noTest && info != null) return info.AccessToken;
                return info != null && info.AccessTokenExpiration > DateTime.UtcNow ? info.AccessToken : null;
            }

            /// <summary>
            /// Returns the refresh token from persisted configuration. With SSO, a missing or
            /// cleared host entry falls back to the client-wide key. Returns null when nothing
            /// usable is stored.
            /// </summary>
            internal static string getRefreshTokenInternal(string host, bool sso)
            {
                var id = getClientId(host);
                var hostTk = Office365Configuration.Office365GraphInfo.getProperty(host, id.ToString());
                if (sso && (hostTk.isEmpty() || hostTk == NoToken))
                    hostTk = Office365Configuration.Office365GraphInfo.getProperty(id.ToString()); 
                if (hostTk.NotEmpty() && hostTk != NoToken)
                    lock (data.SyncRoot)
                    {
                        var info = data[host] as OAuthInfo;
                        // Reuses the cached refresh token while the persisted value is unchanged,
                        // avoiding the functon24 call.
                        if (info != null && hostTk == info.EncryptedToken)
                            return info.RefreshToken;
                        // A changed persisted value replaces the cache entry with one that has no
                        // access token. Its default expiration is already past, so the next
                        // getAccessToken call refreshes.
                        info = new OAuthInfo
                        {
                            RefreshToken = CryptoUtils.functon24(hostTk),
                            EncryptedToken = hostTk
                        };
                        data[host] = info;
                        return info.RefreshToken;
                    }
                return null;
            }

            /// <summary>
            /// Clears every host mapped to the same client id. SSO markers are written only for the
            /// Graph endpoint; the other hosts are cleared without SSO.
            /// </summary>
            internal static void clear(Guid clientId)
            {
                clear(getMSGraphEndpoint(clientId), true);
                var tenant = getAzureApplication(clientId);
                foreach (var key in Office365Configuration.Office365GraphInfo.getSubKeys())
                    if (tenant.ClientId == getAzureApplication(key).ClientId)
                        clear(key, false);
            }

            /// <summary>
            /// Drops the cached tokens and overwrites persisted entries with NoToken rather than
            /// deleting them. With SSO, the client-wide key and the endpoint are cleared as well.
            /// Always returns true.
            /// </summary>
            internal static bool clear(string host, bool sso)
            {
                data.Remove(host);
                var clientId = getClientId(host);
                Office365Configuration.Office365GraphInfo.setProperty(host, clientId.ToString(), NoToken);
                if (sso)
                {
                    Office365Configuration.Office365GraphInfo.setProperty(clientId.ToString(), NoToken);
                    var endpoint = getMSGraphEndpoint(clientId);
                    if (!endpoint.Equals(host))
                    {
                        data.Remove(endpoint);
                        Office365Configuration.Office365GraphInfo.setProperty(endpoint, clientId.ToString(), NoToken);
                    }
                }
                return true;
            }

            /// <summary>
            /// Cached token state for one host. EncryptedToken is the persisted form and tells
            /// getRefreshTokenInternal whether RefreshToken is current.
            /// </summary>
            private class OAuthInfo
            {
                internal string RefreshToken;
                internal string AccessToken;
                internal DateTime AccessTokenExpiration;
                internal string EncryptedToken;
            }
        }

        /// <summary>
        /// Error and sub-error strings that can appear in OAuth error responses.
        /// </summary>
        public static class OAuthErrorCodes
        {
            public const string InvalidGrant = "invalid_grant";

            public const string InteractionRequired = "interaction_required";

            public const string LoginRequired = "login_required";

            public const string AccessDeined = "access_denied";

            public const string CancelSubCode = "cancel";
        }

        /// <summary>
        /// Names and values of OAuth request and response parameters used by the URL and form
        /// builders above.
        /// </summary>
        public static class OAuthParams
        {
            public const string AccessToken = "access_token";

            public const string AuthorizationCode = "authorization_code";

            public const string ClientId = "client_id";

            public const string Code = "code";

            public const string CodeChallenge = "code_challenge";

            public const string CodeChallengeMethod = "code_challenge_method";

            /// <summary>
            /// Value sent as code_challenge_method, matching the challenge from PKCEGenerator.
            /// </summary>
            public const string Sha256 = "S256";

            public const string CodeVerifier = "code_verifier";

            public const string Scope = "scope";

            public const string GrantType = "grant_type";

            public const string InstanceAware = "instance_aware";

            public const string LoginHint = "login_hint";

            public const string Password = "password";

            public const string Prompt = "prompt";

            public const string PromptAdminConsent = "admin_consent";

            public const string PromptConsent = "consent";

            public const string PromptLogin = "login";

            public const string PromptNone = "none";

            public const string PromptSelectAccount = "select_account";

            public const string RedirectUri = "redirect_uri";

            public const string RefreshToken = "refresh_token";

            public const string ResponseType = "response_type";

            public const string Resource = "resource";

            public const string State = "state";

            public const string Username = "username";
        }
    }
}
