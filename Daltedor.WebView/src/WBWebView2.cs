/*
 * Hosts a WebView2 browser control behind the IWebBrowser interface, so callers can set a URL,
 * document text, body text, a scripting object, cookies and credentials before the browser core
 * exists. Until the core is ready, each setter keeps its value in a field. getControl creates the
 * control; its HandleCreated handler awaits the shared environment and EnsureCoreWebView2Async,
 * and the initialization handler wires events, applies the stored values in a fixed order and
 * starts the first navigation. Navigation ids are mapped to URIs so that Navigated and
 * DocumentCompleted report the URI each navigation started with. After DOMContentLoaded the page
 * HTML is read back by script into the cached text fields.
 */
using log4net;
using Daltedor.Native;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using com.daltedor.utils;
using com.daltedor.utils.ui;

namespace Daltedor.WebView {
	/// <summary>
	/// Each setter uses the same pattern: if CoreWebView2 exists it applies the value at once,
	/// otherwise it stores it for _webView_CoreWebView2InitializationCompleted.
	/// </summary>
	class WBWebView2 : IWebBrowser {
		private static readonly ILog Log = LogManager.GetLogger(typeof(WBWebView2));

		private WebView2 _webView = null;
		/// <summary>
		/// Filled by NavigationStarting, keyed by NavigationId, and read by DOMContentLoaded and
		/// NavigationCompleted.
		/// </summary>
		private Dictionary<ulong, Uri> _navigations = null;
		private string _url = null;
		private bool _contextMenuEnabled = true;
		private bool _suppressScriptErros = false;
		private object _objectForScripting = null;
		/// <summary>
		/// Id returned by AddScriptToExecuteOnDocumentCreatedAsync. When it is non-null the host
		/// object is installed and InitObvaZoost can remove it.
		/// </summary>
		private string _objectScriptId = null;
		/// <summary>
		/// Set to null whenever a navigation is requested. IsDocumentLoaded tests for non-null, so
		/// it becomes true again only after DOMContentLoaded reads the page back.
		/// </summary>
		private string _documentText = "";
		private string _bodyText = "";
		/// <summary>
		/// Single-slot pending action: a second RunOnInit before initialization replaces the first;
		/// _postInit behaves the same way for cookies.
		/// </summary>
		private MethodInvoker _runOnInit = null;
		private AuthArgs _authArgs = null;
		private Uri _authUri = null;
		private Uri _authSiteUri = null;
		private MethodInvoker _postInit = null;
		private WebView2Factory _factory;

		/// <summary>
		/// ExecuteScriptAsync returns the result JSON-encoded, so a JS string hi comes back as "hi"
		/// with quotes. The empty string is returned if the control is disposed, has no handle, or
		/// the call throws.
		/// </summary>
		private async Task<string> execScript(string script) {
			try {
				if (!_webView.IsDisposed && _webView.IsHandleCreated)
					return await _webView.CoreWebView2.ExecuteScriptAsync(script);
			} catch (Exception ex) {
				Log.Error("Faile running script: " + script, ex);
			}
			return string.Empty;
		}

		private async Task<string> execScriptText(string script) {
			string res = await execScript(script);
			// "null" (JS null or undefined) maps to null, and any result that does not decode to a
			// string ends up as the empty string.
			var objRes = (String.IsNullOrEmpty(res) || res == "null") ? null : res.readJsonText();
			return (objRes as string) ?? string.Empty;
		}

		/// <summary>
		/// Escapes text for a single-quoted JS literal. Backslash goes first so backslashes added
		/// later are not doubled: a'b becomes a\'b. U+2028 and U+2029 are escaped because raw they
		/// can end a literal.
		/// </summary>
		private static string escapeJsString(string s) {
			return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")
				.Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
		}

		public WBWebView2(WebView2Factory factory)
        {
			_factory = factory;
			_navigations = new Dictionary<ulong, Uri>();
			_url = null;
			_contextMenuEnabled = true;
			_suppressScriptErros = false;
			AllowWebBrowserDrop = true;
			_objectForScripting = null;
			_documentText = "";
			_bodyText = "";
			_webView = null;
			_runOnInit = null;
        }

		public bool ScriptErrorsSuppressed { 
			get { return _suppressScriptErros; }
			set {
				// With suppression on, default script dialogs are disabled and ScriptDialogOpening
				// accepts them instead.
				_suppressScriptErros = value;
				if (_webView != null && _webView.CoreWebView2 != null)
					_webView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = !_suppressScriptErros;
			} 
		}

		public string Url {
			get { 
				if (_webView != null && _webView.CoreWebView2 != null) {
					// With a live core the getter reads the real current Source rather than the
					// last value set.
					_url = _webView.Source.ToString();
				}
				return _url; }
			set {
				// Clearing the cached text makes IsDocumentLoaded false until the new page loads.
				// Before initialization only _url is kept, and the init handler navigates to it.
				_documentText = null;
				_bodyText = null;
				_url = value;
				if (_webView != null && _webView.CoreWebView2 != null)
					Navigate(_url);
			}
		}

		public bool IsWebBrowserContextMenuEnabled {
			get {
				if (_webView != null && _webView.CoreWebView2 != null)
					_contextMenuEnabled = _webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled;
				return _contextMenuEnabled; 
			}
			set {
				_contextMenuEnabled = value;
				if (_webView != null && _webView.CoreWebView2 != null)
					_webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = _contextMenuEnabled;
			}
		}

		public string DocumentText { 
			get { return _documentText; } 
			set {
				_bodyText = null;
				// With a core, _documentText stays null until DOMContentLoaded reads the page
				// back. Without one, the stored text wins over _url in the init handler, which is
				// why _url is cleared.
				_documentText = null;
				_url = null;
				if (_webView != null && _webView.CoreWebView2 != null)
					_webView.CoreWebView2.NavigateToString(value);
				else
					_documentText = value;				
			} 
		}

		public string BodyText {
			get { return _bodyText; }
			set {
				// The script is not awaited, and _bodyText stays null until the next
				// DOMContentLoaded. A stored value is written after the initial navigation is
				// started.
				_bodyText = null;
				if (_webView != null && _webView.CoreWebView2 != null)
					execScript(string.Format("document.body.innerHTML='{0}'", escapeJsString(value)));
				else
					_bodyText = value;
			}
		}

		public void ClickElementById(string id) {
			execScript(string.Format("document.getElementById('{0}').click();", escapeJsString(id)));
		}

		public event WebBrowserNavigatedEventHandler Navigated;
		public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
		public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;
		public event WebBrowserNavigatingEventHandler Navigating;
		public event HtmlElementEventHandler ContextMenuShowing;

		/// <summary>
		/// The core is not created here; it is initialized only once the returned control gets a
		/// window handle, so the control must be hosted first.
		/// </summary>
		public Control getControl() {
			if (_webView == null)
				Init();
			return _webView;
		}

		private void Init() {
			_webView = new WebView2();

			_webView.Visible = true;

			_webView.HandleCreated += _webView_HandleCreated;
		}

		private async void _webView_HandleCreated(object sender, EventArgs e) {
			// Unsubscribing first keeps a recreated handle from running initialization again. The
			// completion handler is attached before EnsureCoreWebView2Async so its event cannot be
			// missed.
			_webView.HandleCreated -= _webView_HandleCreated;
			try {
				_webView.CoreWebView2InitializationCompleted += _webView_CoreWebView2InitializationCompleted;
				var env = await WebView2Env.GetEnv(_factory).GetCore();
				await _webView.EnsureCoreWebView2Async(env);
				_webView.DefaultBackgroundColor = _webView.BackColor;
				_webView.BackColorChanged += (s, ce) => {
					_webView.DefaultBackgroundColor = _webView.BackColor;
				};
			} catch(Exception ex) {
				Log.Error("Failed to initialize WebView2 control with exception", ex);
			}

			// Runs even after a failed initialization; its own catch absorbs a null core.
			InitThemeSupport();
		}

		private void InitThemeSupport() {
			try {
				if (WebView2Env.ThemeSupported()) {
					// The Dark scheme is chosen when the system is in dark mode or high contrast;
					// otherwise Light.
					_webView.CoreWebView2.Profile.PreferredColorScheme = ThemeUtils.IsDarkMode() || ThemeUtils.IsHighContrast() ?
						CoreWebView2PreferredColorScheme.Dark : CoreWebView2PreferredColorScheme.Light;
				}
			} catch(Exception ex) {
				Log.Debug("Failed to initialize WebView2 theme support", ex);
			}
		}

		/// <summary>
		/// With an object set, it registers the object as "external", adds a script that aliases
		/// window.external on every new document, and runs the same script now for the current
		/// page. With null, it removes both, but only if they were installed.
		/// </summary>
		private async Task InitObvaZoost() {
			try {
				if(_objectForScripting != null) {
					_webView.CoreWebView2.AddHostObjectToScript("external", _objectForScripting);
					string script = "if (chrome.webview.hostObjects.external !== undefined) window.external = chrome.webview.hostObjects.external;";
					_objectScriptId = await _webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(script);
					await execScript(script);
				} else if (_objectScriptId != null) {
					_webView.CoreWebView2.RemoveScriptToExecuteOnDocumentCreated(_objectScriptId);
					_webView.CoreWebView2.RemoveHostObjectFromScript("external");
					_objectScriptId = null;
				}
			} catch(Exception e) {
				Log.Error("Failed setting/unsetting scripting object.", e);
			}
		}

		/// <summary>
		/// Invokes java script function with parameters
		/// </summary>
		/// <param name="name"> name of function to invoke</param>
		/// <param name="parameters"> list of parameters </param>
		private async void InvokeScriptInternal(Action<string> callback, string name, params string[] parameters) {
			// Parameters are JSON-encoded as an array and the outer brackets trimmed. Name f with
			// params a and b gives f ("a","b"); and no params gives f ();.
			string script = "{0} ({1});".format(name, ExtJson.toJsonString(parameters).Trim(new[] { '[', ']' }));
			if (_webView.CoreWebView2 != null) {
				try {
					string res = await execScript(script);
					var objRes = (res == null || res == "null") ? null : res.readJsonText();
					// The callback gets a string result as is, other values through ToString, and
					// null for JS null.
					if (callback != null)
						callback(objRes is string ? (string)objRes : (objRes != null ? objRes.ToString() : null));
				} catch(Exception e) {
					Log.Error("Failed executing '{0}'".format(script), e);
				}
			} else
				Log.Info("WebView2 Core equal to null");
		}

		/// <summary>
		/// Fire-and-forget: it returns before the script runs, and the callback fires later on the
		/// continuation.
		/// </summary>
		public void InvokeScript(Action<string> callback, string name, params string[] parameters) {
			InvokeScriptInternal(callback, name, parameters);
		}

		public void Navigate(string urlString) {
			Log.DebugFormat("Navigate(\"{0}\"", urlString);
			if (_webView != null && _webView.CoreWebView2 != null) {
				var uri = new Uri(urlString);
				if (uri.IsFile) {
					var t = urlString;
					var index = t.IndexOf('?');
					// The query is cut off before FileInfo because it is not part of the file
					// path.
					if (index != -1)
						t = t.Substring(0, index);
					FileInfo fileInfo = new FileInfo(t);
					var host = fileInfo.Directory.Name + ".local";
					Log.DebugFormat("SetVirtualHostNameToFolderMapping urlString=\"{0}\" filename=\"{1}\" fileInfo.Directory.Name=\"{2}\"", urlString, t, fileInfo.Directory.Name);
					_webView.CoreWebView2.SetVirtualHostNameToFolderMapping(host, fileInfo.Directory.FullName, CoreWebView2HostResourceAccessKind.Allow);
					urlString = "https://" + host + "/" + fileInfo.Name + (index != -1 ? urlString.Substring(index) : string.Empty);
				}
				_webView.CoreWebView2.Navigate(urlString);
			} else {
				_url = urlString;
			}
		}

		private async void _webView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e) {
			// Disposed is hooked even when initialization failed, so _webView is cleared either
			// way.
			_webView.Disposed += _webView_Disposed;
			if(e.IsSuccess && _webView.CoreWebView2 != null) {
				_webView.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompleted;
				_webView.CoreWebView2.DOMContentLoaded += CoreWebView2_DOMContentLoaded;
				_webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = _contextMenuEnabled;
				_webView.CoreWebView2.NavigationStarting += CoreWebView2_NavigationStarting;
				_webView.CoreWebView2.ProcessFailed += _webView_ProcessFailed;
				_webView.CoreWebView2.WebResourceResponseReceived += CoreWebView2_WebResourceResponseReceived;
				try {
					// The basic-auth event is hooked only where the runtime supports it; a failure
					// is logged so the rest of setup still runs.
					if(WebView2Env.BasicAuthenticationSupported())
						_webView.CoreWebView2.BasicAuthenticationRequested += CoreWebView2_BasicAuthenticationRequested;
				} catch(Exception exp) {
					Log.Error("Failed to set authentication event", exp);
				}
				_webView.CoreWebView2.Settings.IsScriptEnabled = true;
				if (_factory.WebOptions.AccessLocalFiles)
					_webView.CoreWebView2.Settings.IsStatusBarEnabled = false;
				_webView.CoreWebView2.ScriptDialogOpening += CoreWebView2_ScriptDialogOpening;
				_webView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = !_suppressScriptErros;
				_webView.DragEnter += _webView_DragEnter;
				// Order matters: the pending action and scripting object come first, then cookies
				// before the first navigation so that request carries them, then document text
				// before URL, and body text last.
				if (_runOnInit != null) {
					_runOnInit();
					_runOnInit = null;
				}
				await InitObvaZoost();
				if(_postInit != null) {
					Log.Info("Setting cookies");
					_postInit();
					_postInit = null;
				}
				if (!String.IsNullOrEmpty(_documentText)) {
					Log.Info("Navigating to sting");
					_webView.CoreWebView2.NavigateToString(_documentText);
					_documentText = null;
				} else if (_url != null)
					Navigate(_url);
				
				if (!String.IsNullOrEmpty(_bodyText)) {
					Log.Info("Setting body text.");
					await execScript(String.Format("document.body.innerHTML='{0}'", escapeJsString(_bodyText)));
				}
			}
			else
				Log.Error("_webView_CoreWebView2InitializationCompleted: Exception:", e.InitializationException);
		}

		private void CoreWebView2_BasicAuthenticationRequested(object sender, CoreWebView2BasicAuthenticationRequestedEventArgs e) {
			Log.Debug("Authentication requested.");
			// Credentials are filled in only for the auth URL's server or the site named in the
			// cookie text; any other request is left to default handling.
			if(_authArgs != null && (isSameServer(e.Uri, _authUri) || isSameServer(e.Uri, _authSiteUri))) {
				Log.Debug("Setting username and password");
				e.Response.UserName = _authArgs.userName;
				e.Response.Password = _authArgs.password;
			}
		}

		private static bool isSameServer(string uri, Uri other) {
			// Compares scheme, host and port case-insensitively, so URIs that differ only in path
			// or letter case match, while a different scheme or port does not.
			return other != null && Uri.Compare(new Uri(uri), other, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Every Set-Cookie response header is copied into the shared cache under the request URI,
		/// and the first Cookie request header is stored as transient. Errors are logged so a bad
		/// header does not escape the event.
		/// </summary>
		private void CoreWebView2_WebResourceResponseReceived(object sender, CoreWebView2WebResourceResponseReceivedEventArgs e) {
			try {
				var headerIterator = e.Response.Headers.GetHeaders("Set-Cookie");
				if (headerIterator != null) {
					while (headerIterator.MoveNext()) {
						WBWebViewCookiesCache.Cache.set(e.Request.Uri, headerIterator.Current.Value);
					}
				}
				headerIterator = (e.Request.Headers.Contains("Cookie")) ? e.Request.Headers.GetHeaders("Cookie") : null;
				if (headerIterator != null && headerIterator.MoveNext())
					WBWebViewCookiesCache.Cache.setTransient(new Uri(e.Request.Uri), headerIterator.Current.Value);
			} catch(Exception ex) {
				Log.Error("Exception when handling cookies", ex);
			}
		}

		private void _webView_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e) {
			Log.ErrorFormat("{0} reason:{1} exit code:{2}", e.ProcessFailedKind, e.Reason, e.ExitCode);
		}

		private void _webView_DragEnter(object sender, DragEventArgs e) {
			if (!AllowWebBrowserDrop)
				e.Effect = DragDropEffects.None;
		}

		private void CoreWebView2_ScriptDialogOpening(object sender, CoreWebView2ScriptDialogOpeningEventArgs e) {
			if (_suppressScriptErros) {
				e.Accept();
			}
		}

		private void _webView_Disposed(object sender, EventArgs e) {
			Log.Debug("Control disposed");
			// Clearing the field sends later calls down the not-initialized branches, and
			// getControl would build a new control.
			_webView = null;
		}

		private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e) {
			var uri = new Uri(e.Uri);
			// The URI is recorded before any event is raised, so later events for this id can look
			// it up. A Navigating handler cancels by setting Cancel.
			_navigations[e.NavigationId] = uri;
			BrowserExtendedNavigatingEventArgs ex = new BrowserExtendedNavigatingEventArgs(null, uri, "", e.RequestHeaders, UrlContext.Browser);
			StartNavigate(this, ex);
			if (Navigating != null) {
				var args = new WebBrowserNavigatingEventArgs(new Uri(e.Uri), null);
				Navigating(this, args);
				e.Cancel = args.Cancel;
			}

		}

		private async void CoreWebView2_DOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e) {
			Uri uri;
			try {
				// An unknown navigation id falls back to the control's current Source.
				uri = _navigations[e.NavigationId];
			} catch {
				uri = _webView.Source;
			}
			WebBrowserDocumentCompletedEventArgs evt = new WebBrowserDocumentCompletedEventArgs(uri);
			// Reading both texts back makes IsDocumentLoaded true again. The handle is rechecked
			// afterwards because the control may have been disposed during the awaits.
			_bodyText = await execScriptText("document.body.innerHTML");
			_documentText = await execScriptText("document.documentElement.outerHTML");
			if (_webView != null && !_webView.IsDisposed && _webView.IsHandleCreated)
				DocumentCompleted(this, evt);
		}

		private void CoreWebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e) {
			Uri uri;
			try {
				// A failed navigation is reported with a fixed URI rather than the recorded one.
				uri = e.IsSuccess ? _navigations[e.NavigationId] : new Uri("https://failed.url");
			} catch {
				uri = _webView.Source;
			}
			Log.DebugFormat("Navigation complete: IsSuccess={0} WebErrorStatus={1}", e.IsSuccess, e.WebErrorStatus);
			WebBrowserNavigatedEventArgs evt = new WebBrowserNavigatedEventArgs(uri);
			Navigated(this, evt);
		}

		public void Reset() {

		}

		public void Stop() {
			if (_webView != null)
				_webView.Stop();
		}

		public void RunOnInit(MethodInvoker action) {
			// Runs at once if the core is ready, otherwise it replaces any pending action.
			if (_webView != null && _webView.CoreWebView2 != null)
				action();
			else
				_runOnInit = action;
		}

		public bool IsDocumentLoaded() {
			return (_documentText != null);
		}

		public bool AllowWebBrowserDrop { get; set; }

		public void OpenNew(bool replace) {
			// Loads an empty HTML document, and only when a core exists.
			if (_webView != null && _webView.CoreWebView2 != null)
				_webView.NavigateToString("<html><body></body></html>");
		}

		public object ObjectForScripting { 
			get { return _objectForScripting; }
			set { 
				_objectForScripting = value;
				// InitObvaZoost is not awaited here, so installation completes after the setter
				// returns.
				if (_webView != null && _webView.CoreWebView2 != null)
					InitObvaZoost();
			}
		}

		/// <summary>
		/// The first segment is the URL and each later segment is name and value. "URL|a=1|b=2"
		/// with "|" and "=" adds cookies a and b for that URL's host and path, all HttpOnly, Secure
		/// and SameSite None. With fewer than two segments nothing is done.
		/// </summary>
		public void SetCookieForBrowserControl(string cookies, string betweenCookiesDelimiter, string cookiePartsDelimiter) {
			var arr = cookies.Split(new[] { betweenCookiesDelimiter }, StringSplitOptions.None);
			if (arr.Length < 2)
				return;

			MethodInvoker action = () => {
				var mgr = _webView.CoreWebView2.CookieManager;
				var url = new Uri(arr[0]);
				for (var i = 1; i < arr.Length; ++i) {
					var parts = arr[i].Split(new[] { cookiePartsDelimiter }, StringSplitOptions.None);
					var newCookie = mgr.CreateCookie(parts[0], parts[1], url.Host, url.LocalPath);
					newCookie.IsHttpOnly = true;
					newCookie.SameSite = CoreWebView2CookieSameSiteKind.None;
					newCookie.IsSecure = true;
					mgr.AddOrUpdateCookie(newCookie);
				}
			};
			if (_webView?.CoreWebView2 != null)
				action();
			else
				_postInit = action;
		}

		public void InitAuthenticationForUrl(string url, AuthArgs authArgs) {
			Log.Debug("Got authentication arguments");
			_authArgs = authArgs;
			// TryCreate leaves _authUri null for a non-absolute URL, and isSameServer then never
			// matches it.
			Uri.TryCreate(url, UriKind.Absolute, out _authUri);
			// The cookie text starts with the site the credentials belong to; a local page (the editor) reaches that site.
			_authSiteUri = null;
			if (authArgs != null && !String.IsNullOrEmpty(authArgs.cookies) && !String.IsNullOrEmpty(authArgs.betweenCookiesDelimiter))
				Uri.TryCreate(authArgs.cookies.Split(new[] { authArgs.betweenCookiesDelimiter }, StringSplitOptions.None)[0], UriKind.Absolute, out _authSiteUri);
		}
	}
}
