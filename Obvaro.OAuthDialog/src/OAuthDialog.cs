/*
 * Hosts a web view that takes the user through an OAuth sign-in and, from each URL it reaches,
 * decides whether to retry, show an error page, exchange an authorization code for tokens or
 * close. The constructor sizes the form, the Load handler opens the start URL, and the
 * StartNavigate, Navigated and DocumentCompleted handlers then inspect each page. These handlers
 * share the mutable AuthenticationContext and rewrite its LoginUrl, ClientId, LoginHint and
 * SiteUrl before navigating again. A successful code exchange either stores the redirect URL in
 * ReturnData or, when adding a cloud, finds a site URL through Graph. Close records the result in
 * _savedResult, and FormClosed copies it into DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Web;

using com.daltedor.configurations;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using com.daltedor.usagelogs;
using com.daltedor.utils.log;

using Obvaro.OAuthDialog.Properties;

using Daltedor.Native;
using Daltedor.Utils;

namespace Obvaro.OAuthDialog
{
	public class OAuthDialog : BiDiForm
	{
		/// <summary>
		/// Error-description prefix that, in ErrorOccured, stops prompt=login from being added
		/// unless ShowADFSLogin is set.
		/// </summary>
		private const string NoSignedInUser = "AADSTS50058";
		private static readonly MixpanelLogger Log = new MixpanelLogger(typeof(OAuthDialog));

		/// <summary>
		/// Placeholders in the error HTML template; ShowError replaces each one with the text it is
		/// given.
		/// </summary>
		private const string Title = "{$Title}";
		private const string SubTitle = "{$SubTitle}";
		private const string SVG = "{$SVG}";
		private const string CallToAction = "{$CallToAction}";
		private const string CallToAction1 = "{$CallToAction1}";
		private const string CallToAction2 = "{$CallToAction2}";
		private const string ShowButton = "{$ShowButton}";
		private const string ButtonText = "{$ButtonText}";

		private const string AboutBlankPage = "about:blank";

		private readonly AuthenticationContext _args;
		private readonly IWebFactory _webFactory;

		/// <summary>
		/// Result passed to Close. It is kept here because Close can return without closing the
		/// form, and FormClosed applies it to DialogResult.
		/// </summary>
		private DialogResult? _savedResult = null;

		private DynWebView _webBrowser;

		/// <summary>
		/// Counts navigations under the site that did not look like a finished sign-in. It only
		/// grows when AuthSucceeded is false, and once it passes 20 the form closes anyway.
		/// </summary>
		private int _numRedirects = 0;

		/// <summary>
		/// Set after each completed navigation and cleared when a new one starts or the delayed
		/// action runs. A delayed ShowForm therefore fires only if no navigation began in between.
		/// It is read inside the timer tick.
		/// </summary>
		private volatile bool _doAction = false;

		/// <summary>
		/// Redirect URL carrying the authorization code. It is set only after a successful exchange
		/// outside add-cloud mode.
		/// </summary>
		public string ReturnData;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_webBrowser = new DynWebView(_webFactory, false);
			SuspendLayout();
			// 
			// _webBrowser
			// 
			_webBrowser.IsWebBrowserContextMenuEnabled = false;
			_webBrowser.Location = new Point(0, 0);
			_webBrowser.MinimumSize = new Size(20, 20);
			_webBrowser.Name = "_webBrowser";
			_webBrowser.Dock = DockStyle.Fill;
			_webBrowser.TabIndex = 0;
			_webBrowser.StartNavigate += WebBrowser_StartNavigate;
			_webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
			_webBrowser.Navigated += WebBrowserNavigated;
			AutoScaleMode = AutoScaleMode.None;
			ClientSize = new Size(757, 509);
			Controls.Add(_webBrowser);
			Name = "OAuthDialog";
			Text = "OAuth Dialog";
			Load += OAuthDialogLoad;
			FormClosed += OAuthDialog_FormClosed;
			ResumeLayout(false);
			PerformLayout();
		}

		private void InformThatAddCloudNotSupported()
		{
			// Replaces the page with a centred notice; the form stays open.
			_webBrowser.DocumentText = string.Format("<h3 align='center' >{0}</h3>", DisplayStrings.AddCloudNotSupported);
		}

		/// <summary>
		/// Accepts either a parsed dictionary or a JSON string and looks for webUrl. It first steps
		/// into the first element of value, if present. It then steps into the resource of the
		/// first hit in the first hitsContainers entry, if present. Otherwise it reads webUrl from
		/// the object reached so far. It returns null when data is neither a dictionary nor a
		/// non-empty string.
		/// </summary>
		private static string GetSharepointUrl(object data)
		{
			var dic = data as IDictionary<string, object> ?? ((data as string).NotEmpty() ? (IDictionary<string, object>)ExtJson.readJson(data as string) : null);
			if(dic!=null)
			{
				var value = dic.getArray("value");
				if (value.notEmpty()) dic = value[0] as IDictionary<string, object> ?? dic;
				var hitsContainers = dic.getArray("hitsContainers");
				if (hitsContainers.notEmpty()) {
					var hits = (hitsContainers[0] as IDictionary<string, object>).getArray("hits");
					if (hits.notEmpty())
						dic = (hits[0] as IDictionary<string, object>).getJsonObj("resource");
				}
				
				return dic.getString("webUrl");
			}
			return null;
		}

		private static string GetOneDriveUrl(string data) => GetSharepointUrl(data) is var url && url != null ? url.Substring(0, url.LastIndexOf('/')) : null;

		/// <summary>
		/// Decides whether a URL means sign-in has finished. After folding /_layouts/15/ to
		/// /_layouts/, the URL must start with the site URL. A configured return-URL fragment then
		/// decides first; strict matching against TargetUrl decides next, if enabled. Otherwise
		/// success means the URL is none of the known login pages.
		/// </summary>
		bool AuthSucceeded(string url)
		{
			Log.Debug("Checking AuthSucceeded for '{0}'", url = NormalizeLayouts(url));
			if (!WebHelpers.urlStartsWith(url, _args.SiteUrl, true))
			{
				Log.Debug("AuthSucceeded returned false because '{0}' doesn't match '{1}'", url, _args.SiteUrl);
				return false;
			}
			if (AboutBlankPage.Equals(url))
				return false;
			var returnUrl = BrowserAuthenticationConfiguration.BrowserAuthReturnUrl.getValue();
			// Example: with return-url 'a.aspx; b.aspx', each piece is trimmed and matched
			// case-insensitively anywhere in the URL.
			if (returnUrl.NotEmpty() && returnUrl.Split(';').Any(s => url.ContainsIgnoreCase(s.Trim())))
			{
				Log.Debug("AuthSucceeded returned true because '{0}' matches return-url '{1}'", url, returnUrl);
				return true;
			}
			if (_args.TargetUrl.NotEmpty() && BrowserAuthenticationConfiguration.BrowserAuthStrictMatch.isTrue())
			{
				var largResult = WebHelpers.urlStartsWith(url, _args.TargetUrl);
				Log.Debug("AuthSucceeded returned {0} when strict matching '{1}' with '{2}'", largResult, url, _args.TargetUrl);
				return largResult;
			}
			var loginPages = new[]
			{
				"/_forms/default.aspx",
				"/_layouts/closeConnection.aspx?loginasanotheruser=true",
				"/_layouts/login.aspx",
				"/_login/default.aspx"
			};
			// Non-strict fallback: any URL under the site that contains none of these login paths
			// counts as signed in.
			var returnResult = loginPages.All(ext => !url.ContainsIgnoreCase(ext));
			Log.Debug("AuthSucceeded returned {0} when non-strict matching of '{1}'", returnResult, url);
			return returnResult;
		}

		/// <summary>
		/// Exchanges the code in the redirect URL for tokens and returns true on success. An
		/// invalid_grant or interaction_required error on an attempt without prompt=login makes it
		/// rewrite LoginUrl with prompt=login and the login hint, then navigate again; it returns
		/// false and the form stays open. Every other failure is logged and closes the form.
		/// </summary>
		private bool getTokenFromAccessCode(string urlWithAccessCode, string endpoint, AzureApplicationInfo azureApp)
		{
			var hasLoginPrompt = _args.LoginUrl.NotEmpty() && _args.LoginUrl.ContainsIgnoreCase(promptLogin);
			var logText = hasLoginPrompt ? "With login propmpt" : "Without login prompt";
			// This endpoint is used only in usage tracking and error logs.
			var sharepoint = _args.FromAddCloud ? MicrosoftGraphServices.getSharePointRootSiteEndpoint(azureApp) : MicrosoftGraphAuthentication.getOAuthV2TokenEndpoint(azureApp.LoginUrl);

			// Configured test switch that replaces the code verifier with a bad value.
			// 'FirstNewToken' does so only when no login prompt has been used yet, 'NewToken'
			// always, and 'UncaughtNewToken' uses a value that also turns off the retry below.
			var forceFailure = Office365Configuration.Office365GraphForceFailure.getValue();
			var codeVerifier = _args.CodeVerifier;
			if (forceFailure != null)
			{
				switch (forceFailure)
				{
				case "FirstNewToken":
					if (!hasLoginPrompt)
						codeVerifier = "failure";
					break;
				case "NewToken":
					codeVerifier = "failure";
					break;
				case "UncaughtNewToken":
					codeVerifier = "uncaught";
					break;
				default:
					break;
				}
			}

			try
			{
				if (MicrosoftGraphAuthentication.refreshAuthentication(endpoint, urlWithAccessCode, _args.LoginUrl, codeVerifier, _args.SSO))
				{
					if (hasLoginPrompt)
						MixpanelGate.Track(new GraphApiUsage() { CustomAttribute = logText, Endpoint = sharepoint, Status = "Success" });
					return true;
				}
			}
			catch (WebException webEx)
			{
				var webResponse = webEx.Response as HttpWebResponse;
				var responseError = webResponse?.GetResponseText();
				// The error field of the JSON error body picks the recovery path.
				var result = responseError.NotEmpty() ? (IDictionary<string, object>)ExtJson.readJson(responseError) : null;
				var errorType = result.getString("error");
				var failedCount = Office365Configuration.Office365GraphFailedPromptsCount.getInt();
				// After 3 failures that followed a login prompt, the prompt retry is no longer
				// tried.
				var surpassedFails = failedCount >= 3;
				var errorReAuthenticate = errorType == "invalid_grant" || errorType == "interaction_required";
				if (!hasLoginPrompt && codeVerifier != "uncaught" && !surpassedFails && errorReAuthenticate)
				{
					_args.LoginUrl = new UriQueryBuilder(_args.LoginUrl).replaceQueryParam("prompt", "login").replaceQueryParam("login_hint", _args.LoginHint).ToString();
					_webBrowser.Navigate(_args.LoginUrl);
					return false;
				}
				// Only failures that already followed a login prompt add to the persisted count.
				if (hasLoginPrompt)
					Office365Configuration.Office365GraphFailedPromptsCount.setValue(failedCount + 1);

				Log.TrackError(sharepoint, logText, webEx, "@MSGraphAuth.getOAuthTokensWithWebRequest failed. Response: {0}", responseError ?? "No response");
			}
			catch (Exception everythingEx)
			{
				Log.TrackError(sharepoint, logText, everythingEx, "MicrosoftGraphAuthentication.refreshAuthentication encountered an unexpected error");
			}

			// Reached after any logged failure; the dialog closes with OK, and ReturnData is not
			// assigned here.
			CloseForm();
			return false;
		}

		/// <summary>
		/// Detects an OAuth error sent back to the redirect URL or the email-connect page, and
		/// handles it. It returns true when it did, so callers stop working on that URL. Without a
		/// login prompt, a cancelled sign-in, login_required, invalid_grant or interaction_required
		/// restarts sign-in with the login hint. invalid_resource restarts without the resource
		/// parameter, and anything else shows the generic error page.
		/// </summary>
		private bool ErrorOccured(string url)
		{
			var error = UriQueryBuilder.getParamValue(url, "error");
			var error_subcode = UriQueryBuilder.getParamValue(url, "error_subcode");
			var error_description = UriQueryBuilder.getParamValue(url, "error_description");

			//Got error page
			if (((_args.RedirectUrl != null && url.StartsWith(_args.RedirectUrl)) || url.Contains("email-connect.html")) && error.NotEmpty())
			{
				_webBrowser.Stop();

				if (_args.LoginUrl.NotEmpty() && !_args.LoginUrl.ContainsIgnoreCase(promptLogin) && 
					((error == "access_denied" && error_subcode == "cancel") ||
					(error == "login_required" || error == "invalid_grant") || error == "interaction_required"))
				{ 
					var loginUriBuilder = new UriQueryBuilder(_args.LoginUrl).removeQueryParam("prompt").replaceQueryParam("login_hint", _args.LoginHint);
					// prompt=login is added unless the description starts with NoSignedInUser;
					// ShowADFSLogin forces it on.
					if (Office365Configuration.ShowADFSLogin.isTrue() || !error_description.StartsWith(NoSignedInUser))
					{ 
						// adfs with wam has issues w/ login prompt in some conditions
						loginUriBuilder.addQueryParam(promptLogin);
					}
					_args.LoginUrl = loginUriBuilder.ToString();
					_webBrowser.Navigate(_args.LoginUrl);
				}
				else if (_args.LoginUrl.NotEmpty() && error == "invalid_resource")
				{
					var loginUrl = UriQueryBuilder.removeParam(_args.LoginUrl, "resource");
					_webBrowser.Navigate(loginUrl);
				}
				else
				{
					ShowError(_webBrowser, DisplayStrings.GenericTitle
						, DisplayStrings.GenericSubTitle
						, Resources.ErrorSVG
						, DisplayStrings.GenericCallToAction
						, string.Format(DisplayStrings.GenericCallToAction1, "https://support.example/documentation/sharepoint/outlook/troubleshooting#logs")
						, DisplayStrings.GenericCallToAction2);
					Log.TrackError(_args.SiteUrl.NotEmpty() ? _args.SiteUrl : _args.LoginHint, "OAuthDialog.ErrorOccured. error: {0}, error_subcode: {1}, error_description: {2} login url: {3}, redirect url: {4}", error, error_subcode, error_description, _args.LoginUrl, _args.RedirectUrl);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the error template and loads it into the given view. When buttonText is null or
		/// empty, ShowButton is filled with 'hidden', which hides the button.
		/// </summary>
		public static void ShowError(DynWebView wb, string title, string subTitle, string icon,
			string callToAction, string callToAction1, string callToAction2, string buttonText = null)
		{
			var html = Resources.error_template
				.Replace(Title, title)
				.Replace(SubTitle, subTitle)
				.Replace(SVG, icon)
				.Replace(CallToAction, callToAction)
				.Replace(CallToAction1, callToAction1)
				.Replace(CallToAction2, callToAction2)
				.Replace(CallToAction2, callToAction2)
				.Replace(ShowButton, buttonText.NotEmpty() ? string.Empty : "hidden")
				.Replace(ButtonText, buttonText ?? string.Empty);
			DisplayHtml(wb, html);
		}

		private static void DisplayHtml(DynWebView wb, string html)
		{
			wb.DocumentText = html;
		}

		/// <summary>
		/// Folds the versioned layouts path so that the login-page checks in AuthSucceeded match
		/// both forms, e.g. /_layouts/15/login.aspx becomes /_layouts/login.aspx.
		/// </summary>
		private static string NormalizeLayouts(string url) => url.Replace("/_layouts/15/", "/_layouts/");

		private void setWebBrowserAuthenticationForms(DynWebView browser)
		{
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Query fragments such as prompt=login, built in the constructor from the Graph parameter
		/// names. A LoginUrl that contains promptLogin already forces the user to enter credentials
		/// again.
		/// </summary>
		private readonly string promptLogin;
		private readonly string promptNone;

		/// <summary>
		/// The web view must exist before the DPI scaling and script suppression below use it.
		/// Sizes above 96 DPI are scaled, e.g. at 144 DPI the 757x509 client area grows by a factor
		/// of 1.5.
		/// </summary>
		public OAuthDialog(AuthenticationContext args, IWebFactory webFactory)
		{
			promptLogin = string.Format("{0}={1}", MicrosoftGraphAuthentication.OAuthParams.Prompt, MicrosoftGraphAuthentication.OAuthParams.PromptLogin);
			promptNone = string.Format("{0}={1}", MicrosoftGraphAuthentication.OAuthParams.Prompt, MicrosoftGraphAuthentication.OAuthParams.PromptNone);

			_webFactory = webFactory;
			_args = args;

			InitializeComponent();

			var dpi = DPIUtils.getDpiForMonitorOfWindow(Handle);
			if (dpi > 96)
				ClientSize = UIUtil.scale(ClientSize, dpi / 96d);

			suppressScriptErrors();

			Text = _args.Title;
			Icon = Resources.oauthdialog;
			DialogResult = DialogResult.None;
			SizeChanged += OAuthDialog_SizeChanged;
			StartPosition = FormStartPosition.CenterScreen;
		}

		private void suppressScriptErrors()
		{
			_webBrowser.ScriptErrorsSuppressed = true;
			// Suppression is applied again after every navigation, as well as at start.
			_webBrowser.Navigated += (object e, WebBrowserNavigatedEventArgs s) => _webBrowser.ScriptErrorsSuppressed = true;
		}

		private void OAuthDialog_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				var form = (Control)sender;
				_webBrowser.Size = form.ClientSize;
				Invalidate(true);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "OAuthDialog.SizeChanged event failed");
			}
		}

		/// <summary>
		/// Picks the first non-empty value of LoginUrl and OptionalStartUrl, falling back to the
		/// site's AccessDenied page.
		/// </summary>
		private string GetStartUrl()
		{
			if (_args.LoginUrl.NotEmpty())
				return _args.LoginUrl;
			if (_args.OptionalStartUrl.NotEmpty())
				return _args.OptionalStartUrl;
			// Don't print login-hint on startpage (google browser will ask you to connect to google)
			return _args.SiteUrl + "/_layouts/AccessDenied.aspx";
		}

		/// <summary>
		/// The window is minimised first when auto-close is enabled; WebBrowserNavigated later
		/// restores it through ShowForm.
		/// </summary>
		private void OAuthDialogLoad(object sender, EventArgs e)
		{
			HideForm();

			string startUrl = GetStartUrl();
			_webBrowser.Url = startUrl;
		}

		/// <summary>
		/// Runs the action once after the given milliseconds, but only if _doAction is still set
		/// and the form is not disposed, so a navigation that starts in the meantime cancels it.
		/// The timer stops on its first tick.
		/// </summary>
		private void delayedAction(int delay, Action action)
		{
			Timer timer = new Timer { Interval = delay };
			timer.Tick += (s, e) =>
			{
				try
				{
					timer.Stop();
					if (_doAction && !IsDisposed)
					{
						action.Invoke();
						_doAction = false;
					}
				}
				catch (Exception ex)
				{
					Log.Error(ex, "Failed to perform delayed action.");
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Exceptions from message processing are logged instead of propagating.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				base.WndProc(ref m);
				return;
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Exception in WndProc.");
			}
		}

		private void ShowForm()
		{
			Text = _args.Title;
			Icon = Resources.oauthdialog;
			StartPosition = FormStartPosition.CenterScreen;
			WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// Only minimises the window, and only when auto-close is enabled.
		/// </summary>
		private void HideForm()
		{
			if (BrowserAuthenticationConfiguration.BrowserAuthAutoClose.isTrue())
				WindowState = FormWindowState.Minimized;
		}

		private void CloseForm()
		{
			Close(DialogResult.OK);
		}

		/// <summary>
		/// Stops loading and records res for FormClosed. When auto-close is configured off, it
		/// returns true without closing and leaves the window for the user to close; the saved
		/// result is still applied then.
		/// </summary>
		protected override bool Close(DialogResult res)
		{
			Log.Debug("CloseForm({0}): Called from: {1}", res, Environment.StackTrace);

			try
			{
				_webBrowser.Stop();
			}
			catch(Exception e)
			{
				Log.Error(e, "OAuthDialog. Stopping oauth dialog with dialog result '{0}' failed.", res);
			}

			_savedResult = res;

			if (BrowserAuthenticationConfiguration.BrowserAuthAutoClose.isFalse())
				return true;
			return base.Close(res);
		}

		/// <summary>
		/// Copies the saved result. A Windows shutdown that left no result, or Abort, becomes
		/// Cancel.
		/// </summary>
		private void OAuthDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_savedResult != null)
				DialogResult = (DialogResult)_savedResult;

			if (e.CloseReason == CloseReason.WindowsShutDown && (DialogResult == DialogResult.None || DialogResult == DialogResult.Abort))
				DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Main decision point after each navigation. It schedules ShowForm and ignores
		/// about:blank. It logs errors reported on the Azure login page and lets ErrorOccured
		/// handle redirect errors. It closes on success or after too many redirects, and moves a
		/// global-cloud login to the national cloud the user was sent to. Finally, it exchanges an
		/// authorization code when the redirect arrives.
		/// </summary>
		void WebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			try
			{
				string absoluteUrl = e.Url.AbsoluteUri;
				Log.Debug("OAuthDialog.WebBrowserNavigated '{0}'", absoluteUrl);
				_doAction = true;
				// A Timeout of 0 shows the form at once; otherwise it appears after Timeout ms,
				// unless another navigation starts first.
				if (_args.Timeout == 0) ShowForm();
				else delayedAction(_args.Timeout, ShowForm);

				if (absoluteUrl.Contains(AboutBlankPage))
					return;

				var azure = AzureApplicationInfo.getAzureApplication(_args.ClientId);
				var graphEndpoint = azure.GraphEndpoint;
				// Endpoint for logging and the token exchange: the Graph endpoint when adding a
				// cloud or when no site is known, and the site otherwise.
				var officeServices = _args.FromAddCloud || _args.SiteUrl.isEmpty() ? graphEndpoint : _args.SiteUrl;
			
				if (AzureApplicationInfo.isAzureLoginUrl(absoluteUrl) && UriQueryBuilder.getParamValue(absoluteUrl, "error").NotEmpty())
				{
					var return_error = UriQueryBuilder.getParamValue(absoluteUrl, "error");
					var return_error_description = UriQueryBuilder.getParamValue(absoluteUrl, "error_description");
					Log.TrackError(officeServices, (Exception)null, "OAuthDialog: error getting to azure auth portal: error: '{0}', navigation Url: '{1}', description: {2}"
						, return_error, absoluteUrl, return_error_description);
					return;
				}

				var error = ErrorOccured(absoluteUrl);
				if (error)
					return;

				//Got authentication successful page
				if (_args.SiteUrl.NotEmpty() && (AuthSucceeded(absoluteUrl) || ++_numRedirects > 20))
					CloseForm();
				// Compares the cloud of the current URL with the global cloud to detect a redirect
				// to a national cloud.
				var azureGlobal = AzureApplicationInfo.getAzureApplication(MicrosoftCloudServiceType.Global);
				var azureCurrentApp = AzureApplicationInfo.getAzureApplication(absoluteUrl);

				// if still at init login page and cloud domain doesn't match login url, stop and submit again
				if (azureCurrentApp.CloudServiceType != azureGlobal.CloudServiceType && 
					absoluteUrl.StartsWith(azureCurrentApp.LoginUrl) && absoluteUrl.ContainsIgnoreCase(MicrosoftGraphAuthentication.OAuthAuthorize))
				{
					var queryParams = HttpUtility.ParseQueryString(new Uri(absoluteUrl).Query);
					var login_hint = queryParams["login_hint"];
					if (_args.FromAddCloud && azureCurrentApp.CloudServiceType == MicrosoftCloudServiceType.Germany)
					{
						Log.TrackError(officeServices, "OAuthDialog: no German cloud support for root site discovery");
						InformThatAddCloudNotSupported();
						return;
					}
					// Only a login URL still pointing at the global cloud is rebuilt. Its host,
					// client_id and login_hint are swapped for the national cloud's, and ClientId
					// and LoginHint are updated so later Graph calls use the same app.
					if (_args.LoginUrl.StartsWithIgnoreCase(azureGlobal.LoginUrl))
					{
						_webBrowser.Stop();
						var newLoginUrlQueryBuilder = new UriQueryBuilder(
							_args.LoginUrl.Replace(azureGlobal.LoginUrl, azureCurrentApp.LoginUrl))
							.replaceQueryParam("client_id", azureCurrentApp.getClientId())
							.replaceQueryParam("login_hint", login_hint);
						_args.ClientId = azureCurrentApp.getClientId();
						_args.LoginUrl = newLoginUrlQueryBuilder.ToString();
						_args.LoginHint = login_hint;
						_webBrowser.Navigate(_args.LoginUrl);
					}
					return;
				}

				//Got authentication token page
				if (_args.RedirectUrl != null && absoluteUrl.StartsWith(_args.RedirectUrl) && absoluteUrl.Contains("code=") ||
					absoluteUrl.Contains("email-connect.html"))
				{
					_webBrowser.Stop();
					
					// A false result means the exchange either navigated again to retry or already
					// closed the form.
					if (!getTokenFromAccessCode(absoluteUrl, officeServices, azure))
						return;

					// Outside add-cloud mode, the redirect URL itself is the result for the
					// caller.
					if (!_args.FromAddCloud)
					{
						ReturnData = absoluteUrl;
						HideForm();
						CloseForm();
						return;
					}

					var queryParams = new Uri(absoluteUrl).Query;
					var resultValues = HttpUtility.ParseQueryString(queryParams);
					var cloud_instance_host_name = resultValues["cloud_instance_host_name"];
					if (cloud_instance_host_name.NotEmpty() && azureCurrentApp.CloudServiceType == MicrosoftCloudServiceType.Germany)
					{
						Log.TrackError(officeServices, "OAuthDialog: no German cloud support for root site discovery");
						InformThatAddCloudNotSupported();
						return;
					}

					HideForm();

					try
					{
						// Site discovery tries the root site (if enabled), then the first
						// SharePoint site, then the OneDrive root trimmed to its parent; the first
						// non-empty URL wins. On success, the refresh token is stored and the
						// default cloud is set. Otherwise SiteUrl ends up empty, or null after an
						// exception.
						var siteUrl = string.Empty;
						if (Office365Configuration.Office365GraphUseRootSite.isTrue())
							siteUrl = GetSharepointUrl(MicrosoftGraphServices.getSharePointRootSite(new Guid(_args.ClientId)));
						if (siteUrl.isEmpty())
							siteUrl = GetSharepointUrl(MicrosoftGraphServices.getFirstSharePointSite(new Guid(_args.ClientId)));
						if (siteUrl.isEmpty())
							siteUrl = GetOneDriveUrl(MicrosoftGraphServices.getOneDriveRootSite(new Guid(_args.ClientId)));
						_args.SiteUrl = siteUrl;
						if (_args.SiteUrl.NotEmpty())
						{
							MicrosoftGraphAuthentication.setSsoRefreshToken(graphEndpoint, _args.SiteUrl);
							MicrosoftCloudServiceType.Default = azure.CloudServiceType;
						}
						else
							Log.TrackError(officeServices, "OAuthDialog: no root site found");
					}
					catch (Exception ex)
					{
						Log.TrackError(officeServices, ex, "OAuthDialog encountered an unexpected error");
						_args.SiteUrl = null;
					}

					CloseForm();
				}

			}
			catch (Exception ex)
			{
				Log.Error(ex, "OAuthDialog.Navigated event failed");
			}
		}

		/// <summary>
		/// Inspects the loaded page text. On about:blank it only logs a 'something went wrong'
		/// page. A page containing AADSTS90094 turns Teams support off through a configuration
		/// override and shows the missing-feature page with a button.
		/// </summary>
		private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{
				string absoluteUrl = e.Url.AbsoluteUri;
				Log.Debug("OAuthDialog.WebBrowser_DocumentCompleted '{0}'", absoluteUrl);
				var webBrowser = sender as DynWebView;
				if (webBrowser == null)
					return;

				var user = _args.SiteUrl.isEmpty() ? _args.LoginHint : _args.SiteUrl;
				if (absoluteUrl.Contains(AboutBlankPage))
				{
					// This will appear with about:CloseWindow in the url when server is unreachable
					var body = webBrowser.DocumentText;
					if (body.ContainsIgnoreCase("something went wrong"))
						Log.TrackError(user, "MS Something wrong message. Consent mentioned: {0}", body.ContainsIgnoreCase("Consent"));
					return;
				}

				if(webBrowser.DocumentText.Contains("AADSTS90094"))
				{
					//Teams support denied
					Log.TrackError(user, "Redirect user to continue without teams support");
					Office365Configuration.SupportMicrosoftTeams.setOverride(bool.FalseString);
					ShowError(webBrowser, DisplayStrings.GenericTitle
							, string.Empty
							, Resources.MissingFeatureSVG
							, DisplayStrings.MissingFeaturesCallToAction
							, DisplayStrings.MissingFeaturesCallToAction1
							, string.Empty
							, DisplayStrings.MissingFeaturesButtonText
							);
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "OAuthDialog.DocumentCompleted event failed");
			}
		}

		/// <summary>
		/// Returns LoginUrl with prompt set to admin_consent; the whole resulting URL is
		/// URL-encoded.
		/// </summary>
		private string GetAdminConsentUrl()
		{
			var builder = new UriBuilder(_args.LoginUrl);
			var query = HttpUtility.ParseQueryString(builder.Query);
			query["prompt"] = "admin_consent";
			builder.Query = query.ToString();
			return HttpUtility.UrlEncode(builder.ToString());
		}

		/// <summary>
		/// Runs before each navigation. about:CloseWindow closes the form with Cancel, and redirect
		/// errors are handled early by ErrorOccured. Otherwise _doAction is cleared, which cancels
		/// a pending delayed ShowForm.
		/// </summary>
		private void WebBrowser_StartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
		{
			try
			{
				string absoluteUrl = e.Url.AbsoluteUri;

				if(absoluteUrl == "about:CloseWindow")
				{
					Close(DialogResult.Cancel);
					return;
				}

				var error = ErrorOccured(absoluteUrl);
				if (error)
					return;

				_doAction = false;
			}
			catch (Exception ex)
			{
				Log.Error(ex, "OAuthDialog.StartNavigate event failed");
			}
		}
	}
}
