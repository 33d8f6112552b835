/*
 * Runs browser-based sign-in for a site and manages the WinINet cookies that go with it.
 * refreshAccess builds the authorization URL on the AuthenticationContext, then shows either an
 * SWT BrowserDialogEx through _runningBrowser or a dialog from the UI bridge, and hands the
 * captured redirect to MicrosoftGraphAuthentication. useSwtBrowser chooses between those two
 * paths, and refreshAccess and refreshCookies both hold the OAuthHelper class monitor while they
 * run. The cookie helpers expire or set cookies once per domain suffix, path prefix and URL
 * prefix. The static constructor builds the logger, the KMSI-postpone list and the dialog manager,
 * and on first run expires cookies for every Azure application login URL.
 */
using com.daltedor.common.messages;
using com.daltedor.common.win32;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using ikvm.@internal;
using java.lang;
using java.net;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.browser;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using List = java.util.List;

namespace com.daltedor.common
{
	public partial class OAuthHelper : Object
	{
		/// <summary>
		/// Assigned first in the static constructor, because later steps there can log; most
		/// methods check isLoggable(FINE) before building a message.
		/// </summary>
		private static global::java.util.logging.Logger LOG;

		private const int DefaultNetTimeout = 1000;

		/// <summary>
		/// PromptNone and PromptLogin are query fragments that TargetLocationListener swaps when
		/// the login page reports interaction_required.
		/// </summary>
		private const string PromptLogin = "&prompt=login";

		private const string PromptNone = "&prompt=none";

		/// <summary>
		/// Compared case-insensitively with the UseModernAuthentication setting in
		/// useModernAuthDialog, and also used there as that setting's default.
		/// </summary>
		private const string AlwaysValue = "always";

		/// <summary>
		/// Set by the static constructor and changeable through setSsoFeaturesEnabled;
		/// refreshAccess only refreshes unasked while it is true.
		/// </summary>
		private static global::System.Boolean _ssoFeaturesEnabled;

		/// <summary>
		/// Fetched lazily by getAuthenticationDialogBridge; while it stays null, each call asks
		/// JUIUtil again.
		/// </summary>
		private static IAuthenticationDialogBridge dialogBridge;

		/// <summary>
		/// Site URLs kept without duplicates; both refreshAccess (add-cloud success) and
		/// addPostponeKMSI check contains before they add.
		/// </summary>
		private static List _postponeKMSI;

		/// <summary>
		/// Configuration key read with a default of true; the static constructor sets it to "false"
		/// before it expires the login cookies.
		/// </summary>
		private const string RemoveLoginCookiesOnFirstRun = "remove-login-cookies-on-first-run";

		/// <summary>
		/// The six-element argument arrays passed to execute follow BrowserDialogEx's constructor
		/// parameters after the shell: target, redirect, cookies URL, logout URL, title,
		/// fromAddCloud.
		/// </summary>
		private static SingletonDialogManager _runningBrowser;

		private const string FedAuth = "FedAuth";

		private const string SPOIDCRL = "SPOIDCRL";

		/// <summary>
		/// Runs two passes: it reads with flags 0 and expires those cookies without HttpOnly, then
		/// reads with flags 8192 and expires them with HttpOnly. Each pass logs the names from the
		/// list it read before removal.
		/// </summary>
		public static void removeWininetCookies(global::System.String url)
		{
			LOG.fine("OAuthHelper: removing cookies");
			// Never null, because an empty cookie header comes back as an empty ArrayList.
			global::java.util.List winInetCookies = getWinInetCookies(url, 0);
			removeWininetCookies(url, winInetCookies, false);
			if (LOG.isLoggable(global::java.util.logging.Level.FINE) && winInetCookies != null && winInetCookies.size() != 0)
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(new global::java.lang.StringBuilder().append("BrowserCookies: removing cookies for url:").append(url)
					.toString());
				global::java.util.Iterator iterator = winInetCookies.iterator();
				while (iterator.hasNext())
				{
					global::com.daltedor.contentlibrary.KeyValue keyValue = (global::com.daltedor.contentlibrary.KeyValue)(object)iterator.next();
					stringBuilder.append(JTextUtil.NewLine);
					stringBuilder.append(keyValue.key);
				}
				LOG.fine(stringBuilder.toString());
			}
			winInetCookies = getWinInetCookies(url, 8192);
			removeWininetCookies(url, winInetCookies, true);
			if (LOG.isLoggable(global::java.util.logging.Level.FINE) && winInetCookies != null && winInetCookies.size() != 0)
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder().append(new global::java.lang.StringBuilder().append("BrowserCookies: removing http cookies for url:").append(url)
					.toString());
				global::java.util.Iterator iterator = winInetCookies.iterator();
				while (iterator.hasNext())
				{
					global::com.daltedor.contentlibrary.KeyValue keyValue = (global::com.daltedor.contentlibrary.KeyValue)(object)iterator.next();
					stringBuilder.append(JTextUtil.NewLine);
					stringBuilder.append(keyValue.key);
				}
				LOG.fine(stringBuilder.toString());
			}
			LOG.fine("OAuthHelper: end removing cookies");
		}

		/// <summary>
		/// Returns null when JUIUtil has no bridge registered; useSwtBrowser then returns true, so
		/// callers take the SWT path.
		/// </summary>
		public static IAuthenticationDialogBridge getAuthenticationDialogBridge()
		{
			if (dialogBridge == null)
			{
				dialogBridge = (IAuthenticationDialogBridge)JUIUtil.getBridge((global::java.lang.Class)ClassLiteral<IAuthenticationDialogBridge>.Value);
			}
			return dialogBridge;
		}

		/// <summary>
		/// Returns false only when the UseSwtBrowser setting is not true and a bridge exists, so a
		/// missing bridge forces the SWT browser.
		/// </summary>
		public static global::System.Boolean useSwtBrowser()
		{
			if (!((BaseConfigurationElement)BrowserAuthenticationConfiguration.UseSwtBrowser).isTrue() && getAuthenticationDialogBridge() != null)
			{
				return false;
			}
			return true;
		}

		public static global::System.Boolean ssoFeaturesEnabled()
		{
			return _ssoFeaturesEnabled;
		}

		/// <summary>
		/// On the SWT path the dialog runs with a timeout of 5000. When ctx.ShouldLogout is set, a
		/// first dialog gets LogoutUrl as both target and logout URL; the listener closes it once
		/// that page loads, and the login dialog then runs with Timeout 0.
		/// </summary>
		private static global::System.Boolean refreshAccessSWT(AuthenticationContext ctx, SiteWebProxyData proxyServer)
		{
			try
			{
				ctx.Timeout = 5000;
				if (ctx.ShouldLogout)
				{
					_runningBrowser.execute(ctx.Timeout, null, new object[] { ctx.LogoutUrl, "", "", ctx.LogoutUrl, ctx.Title, global::java.lang.Boolean.valueOf(false) });
					ctx.Timeout = 0;
				}
				// The response is the location the listener captured, such as the redirect URL
				// carrying code=. It is null or empty if the dialog closed without a match.
				global::System.String response = ((BrowserDialogEx)_runningBrowser.execute(ctx.Timeout, null, new object[] { ctx.LoginUrl, ctx.RedirectUrl, ctx.SiteUrl, "", ctx.Title, global::java.lang.Boolean.valueOf(ctx.FromAddCloud) })).getResponse();
				// The code is exchanged through the site's proxy settings. The return value
				// reports whether that exchange succeeded.
				if (JTextUtil.notEmpty(response))
				{
					// The outcome comes from the runnable's _succeeded field, which stays false if
					// run never executes inside retryWithProxy.
					RefreshAuthenticationRunnable runnable = new RefreshAuthenticationRunnable(ctx, response);
					WebProxySettings.retryWithProxy(proxyServer, (Shell)null, (RunnableWithResult)runnable);
					return runnable._succeeded;
				}
				else
				{
					// In this branch the response is empty, so the final return gives false.
					LOG.severe(JTextUtil.format("OAuthHelper.refreshAccessSWT: oaData for {0} is empty", new object[] { ctx.SiteUrl }));
				}
				return JTextUtil.notEmpty(response);
			}
			catch (global::System.Exception exception)
			{
				// Exceptions from the dialog, the proxy retry or the token exchange all end here
				// and give false.
				LOG.log(global::java.util.logging.Level.SEVERE, "OAuthHelper.refreshAccessSWT failed.", exception);
				return false;
			}
		}

		/// <summary>
		/// The bridge path uses a timeout of 1000 and reports success through ctx.Status, which
		/// openOAuthDialog reads back.
		/// </summary>
		private static global::System.Boolean refreshAccessNET(AuthenticationContext ctx)
		{
			try
			{
				ctx.Timeout = 1000;
				return openOAuthDialog(ctx);
			}
			catch (global::System.Exception exception)
			{
				LOG.log(global::java.util.logging.Level.SEVERE, "OAuthHelper.refreshAccessNET failed.", exception);
				return false;
			}
		}

		/// <summary>
		/// The bridge dialog writes its outcome into ctx, so Status is read only after the call
		/// returns. A null bridge ends in the catch and gives false.
		/// </summary>
		private static global::System.Boolean openOAuthDialog(AuthenticationContext ctx)
		{
			try
			{
				getAuthenticationDialogBridge().openAuthenticationDialog(ctx);
				return ctx.Status;
			}
			catch (global::System.Exception exception)
			{
				LOG.log(global::java.util.logging.Level.SEVERE, "OAuthHelper.openOAuthDialog failed.", exception);
				return false;
			}
		}

		/// <summary>
		/// Opens the SWT dialog with the site URL as target, redirect and cookies URL and with no
		/// logout. For a site URL that is not an Azure login URL, the listener accepts the first
		/// location that starts with it and is not a login page.
		/// </summary>
		private static global::System.Boolean refreshCookiesSWT(AuthenticationContext ctx)
		{
			global::System.String response = ((BrowserDialogEx)_runningBrowser.execute(5000L, null, new object[] { ctx.SiteUrl, ctx.SiteUrl, ctx.SiteUrl, "", ctx.Title, global::java.lang.Boolean.valueOf(ctx.FromAddCloud) })).getResponse();
			if (LOG.isLoggable(global::java.util.logging.Level.FINE))
			{
				LOG.fine(JTextUtil.format("OAuthHelper.refreshCookiesSWT: return value for {0} is {1}.", new object[] { ctx.SiteUrl, (response != null) ? response : "null" }));
			}
			return JTextUtil.notEmpty(response);
		}

		/// <summary>
		/// Skips the dialog when ctx already reports success and holds cookies. Otherwise it clears
		/// LoginUrl and opens the bridge dialog with a timeout of 1000.
		/// </summary>
		private static global::System.Boolean refreshCookiesNET(AuthenticationContext ctx)
		{
			if (ctx.Status && JTextUtil.notEmpty(ctx.Cookies))
			{
				return ctx.Status;
			}
			ctx.LoginUrl = "";
			ctx.Timeout = 1000;
			return openOAuthDialog(ctx);
		}

		public static global::java.util.List getWinInetCookies(global::System.String url, int flags)
		{
			LOG.fine("OAuthHelper: start getting cookies");
			// Reads from the bridge only when the modern-auth dialog applies and SWT is not used;
			// then flags is ignored. In every other case it reads from WinINet with flags.
			global::System.String cookieHeader = ((!useModernAuthDialog(url) || useSwtBrowser()) ? Shell32Wrapper.InternetGetCookieEx(url, (string)null, flags) : getAuthenticationDialogBridge().getCookies(url));
			if (JTextUtil.IsNullOrEmpty(cookieHeader))
			{
				LOG.fine("OAuthHelper: end get cookies - no cookies found");
				return new ArrayList();
			}
			return JWebUtil.parseCookies(cookieHeader);
		}

		public static void setCookie(global::System.String url, global::System.String cookie, global::System.String cookieName)
		{
			global::System.Int32 end = url.Length;
			while (end > 8)
			{
				global::System.String prefix = url.Substring(0, end);
				// Removes a leading "name=" so only the value is passed along with cookieName. For
				// example "FedAuth=abc" with name FedAuth becomes "abc". A null name leaves the
				// text whole.
				if (cookieName != null && cookie.StartsWith(cookieName, global::System.StringComparison.Ordinal))
				{
					cookie = cookie.Substring(cookieName.Length + 1);
				}
				// The numeric result is only logged, so a failure to set at one prefix does not
				// stop the other prefixes.
				global::System.Int32 result = Shell32Wrapper.InternetSetCookieEx(prefix, cookieName, cookie, 8193);
				if (LOG.isLoggable(global::java.util.logging.Level.FINE))
				{
					LOG.fine(new global::java.lang.StringBuilder().append("OAuthHelper: InternetSetCookieEx has returned:").append(result)
						.toString());
				}
				// LastIndexOf searches back from end - 1, so the character at end is skipped. A
				// result of -1 also ends the loop.
				end = url.LastIndexOf('/', end - 1);
			}
		}

		/// <summary>
		/// Returns true for an Office 365 URL when UseModernAuthentication is true (unset counts as
		/// true). Otherwise it returns true only if the setting equals "always"; an unset value
		/// defaults to "always" unless SWT is used or the bridge declares LoginSupports365Only.
		/// </summary>
		public static global::System.Boolean useModernAuthDialog(global::System.String url)
		{
			// The bridge is cast only when useSwtBrowser is false, which happens only when a
			// bridge exists, so the call has a non-null target.
			global::System.Boolean supports365Only = useSwtBrowser() || ((IPropertiesBase)getAuthenticationDialogBridge()).isTrue("IAuthenticationDialogBridge.LoginSupports365Only");
			if (Office365AuthHelpers.isOffice365Url(url) && ((BaseConfigurationElement)BrowserAuthenticationConfiguration.UseModernAuthentication).isTrue(true))
			{
				return true;
			}
			return global::System.String.Equals(AlwaysValue, ((BaseConfigurationElement)BrowserAuthenticationConfiguration.UseModernAuthentication).getValue(supports365Only ? null : AlwaysValue), global::System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns the index of the first character from key found at or after start outside double
		/// quotes, and stores the matched character in delim[0]. Returns -1 if there is none. Each
		/// '"' toggles the quote state; there is no escape handling.
		/// </summary>
		private static global::System.Int32 skipQuotesIndexOf(global::System.Char[] chars, global::System.Char[] key, global::System.Int32 start, global::System.Char[] delim)
		{
			global::System.Boolean inQuotes = false;
			while (start < chars.Length)
			{
				global::System.Char c = chars[start];
				if (!inQuotes && checkDelimiter(c, key, delim))
				{
					return start;
				}
				if (c == '"')
				{
					inQuotes = !inQuotes;
				}
				start++;
			}
			return -1;
		}

		/// <summary>
		/// Single-character form with the same quote rule; getCookieNames uses it to skip a
		/// cookie's value up to the next unquoted ';'.
		/// </summary>
		private static global::System.Int32 skipQuotesIndexOf(global::System.Char[] chars, global::System.Char key, global::System.Int32 start)
		{
			global::System.Boolean inQuotes = false;
			while (start < chars.Length)
			{
				global::System.Char c = chars[start];
				if (!inQuotes && c == key)
				{
					return start;
				}
				if (c == '"')
				{
					inQuotes = !inQuotes;
				}
				start++;
			}
			return -1;
		}

		/// <summary>
		/// delim acts as an out-parameter, so the caller can tell whether '=' or ';' ended a token.
		/// </summary>
		private static global::System.Boolean checkDelimiter(global::System.Char c, global::System.Char[] key, global::System.Char[] delim)
		{
			foreach (global::System.Char c2 in key)
			{
				if (c == c2)
				{
					delim[0] = c2;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Expires each cookie for every domain from getDomains and every path prefix. For path
		/// "/a/b" the inner loop uses "/a/b", "/a" and then "/", where Max turns index 0 into 1. An
		/// empty path gives only "/".
		/// </summary>
		private static void removeWininetCookies(global::System.String url, List cookies, global::System.Boolean httpOnly)
		{
			global::System.String[] domains = getDomains(url);
			global::System.String path = getURLPath(url);
			Iterator iterator = cookies.iterator();
			while (iterator.hasNext())
			{
				global::com.daltedor.contentlibrary.KeyValue keyValue = (global::com.daltedor.contentlibrary.KeyValue)(object)iterator.next();
				foreach (global::System.String domain in domains)
				{
					global::System.String subPath = new global::java.lang.StringBuilder().append(path).append("/")
						.toString();
					while (true)
					{
						global::System.Int32 slash = subPath.LastIndexOf('/', subPath.Length - 1);
						// Math.Max keeps the root as "/" instead of an empty string when the last
						// slash is at index 0.
						subPath = subPath.Substring(0, global::System.Math.Max(slash, 1));
						removeWininetCookie(url, keyValue, domain, subPath, httpOnly);
						if (slash <= 0)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists "" for a host-only cookie, then dot-prefixed suffixes from the top-level label
		/// inward. "sub.example.com" gives "", ".com", ".example.com", ".sub.example.com". A URL
		/// that fails to parse, or has no host, gives only "".
		/// </summary>
		private static global::System.String[] getDomains(global::System.String url)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.add("");
			try
			{
				global::System.String host = new URI(url).getHost();
				if (host != null)
				{
					global::System.String[] labels = global::java.lang.String.instancehelper_split(host, "\\.");
					global::System.String suffix = "";
					for (global::System.Int32 i = labels.Length - 1; i >= 0; i += -1)
					{
						suffix = new global::java.lang.StringBuilder().append(".").append(labels[i])
							.append(suffix)
							.toString();
						arrayList.add(suffix);
					}
				}
			}
			catch (URISyntaxException)
			{
			}
			return (global::System.String[])arrayList.toArray(new global::System.String[0]);
		}

		private static global::System.String getURLPath(global::System.String url)
		{
			try
			{
				// Any parse failure falls back to "/", so the cookie is still expired at the root.
				return new URI(url).getPath();
			}
			catch (global::System.Exception)
			{
			}
			return "/";
		}

		private static void removeWininetCookie(global::System.String url, KeyValue cookie, global::System.String domain, global::System.String path, global::System.Boolean httpOnly)
		{
			if (LOG.isLoggable(global::java.util.logging.Level.FINE))
			{
				LOG.fine(JTextUtil.format("OAuthHelper: removeWininetCookie. Url: '{0}', Domain: '{1}', Path: {2} ", new object[] { url, domain, path }));
			}
			// setCookie gets a null name, so the header is sent whole and no name prefix is
			// removed.
			global::System.String text = buildExpiredCookieHeader(cookie, domain, path, httpOnly);
			setCookie(url, text, null);
		}

		/// <summary>
		/// Builds a header dated in the past so the cookie expires. For example: value + "; expires
		/// = Sat,01-Jan-2000 00:00:00 GMT; Domain=.example.com; path=/a; Secure; HttpOnly". The
		/// Domain part is left out for an empty domain, and HttpOnly is added only when asked.
		/// </summary>
		private static global::System.String buildExpiredCookieHeader(KeyValue cookie, global::System.String domain, global::System.String path, global::System.Boolean httpOnly)
		{
			StringBuffer stringBuffer = new StringBuffer(cookie.value);
			stringBuffer.append("; expires = Sat,01-Jan-2000 00:00:00 GMT");
			if (JTextUtil.notEmpty(domain))
			{
				stringBuffer.append("; Domain=").append(domain);
			}
			stringBuffer.append(JTextUtil.format("; path={0}; Secure", new object[] { path }));
			if (httpOnly)
			{
				stringBuffer.append((global::System.String)"; HttpOnly");
			}
			return stringBuffer.toString();
		}

		public static void setSsoFeaturesEnabled(global::System.Boolean val)
		{
			_ssoFeaturesEnabled = val;
		}

		public static void resetAuthentication(global::System.String resource, global::System.Boolean sso)
		{
			MicrosoftGraphAuthentication.resetAuthInfo(resource, sso);
		}

		/// <summary>
		/// Holds the same class monitor as refreshCookies, so only one dialog runs at a time.
		/// Returns false when Graph info is disabled. The dialog opens when refresh is forced, or
		/// when SSO features are on and Graph says the site needs a refresh; in any other case it
		/// returns true.
		/// </summary>
		public static global::System.Boolean refreshAccess(AuthenticationContext ctx, global::System.Boolean refresh)
		{
			global::java.lang.Class obj = ClassLiteral<OAuthHelper>.Value;
			global::System.Threading.Monitor.Enter((object)obj);
			try
			{
				if (((BaseConfigurationElement)Office365Configuration.Office365GraphInfoEnabled).isFalse())
				{
					return false;
				}
				if (refresh || (ssoFeaturesEnabled() && MicrosoftGraphAuthentication.requiresAuthenticationRefresh(ctx.SiteUrl, ctx.SSO)))
				{
					try
					{
						SiteWebProxyData proxyData = WebProxySettings.getProxyData(ctx.SiteUrl);
						var clientId = MicrosoftGraphAuthentication.getClientId(ctx.SiteUrl);
						ctx.RedirectUrl = MicrosoftGraphAuthentication.getRedirectUrl();
						// CodeVerifier is set before ctx is passed to getAccessCodeUrl.
						// RefreshAuthenticationRunnable later sends the same verifier along with
						// the code.
						if (((BaseConfigurationElement)Office365Configuration.Office365GraphUseNewScope).isTrue())
						{
							ctx.CodeVerifier = PKCEGenerator.GenerateCodeVerifier();
						}
						ctx.LoginUrl = MicrosoftGraphAuthentication.getAccessCodeUrl(clientId, ctx);
						ctx.ClientId = clientId.ToString();
						if (ctx.ShouldLogout)
						{
							// LogoutUrl is filled only when a logout is requested, and
							// refreshAccessSWT reads it only in that case.
							ctx.LogoutUrl = MicrosoftGraphAuthentication.getLogoutUrl(clientId);
						}
						if (LOG.isLoggable(global::java.util.logging.Level.FINE))
						{
							LOG.fine(JTextUtil.format("OAuthHelper.refreshAccess: open OAuth dialog for resource: {0}. refresh: {1}. accesscode url: {2}.", new object[] { ctx.SiteUrl, global::java.lang.Boolean.valueOf(refresh), ctx.LoginUrl }));
						}
						global::System.Boolean result = (!useSwtBrowser()) ? refreshAccessNET(ctx) : refreshAccessSWT(ctx, proxyData);
						// Every false result gets this log line, whether the user closed the
						// dialog or the exchange failed.
						if (!result)
						{
							LOG.severe(new global::java.lang.StringBuilder().append("User closed browser auth dialog, context params are: ").append(ctx.ToString())
								.toString());
						}
						else
						{
							// On success with a site URL, it posts OAuthDone. For the add-cloud
							// flow it also records the site in _postponeKMSI and turns KMSI on for
							// it.
							if (JTextUtil.notEmpty(ctx.SiteUrl))
							{
								JDirectMessage.handleCommand(new string[] { "OAuthDone", "AuthenticationDialogHandler" });
								if (ctx.FromAddCloud)
								{
									if (!_postponeKMSI.contains((object)ctx.SiteUrl))
									{
										_postponeKMSI.add(ctx.SiteUrl);
									}
									Office365Configuration.setKMSI(ctx.SiteUrl, true);
									if (LOG.isLoggable(global::java.util.logging.Level.FINE))
									{
										LOG.fine(JTextUtil.format("OAuthHelper.refreshAccess: set KMSI for {0}.", new object[] { ctx.SiteUrl }));
									}
								}
							}
						}
						return result;
					}
					catch (global::System.Exception exception)
					{
						LOG.log(global::java.util.logging.Level.SEVERE, "OAuthHelper.refreshAccess failed.", exception);
						return false;
					}
				}
				else if (LOG.isLoggable(global::java.util.logging.Level.FINE))
				{
					LOG.fine(JTextUtil.format("OAuthHelper.refreshAccess: no refresh required for resource: {0}", new object[] { ctx.SiteUrl }));
				}
				return true;
			}
			finally
			{
				global::System.Threading.Monitor.Exit((object)obj);
			}
		}

		/// <summary>
		/// A null or empty list returns false without a request. Otherwise the result is true only
		/// when the forms fetch with these cookies returns HTTP 200.
		/// </summary>
		public static global::System.Boolean cookiesAreValid(global::System.String formsUrl, global::com.daltedor.utils.WebRequestProvider provider, List cookiesCollection)
		{
			if (cookiesCollection != null && cookiesCollection.size() > 0)
			{
				global::com.daltedor.utils.OfficeFormsResult officeFormsResult = JWebUtil.fetchOfficeFormsResult(provider, formsUrl, JWebUtil.getCookiesArray(cookiesCollection));
				if (officeFormsResult.httpStatus == 200)
				{
					LOG.log(global::java.util.logging.Level.FINE, JTextUtil.format("OAuthHelper.refreshCookies: login to {0} succeeded with cached cookies.", new object[] { formsUrl }));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shares refreshAccess's monitor, uses the same SWT or bridge choice, and turns any
		/// exception into false.
		/// </summary>
		public static global::System.Boolean refreshCookies(AuthenticationContext ctx, global::com.daltedor.utils.WebRequestProvider provider)
		{
			global::java.lang.Class obj = ClassLiteral<OAuthHelper>.Value;
			global::System.Threading.Monitor.Enter((object)obj);
			try
			{
				if (LOG.isLoggable(global::java.util.logging.Level.FINE))
				{
					LOG.fine(JTextUtil.format("OAuthHelper.authenticate: refresh access and cookies for {0}", new object[] { (ctx.SiteUrl != null) ? ctx.SiteUrl : "null" }));
				}
				return (!useSwtBrowser()) ? refreshCookiesNET(ctx) : refreshCookiesSWT(ctx);
			}
			catch (global::System.Exception exception)
			{
				LOG.log(global::java.util.logging.Level.SEVERE, "OAuthHelper.authenticate failed.", exception);
				return false;
			}
			finally
			{
				global::System.Threading.Monitor.Exit((object)obj);
			}
		}

		public static global::System.Boolean postponeKMSI(global::System.String url)
		{
			return _postponeKMSI.contains((object)url);
		}

		public static void addPostponeKMSI(global::System.String url)
		{
			if (!_postponeKMSI.contains((object)url))
			{
				_postponeKMSI.add(url);
			}
		}

		/// <summary>
		/// Uses the same flags as the HttpOnly pass in removeWininetCookies.
		/// </summary>
		public static global::java.util.List getWinInetCookies(global::System.String url)
		{
			return getWinInetCookies(url, 8192);
		}

		/// <summary>
		/// Each parsed cookie is set by name at every URL prefix through setCookie.
		/// </summary>
		public static void setCookies(global::System.String url, global::System.String cookies)
		{
			List list = JWebUtil.parseCookies(cookies);
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.daltedor.contentlibrary.KeyValue keyValue = (global::com.daltedor.contentlibrary.KeyValue)(object)iterator.next();
				setCookie(url, keyValue.value, keyValue.key);
			}
		}

		/// <summary>
		/// Collects trimmed names, meaning text before an unquoted '=' or ';'; after '=' it skips
		/// the value up to the next unquoted ';'. For "a=1; b=\"x;y\"; c" the result is ["a","b"]:
		/// the ';' inside quotes is skipped, and a final token with neither '=' nor ';' is dropped.
		/// </summary>
		public static global::System.String[] getCookieNames(global::System.String cookieHeader)
		{
			ArrayList arrayList = new ArrayList();
			global::System.Int32 start = 0;
			global::System.Char[] chars = cookieHeader.ToCharArray();
			global::System.Char[] delim = new global::System.Char[1];
			for (global::System.Int32 end = -1; end < cookieHeader.Length; start = end + 1)
			{
				end = skipQuotesIndexOf(chars, new global::System.Char[2]
				{
					'=',
					';'
				}, end + 1, delim);
				if (end == -1)
				{
					break;
				}
				arrayList.add(global::java.lang.String.instancehelper_trim(cookieHeader.Substring(start, end - start)));
				// When no ';' follows a value, the header has ended, so the loop stops after
				// adding this name.
				if (delim[0] == '=' && (end = skipQuotesIndexOf(chars, ';', end + 1)) == -1)
				{
					break;
				}
			}
			return (global::System.String[])arrayList.toArray(new global::System.String[0]);
		}

		/// <summary>
		/// Ordinal, case-sensitive prefix test on names such as those from getCookieNames; an empty
		/// array gives false.
		/// </summary>
		public static global::System.Boolean isAuthenticated(global::System.String[] cookies)
		{
			foreach (global::System.String cookie in cookies)
			{
				if (cookie.StartsWith("FedAuth", global::System.StringComparison.Ordinal) || cookie.StartsWith("SPOIDCRL", global::System.StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same prefix test on each KeyValue key; an empty list gives false.
		/// </summary>
		public static global::System.Boolean isAuthenticated(List cookies)
		{
			Iterator iterator = cookies.iterator();
			while (iterator.hasNext())
			{
				global::com.daltedor.contentlibrary.KeyValue keyValue = (global::com.daltedor.contentlibrary.KeyValue)(object)iterator.next();
				if (keyValue.key.StartsWith("FedAuth", global::System.StringComparison.Ordinal) || keyValue.key.StartsWith("SPOIDCRL", global::System.StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}

		static OAuthHelper()
		{
			LOG = global::java.util.logging.Logger.getLogger(ClassLiteral<OAuthHelper>.Value.getName());
			_postponeKMSI = new ArrayList();
			_runningBrowser = new BrowserDialogManager();
			// True unless both Graph info and Microsoft Teams support are enabled.
			_ssoFeaturesEnabled = (!(((BaseConfigurationElement)Office365Configuration.Office365GraphInfoEnabled).isTrue() && ((BaseConfigurationElement)Office365Configuration.SupportMicrosoftTeams).isTrue())) ? true : false;
			if (JTextUtil.isTrue(BrowserConfiguration.config.getProperty(RemoveLoginCookiesOnFirstRun, (global::System.String)null), true))
			{
				// The flag is written as "false" before the removal starts, so a removal that
				// fails partway is not repeated on the next start.
				BrowserConfiguration.config.setProperty(RemoveLoginCookiesOnFirstRun, (global::System.String)null, "false");
				AzureApplicationInfo[] applications = AzureApplicationInfo.getAzureApplicatios();
				foreach (AzureApplicationInfo azureApplicationInfo in applications)
				{
					removeWininetCookies(azureApplicationInfo.LoginUrl);
				}
			}
		}

		public OAuthHelper()
		{
		}

		/// <summary>
		/// Carries the context and the captured redirect location into
		/// WebProxySettings.retryWithProxy. run exchanges them through
		/// MicrosoftGraphAuthentication, using LoginUrl and CodeVerifier, and stores the result
		/// both in _succeeded and in its return value.
		/// </summary>
		internal class RefreshAuthenticationRunnable : Object, RunnableWithResult
		{
			private AuthenticationContext _ctx;

			private global::System.String _oaData;

			internal global::System.Boolean _succeeded;

			internal RefreshAuthenticationRunnable(AuthenticationContext ac, global::System.String str)
			{
				_ctx = ac;
				_oaData = str;
			}

			public virtual object run()
			{
				_succeeded = MicrosoftGraphAuthentication.refreshAuthentication(_ctx.SiteUrl, _oaData, _ctx.LoginUrl, _ctx.CodeVerifier, _ctx.SSO);
				return global::java.lang.Boolean.valueOf(_succeeded);
			}
		}

		/// <summary>
		/// SWT dialog that loads _targetUrl and closes after TargetLocationListener stores an
		/// accepted location in _response.
		/// </summary>
		internal class BrowserDialogEx : BrowserDialog
		{
			/// <summary>Only makes sure the class is initialized before a dialog is built.</summary>
			internal static void prepare()
			{
			}

			/// <summary>
			/// _targetUrl is the first page loaded; the listener loads it again after a logout or
			/// with prompt=login.
			/// </summary>
			internal global::System.String _targetUrl;

			/// <summary>
			/// _cookiesUrl is loaded with the shell hidden after a code is captured; it is also
			/// accepted as a match by targetMatches.
			/// </summary>
			internal global::System.String _cookiesUrl;

			/// <summary>
			/// _logoutUrl is cleared after it is opened once, so the logout redirect happens only
			/// one time per dialog.
			/// </summary>
			internal global::System.String _logoutUrl;

			internal global::System.Boolean _fromAddCloud;

			public BrowserDialogEx(Shell shell, global::System.String targetUrl, global::System.String redirectUrl, global::System.String urlForCookies, global::System.String logoutUrl, global::System.String title, global::System.Boolean fromAddCloud)
				: base(shell, title)
			{
				_alwaysOnTop = true;
				_targetUrl = targetUrl;
				_redirectUrl = redirectUrl;
				_cookiesUrl = urlForCookies;
				_logoutUrl = logoutUrl;
				_redirectUrl = (JTextUtil.notEmpty(_redirectUrl) ? _redirectUrl.Substring(_redirectUrl.IndexOf("://", global::System.StringComparison.Ordinal) + "://".Length) : "");
				_fromAddCloud = fromAddCloud;
				setShellStyle(getShellStyle() | 0x10);
			}

			/// <summary>
			/// Prefix match after normalizing the URL layout, against either the target or the
			/// cookies URL.
			/// </summary>
			private global::System.Boolean targetMatches(global::System.String url)
			{
				url = JFileUtil.normalizeUrlLayouts(url);
				if (url.StartsWith(JFileUtil.normalizeUrlLayouts(_targetUrl), global::System.StringComparison.Ordinal))
				{
					return true;
				}
				if (_cookiesUrl != null && url.StartsWith(JFileUtil.normalizeUrlLayouts(_cookiesUrl), global::System.StringComparison.Ordinal))
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Treats about:blank and the listed sign-in or forms pages as not yet signed in, so
			/// those locations are never accepted as the response.
			/// </summary>
			private global::System.Boolean loginFailed(global::System.String url)
			{
				url = JFileUtil.normalizeUrlLayouts(url);
				if (!url.Equals("about:blank") && !url.Contains("/_forms/default.aspx") && !url.Contains("/_layouts/closeConnection.aspx?loginasanotheruser=true") && !url.Contains("/_layouts/login.aspx") && !url.Contains("/_login/default.aspx"))
				{
					return false;
				}
				return true;
			}

			protected internal override bool isCalledFromAddCloud()
			{
				return _fromAddCloud;
			}

			/// <summary>
			/// The listener is attached before setUrl, so the first navigation already reaches
			/// changed.
			/// </summary>
			protected internal override void createBrowser(global::org.eclipse.swt.widgets.Composite area)
			{
				_browser = new Browser((Composite)area, SWT.NONE);
				((Control)_browser).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				_locListener = new TargetLocationListener(this);
				_browser.addLocationListener((LocationListener)_locListener);
				_browser.setUrl(_targetUrl);
			}

			/// <summary>
			/// Handles each navigation in this order: logout handling for an Azure target,
			/// returning from logout, retrying on interaction_required, capturing a code redirect,
			/// and finally accepting a plain target match.
			/// </summary>
			internal class TargetLocationListener : LocationAdapter
			{
				internal BrowserDialogEx _dialog;

				internal TargetLocationListener(BrowserDialogEx browserDialogEx)
				{
					_dialog = browserDialogEx;
				}

				public override void changed(LocationEvent @event)
				{
					global::System.String location = @event.location;
					if (LOG.isLoggable(global::java.util.logging.Level.FINE))
					{
						LOG.fine(new global::java.lang.StringBuilder().append("OAuthHelper: location is changed to:").append(location)
							.toString());
					}
					if (location == null)
					{
						return;
					}
					// The first time an Azure target page loads with a logout pending, it closes a
					// logout-only dialog (target equals logout URL). Otherwise it goes to the
					// logout URL and clears it, so this branch fires only once.
					if (AzureApplicationInfo.isAzureLoginUrl(_dialog._targetUrl) && location.StartsWith(_dialog._targetUrl, global::System.StringComparison.Ordinal) && JTextUtil.notEmpty(_dialog._logoutUrl))
					{
						if (_dialog._targetUrl.Equals(_dialog._logoutUrl))
						{
							((BrowserDialog)_dialog).close();
						}
						else
						{
							_dialog._browser.setUrl(_dialog._logoutUrl);
							_dialog._logoutUrl = null;
						}
					}
					else
					{
						// Once the logout page has loaded, the original target is opened again.
						if (JTextUtil.notEmpty(_dialog._logoutUrl) && location.StartsWith(_dialog._logoutUrl, global::System.StringComparison.Ordinal))
						{
							_dialog._browser.setUrl(_dialog._targetUrl);
						}
						else
						{
							if (AzureApplicationInfo.isAzureLoginUrl(location) && AzureApplicationInfo.isAzureLoginUrl(_dialog._targetUrl) && location.Contains("interaction_required"))
							{
								// Asks for an interactive sign-in: "...&prompt=none" becomes
								// "...&prompt=login", and a URL without prompt=none gets
								// "&prompt=login" appended.
								global::System.String text = (_dialog._targetUrl.Contains(PromptNone) ? _dialog._targetUrl.Replace(PromptNone, PromptLogin) : _dialog._targetUrl + PromptLogin);
								_dialog._browser.setUrl(text);
								return;
							}
							// A location containing the scheme-less redirect and "code=", or
							// email-connect.html, is kept as the response. When a cookies URL is
							// set, the shell is hidden and that URL is requested before the dialog
							// closes.
							if ((location.Contains(_dialog._redirectUrl) && location.Contains("code=")) || location.Contains("email-connect.html"))
							{
								_dialog._response = location;
								if (JTextUtil.notEmpty(_dialog._cookiesUrl))
								{
									_dialog.getShell().setVisible(false);
									_dialog._browser.setUrl(JFileUtil.removeTrailingSlash(_dialog._cookiesUrl));
								}
								((BrowserDialog)_dialog).close();
								return;
							}
							// Used only for targets that are not Azure login URLs: the first
							// location that matches the target or cookies URL and is not a login
							// page becomes the response.
							if (!AzureApplicationInfo.isAzureLoginUrl(_dialog._targetUrl) && _dialog.targetMatches(location) && !_dialog.loginFailed(location))
							{
								_dialog._response = location;
								((BrowserDialog)_dialog).close();
							}
						}
					}
				}
			}
		}
	}
}
