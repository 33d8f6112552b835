/*
 * Shows one item's preview in an embedded web view and picks how to render it from PreviewArgs:
 * inline HTML for images, a mail body read from a file, a not-supported notice, a local or remote
 * simple page, or navigation to the preview URL, possibly through a login page first. In non-modal
 * mode, other processes send new arguments as WM_COPYDATA; WndProc replaces PreviewArgs and posts
 * MSG_REFRESH_PREVIEW so RefreshPreview runs later on the message loop. Progress is appended to a
 * registry value keyed by previewId. The window handle, modal flag, keep-open choice and memory
 * use are also stored in the registry. Commands go back to the listener window through
 * MessageHandler, and most closing paths post a quit message or call Application.Exit.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Daltedor.Native;
using Obvaro.Preview.Properties;
using Daltedor.Utils;
using Daltedor.Harmony.Config;
using com.daltedor.utils;

namespace Obvaro.Preview
{
	public partial class frmPreview : BiDiForm
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Page whose completion hides the spinner and sizes the form to the page body instead of
		/// running the generic completion logic.
		/// </summary>
		private const string beldadexTargetPage = "TemplatePicker.aspx";

		/// <summary>
		/// Registry value names. addResponse appends previewId to previewResponse, so each preview
		/// request gets its own response list.
		/// </summary>
		private const string KeepPreviewWindowOpen = "KeepPreviewWindowOpen";
		private const string previewWindowHandle = "previewWindowHandle";
		private const string previewWindowIsModal = "previewWindowIsModal";
		private const string previewPopupOwnerWindowHandle = "previewPopupOwnerWindowHandle";
		private const string previewProcessMemory = "previewProcessMemory";
		private const string previewDisableSite = "previewDisableSite";
		private const string previewResponse = "previewResponse";
		private const string AboutBlankPage = "about:blank";
		private const string DataUrlScheme = "data:";
		private const string MSG_EXTENSION = ".msg";

		/// <summary>
		/// Custom message ids posted to this window's own queue. MSG_REFRESH_PREVIEW and
		/// MSG_WEBAPPS_NOT_INSTALLED are handled only in non-modal mode, while
		/// MSG_REFRESH_PREVIEW_INTERNAL is handled in every mode.
		/// </summary>
		private const WindowsMessages MSG_REFRESH_PREVIEW = (WindowsMessages)6024;
		private const WindowsMessages MSG_REFRESH_PREVIEW_INTERNAL = (WindowsMessages)6026;
		private const WindowsMessages MSG_WEBAPPS_NOT_INSTALLED = (WindowsMessages)6025;

		/// <summary>
		/// Set when a PDF finishes loading. WM_ACTIVATE ignores deactivation for 2400 ms after it.
		/// Until then it holds DateTime.MinValue, so the interval is always large.
		/// </summary>
		private DateTime docCompletedTimeStamp;
		/// <summary>
		/// When non-null, only a completed document matching it by scheme, authority and path hides
		/// the spinner and records a response. When null, any completion does.
		/// </summary>
		private string urlEndProgressIndication = null;
		/// <summary>
		/// True when the mail body file ends in digits. Link clicks then ask the listener to create
		/// a preview instead of opening the link.
		/// </summary>
		private bool _createPreview = false;
		/// <summary>
		/// Lets WM_CREATE write window data to the registry. A modal form clears it after the first
		/// write; a non-modal form keeps it true and rewrites on each WM_CREATE.
		/// </summary>
		private bool _canSetRegValues = false;
		private IWebFactory _webFactory;
		private readonly MessageHandler _messageHandler;
		/// <summary>
		/// Set by every RefreshPreview and cleared after the login-completed page is matched, so
		/// the injected click happens once per refresh.
		/// </summary>
		private bool _canLogIn = false;

		public PreviewArgs PreviewArgs { get; private set; }
		private CheckBox chkKeepOpen;
		private Button btnCloseX;
		private DraggableLabel lblTitle;
		private PictureBox imgAjax;
		private IContainer components = null;
		private DynWebView webBrowser;
		private Daltedor.Windows.Forms.LinkLabelEx lnkOpenInOutlook;

		public frmPreview(PreviewArgs args)
		{
			// The factory must exist before InitializeComponent, which passes _webFactory to the
			// DynWebView constructor.
			_webFactory = DynLoader.GetWebFactory(WebOptions.Default);

			this.PreviewArgs = args;

			// A non-empty shellTitle is passed to MessageHandler; otherwise the parameterless
			// constructor is used.
			_messageHandler = CultureUtils.NotEmpty(PreviewArgs.shellTitle) ? new MessageHandler(PreviewArgs.shellTitle) : new MessageHandler();

			_canSetRegValues = true;

			InitializeComponent();

			// The close image is scaled, and the link is hidden and placed flush against the left
			// edge of the close button.
			btnCloseX.Image = UIUtil.scaleImage(btnCloseX, btnCloseX.Image);
			lnkOpenInOutlook.Visible = false;
			lnkOpenInOutlook.Padding = new Padding(0, UIUtil.scale(4), 0, 0);
			lnkOpenInOutlook.Left = btnCloseX.Left - lnkOpenInOutlook.Width;

			webBrowser.ScriptErrorsSuppressed = true;
		}

		private void SendToSideBar(string messageName, params object[] msgParams)
		{
			// Every command goes to PreviewArgs.listenerHWND with an infinite timeout.
			_messageHandler.SafeSendMessage(PreviewArgs.listenerHWND, false, MessageTimeOut.Infinite, messageName, msgParams);
		}

		public void showModal(Win32WindowWrapper owner)
		{
			imgAjax.Show();
			chkKeepOpen.Visible = false;
			// The handler is detached before forcing Checked to true, so the forced value is not
			// stored in the registry as the user's keep-open choice.
			chkKeepOpen.CheckedChanged -= chkKeepOpen_CheckedChanged;
			chkKeepOpen.Checked = true;
			this.AutoSize = false;
			// With no parent window the modal form is kept above other windows.
			if (PreviewArgs.parentHWND == IntPtr.Zero)
				this.TopMost = true;

			showModalForm(owner);
		}

		/// <summary>
		/// If ShowDialog with the owner throws, it retries with no owner. Both failures are only
		/// logged, never rethrown.
		/// </summary>
		private void showModalForm(IWin32Window owner)
		{
			try
			{
				this.ShowDialog(owner);
			}
			catch (Exception ex)
			{
				Log.Error("ShowDialog (" + owner + ") failed.", ex);
				try
				{
					this.ShowDialog();
				}
				catch (Exception ex2)
				{
					Log.Error("ShowDialog() failed.", ex2);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The message handler and web factory are disposed whether or not disposing is true.
			_messageHandler.Dispose();
			_webFactory.Dispose();
			base.Dispose(disposing);
		}

		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			Log.DebugFormat("webBrowser_DocumentCompleted '{0}'", e.Url);
			if (PreviewArgs.isBeldadexPreviewType() && e.Url.AbsolutePath.EndsWith(beldadexTargetPage))
			{
				imgAjax.Hide();

				WebBrowser wb = sender as WebBrowser;
				if (wb == null || wb.Document == null || wb.Document.Body == null)
					return;

				var bodySize = wb.Document.Body.ScrollRectangle.Size;
				// Margins are added to the page body size, e.g. a 400x300 body gives a 420x374
				// form.
				this.Size = new Size(bodySize.Width + 20, bodySize.Height + 74);
			}
			else
			{
				var url = WebHelpers.removeAppSegment(e.Url);
				// Normalizes WopiFrame2.aspx to WopiFrame.aspx, ignoring case, so both frame pages
				// compare equal against urlEndProgressIndication.
				url.Path = Regex.Replace(url.Path, @"WopiFrame2\.aspx", "WopiFrame.aspx", RegexOptions.IgnoreCase);

				if (_canLogIn && PreviewArgs.loginUrl != null)
				{
					// The login-completed pattern uses wildcards; it is turned into a
					// case-insensitive regex and matched against the normalized absolute URL.
					string loginCompletedUrl = com.daltedor.utils.Utils.WildcardToRegex(PreviewArgs.loginUrlCompleted);
					Regex regex = new Regex(loginCompletedUrl, RegexOptions.IgnoreCase);
					string wb = WebHelpers.normalizeUrl(e.Url.AbsoluteUri, normalizeHostName: false, normalizeOfficeAppsUrl: false, keepSchemeInHostName: true);
					if (regex.IsMatch(wb) && webBrowser.IsDocumentLoaded())
					{
						// An anchor carrying the HTML-encoded preview URL is put at the start of
						// the body and clicked, so navigation to the preview starts from inside
						// the logged-in page.
						var script = String.Format("<a id='previewLink' href='{0}'></a>", System.Net.WebUtility.HtmlEncode(PreviewArgs.previewUrl));
						webBrowser.BodyText = script + webBrowser.BodyText;
						webBrowser.ClickElementById("previewLink");
						_canLogIn = false;
					}
				}
				else
				{
					// Query and fragment are ignored, and case is ignored. For example, a
					// completed '.../lib/a.docx?x=2' matches an indication of
					// '.../lib/a.docx?x=1'.
					if (urlEndProgressIndication == null || 0 == Uri.Compare(url.Uri, new Uri(urlEndProgressIndication), UriComponents.Scheme | UriComponents.StrongAuthority | UriComponents.Path, UriFormat.UriEscaped, StringComparison.InvariantCultureIgnoreCase))
					{
						this.imgAjax.Visible = false;
						if (CultureUtils.EndsWithIgnoreCase(e.Url.AbsolutePath, ".pdf"))
						{
							docCompletedTimeStamp = DateTime.Now;
						}
						// Adds this entry to the response list for every matching completion, not
						// only for Office types.
						addResponse("webAppsInstalled");

						Log.DebugFormat("webBrowser_DocumentCompleted : detectOfficeWebApps: {0}, isOfficePreviewType: {1}, _webAppsInstalled: {2}, type:{3}, url:'{4}'",
							PreviewArgs.detectOfficeWebApps, PreviewArgs.isOfficePreviewType(), true, PreviewArgs.previewType, e.Url);
					}

				}
			}
		}

		private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// cancel navigation on links - for now, open it in default browser instead
			if (PreviewArgs.isMailPreviewType())
			{
				// In mail previews every navigation except about:blank and data: URLs is
				// cancelled; those two are let through.
				if (!CultureUtils.EndsWithIgnoreCase(e.Url.ToString(), AboutBlankPage) && !CultureUtils.StartsWithIgnoreCase(e.Url.ToString(), DataUrlScheme))
				{
					if (_createPreview)
					{
						string headerFileName = PreviewArgs.previewUrl;
						try
						{
							// The spinner is shown and the browser disabled until the next
							// RefreshPreview re-enables it.
							imgAjax.Visible = true;
							SendToSideBar("SENDCOMMAND", "DocumentPreviewHandler", "CreatePreview", headerFileName);
							webBrowser.Enabled = false;
						}
						catch (Exception ex)
						{
							Log.Error("Obvaro.Preview - Failed creating preview for " + headerFileName, ex);
						}

					}
					else if (IsBrowserLink(e.Url))
					{
						// Opens http, https and mailto links with the shell's default handler; any
						// other scheme is only logged.
						System.Diagnostics.Process.Start(e.Url.ToString());
					}
					else
					{
						Log.DebugFormat("webBrowser_Navigating: link not opened '{0}'", e.Url);
					}
					e.Cancel = true;
				}
			}
			Log.DebugFormat("webBrowser_Navigating '{0}'", e.Url);
		}

		private static bool IsBrowserLink(Uri url)
		{
			// True only for absolute URIs with the http, https or mailto scheme; false on null.
			return url != null && url.IsAbsoluteUri &&
				(url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps || url.Scheme == Uri.UriSchemeMailto);
		}


		private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
		{
			if (!(sender is HtmlDocument)) return;

			// Lets the context menu show only when the active element is an anchor; ReturnValue
			// false suppresses it.
			if ((sender as HtmlDocument).ActiveElement != null && (sender as HtmlDocument).ActiveElement.DomElement != null && (sender as HtmlDocument).ActiveElement.DomElement.ToString() == "mshtml.HTMLAnchorElementClass")
				e.ReturnValue = true;
			else
				e.ReturnValue = false;
		}

		protected override void WndProc(ref Message m)
		{
			// Inter-process commands and auto-close are handled only for non-modal previews; the
			// second switch applies to all modes.
			if (!PreviewArgs.isModalType())
			{
				switch ((WindowsMessages)m.Msg)
				{
					case WindowsMessages.WM_COPYDATA:
						try
						{
							var cds = Win32.PtrToStructure<Win32.COPYDATASTRUCT>(m.LParam);
							string s = Marshal.PtrToStringUni(cds.lpData);
							if (s == null)
							{
								return;
							}
							// Fields are separated by U+FFF1. A single-field close command quits.
							// Otherwise the first field is dropped, e.g. "x", "a", "b" becomes
							// "a", "b" for PreviewArgs.Create.
							var strings = s.Split(new[] { '\uFFF1' });
							if (strings.Length == 1 && "harmon.ie.Preview.close" == strings[0])
							{
								Win32.PostQuitMessage(0);
							}
							else
							{
								string[] valuesStrings = new string[strings.Length - 1];
								Array.Copy(strings, 1, valuesStrings, 0, valuesStrings.Length);
								PreviewArgs = PreviewArgs.Create(valuesStrings);

								// Posting instead of calling RefreshPreview lets WM_COPYDATA
								// return to the sender before the page reload starts.
								Win32.PostMessage(this.Handle, MSG_REFRESH_PREVIEW, IntPtr.Zero, IntPtr.Zero);
							}
						}
						catch (Exception ex)
						{
							Log.Error("Obvaro.Preview - Failed processing inbound message", ex);
						}
						break;

					case MSG_REFRESH_PREVIEW:
						lnkOpenInOutlook.Visible = PreviewArgs.isMailPreviewType();
						// Authentication is set up for the new URL before RefreshPreview
						// navigates.
						this.webBrowser.InitAuthenticationForUrl(PreviewArgs.previewUrl, PreviewArgs.authArgs);
						RefreshPreview();
						break;
					case WindowsMessages.WM_ACTIVATE:
						var now = DateTime.Now;
						var interval = now - docCompletedTimeStamp;
						Log.DebugFormat("WM_ACTIVATE: {0:X}, {1:X}, IsForegroundWindowProcess: {2}, Now - docCompletedTimeStamp: {3}", (long)(IntPtr)m.WParam, (long)(IntPtr)m.LParam, IsForegroundWindowFromPreviewProcess(m.LParam), interval.Milliseconds);
						// A zero wParam means deactivation. The form quits only when keep-open is
						// unchecked, more than 2400 ms have passed since a PDF loaded, and the
						// window being activated (lParam, or the foreground window when lParam is
						// zero) belongs to another process.
						if (interval.TotalMilliseconds > 2400 && m.WParam == IntPtr.Zero && !chkKeepOpen.Checked)
						{
							var h = m.LParam;
							if (h == IntPtr.Zero)
								h = Win32.GetForegroundWindow();
							if (!IsForegroundWindowFromPreviewProcess(h))
							{
								Win32.PostQuitMessage(0);
							}
						}
						break;
					case MSG_WEBAPPS_NOT_INSTALLED:
						var resBox = MessageBox.Show(this, DisplayStrings.ShouldTurnOffPreview, DisplayStrings.DocumentPreview, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (resBox == DialogResult.Yes)
						{
							var val = resBox == DialogResult.Yes ? bool.FalseString.ToLowerInvariant() : bool.TrueString.ToLowerInvariant();
							// On Yes the site URL and flag, joined by argsDelimiter, are stored
							// under previewDisableSite and the process quits; on No nothing
							// changes.
							RegistryManager.SetPrefKeyValue(previewDisableSite, PreviewArgs.siteUrl + PreviewArgs.argsDelimiter + val);
							Win32.PostQuitMessage(0);
						}
						break;
				}
			}
			switch ((WindowsMessages)m.Msg)
			{
				case MSG_REFRESH_PREVIEW_INTERNAL:
					lnkOpenInOutlook.Visible = PreviewArgs.isMailPreviewType();
					this.webBrowser.InitAuthenticationForUrl(PreviewArgs.previewUrl, PreviewArgs.authArgs);
					RefreshPreview();
					break;
				case WindowsMessages.WM_CREATE:
					if (_canSetRegValues)
					{
						_canSetRegValues = !PreviewArgs.isModalType();
						// Stores this window's handle, modal flag and parent handle.
						RegistryManager.SetPrefKeyValue(previewWindowHandle, Handle.ToString());
						RegistryManager.SetPrefKeyValue(previewWindowIsModal, PreviewArgs.isModalType().ToString());
						RegistryManager.SetPrefKeyValue(previewPopupOwnerWindowHandle, PreviewArgs.parentHWND.ToString());
					}
					break;
				case WindowsMessages.WM_WINDOWPOSCHANGED:
					// Whenever this window moves or changes Z order, the parent's modal popup, if
					// any, is raised to the top without moving, resizing or activating it.
					var hwnd = FindModalPopup();
					if (hwnd != IntPtr.Zero)
						Win32.SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, 0x53u/*SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE | SWP_SHOWWINDOW*/);
					break;
				case WindowsMessages.WM_NCHITTEST:
					base.WndProc(ref m);
					// report the client area as the caption so the window can be dragged
					if ((IntPtr)m.Result == (IntPtr)1/*HTCLIENT*/)
						m.Result = (IntPtr)2/*HTCAPTION*/;
					// Returns early because base.WndProc has already run for this message.
					return;
			}
			base.WndProc(ref m);
		}

		private IntPtr FindModalPopup()
		{
			// An enabled parent has no modal popup, so the search is skipped.
			if (Win32.IsWindowEnabled(PreviewArgs.parentHWND))
				return IntPtr.Zero;

			IntPtr res = IntPtr.Zero;

			Win32.EnumWindows(delegate(IntPtr hwnd, IntPtr par)
			{
				var style = Win32.GetWindowLong(hwnd, Win32.GWL_STYLE);
				var exstyle = Win32.GetWindowLong(hwnd, Win32.GWL_EXSTYLE);

				// Accepts the first visible popup that is neither a tool window nor an app window
				// and whose parent is parentHWND; returning false stops the enumeration.
				if ((style & 0x80000000L/*WS_POPUP*/) != 0 && (style & 0x10000000L/*WS_VISIBLE*/) != 0 &&
					(exstyle & 0x80/*WS_EX_TOOLWINDOW*/) == 0 && (exstyle & 0x40000/*WS_EX_APPWINDOW*/) == 0 &&
					Win32.GetParent(hwnd) == PreviewArgs.parentHWND)
				{
					res = hwnd;
					Log.DebugFormat("Preview found popup {0:X8}, style {1:X}, exstyle {2:X}", (long)hwnd, style, exstyle);
					return false;
				}

				return true;
			});
			return res;
		}

		private void RefreshPreview()
		{
			try
			{
				Log.DebugFormat("RefreshPreview type: {0} url: '{1}'", PreviewArgs.previewType, PreviewArgs.previewUrl);

				_canLogIn = true;
				// A missing value defaults to "True", so keep-open starts checked.
				string value = RegistryManager.GetValue(KeepPreviewWindowOpen, bool.TrueString);
				bool keepOpen;
				// When the value does not parse, keepOpen stays false. A modal preview stays kept open
				// whatever the stored choice.
				Boolean.TryParse(value, out keepOpen);
				chkKeepOpen.Checked = keepOpen || PreviewArgs.isModalType();
				string title = PreviewArgs.itemName;
				// The title is limited to the width between its left edge and the link, and to the
				// link's height.
				lblTitle.MaximumSize = new System.Drawing.Size(lnkOpenInOutlook.Location.X - lblTitle.Location.X, lnkOpenInOutlook.Size.Height);
				lblTitle.Text = title;
				if (!this.PreviewArgs.isSimplePreviewType())
					this.webBrowser.SetCookieForBrowserControl(PreviewArgs.authArgs.cookies,
																			  PreviewArgs.authArgs.betweenCookiesDelimiter,
																			  PreviewArgs.authArgs.cookiePartsDelimiter);
				webBrowser.Stop();
				webBrowser.Reset();
				webBrowser.AllowWebBrowserDrop = false;
				this.imgAjax.Visible = true;
				this.webBrowser.Enabled = true;

				if (webBrowser.IsDocumentLoaded())
					webBrowser.ContextMenuShowing -= Document_ContextMenuShowing;

				// Branches are tested in this order, so an args object matching several types uses
				// the first one.
				if (PreviewArgs.isImagePreviewType())
				{
					webBrowser.DocumentText = @"<html>
                            <head>
                            <script>
                            function resizeToMax(id){
                                myImage = new Image();
                                var img = document.getElementById(id);
                                myImage.src = img.src; 
                                if(myImage.width > myImage.height){
    	                            img.style.width = '100%';
                                } else {
    	                            img.style.height = '100%';
                                }
                            }
                            </script>
                            </head>" +
						string.Format("<img id='image' alt='{0}' title='{0}' src='{1}' onload='resizeToMax(this.id)'>", System.Net.WebUtility.HtmlEncode(PreviewArgs.itemName), PreviewArgs.previewUrl.Replace("'", "&apos;"));
					// The inline image page has no target URL, so any completion hides the
					// spinner.
					urlEndProgressIndication = null;
					addResponse("previewtype_image" + PreviewArgs.previewUrl);
				}
				else if (PreviewArgs.isBeldadexPreviewType())
				{
					navigate();
				}
				else if (PreviewArgs.isSimplePreviewType())
				{
					NavigateToSimpleWindow();
				}
				else if (PreviewArgs.isMailPreviewType())
				{
					// extraArgs names a file holding the mail HTML.
					var headerFile = PreviewArgs.extraArgs;
					this.imgAjax.Visible = false;
					if (!string.IsNullOrEmpty(headerFile))
					{
						var sr = new StreamReader(headerFile);
						string body = sr.ReadToEnd().Trim();
						sr.Close();
						// Trailing digits mark a mail that needs preview creation. For example, a
						// body ending in "</html>12" sets _createPreview and is shown without
						// "12".
						Regex r = new Regex(@"\d+$");
						_createPreview = r.IsMatch(body);
						if (_createPreview)
							body = r.Replace(body, string.Empty);

						// An already loaded document is replaced through OpenNew before
						// DocumentText is set.
						if (webBrowser.IsDocumentLoaded())
							webBrowser.OpenNew(false);
						webBrowser.DocumentText = body;
						urlEndProgressIndication = null;
					}
				}
				else if (PreviewArgs.isNotSupportedPreviewType())
				{
					string ext;
					try
					{
						// A failed extension lookup is treated as no extension.
						ext = com.daltedor.utils.Utils.GetExtension(PreviewArgs.itemName);
					}
					catch
					{
						ext = String.Empty;
					}
					string message;
					if (String.IsNullOrEmpty(ext))
						message = Obvaro.Preview.Properties.DisplayStrings.NotSupportedForItems;
					else
						if (CultureUtils.EqualsIgnoreCase(ext, MSG_EXTENSION))
							message = Obvaro.Preview.Properties.DisplayStrings.NotSupportedForMailItem;
						else
							message = String.Format(Obvaro.Preview.Properties.DisplayStrings.NotSupported, System.Net.WebUtility.HtmlEncode(ext));
					addResponse("NotSupported");
					if (webBrowser.IsDocumentLoaded())
						webBrowser.OpenNew(false);
					webBrowser.DocumentText = string.Format("<h3 align='center' >{0}</h3>", message);
					urlEndProgressIndication = null;
					Log.DebugFormat("webBrowser.DocumentText: {0}", webBrowser.DocumentText);
				}
				else
				{
					// A login URL is loaded first; DocumentCompleted later clicks through to the
					// preview URL.
					if (PreviewArgs.loginUrl != null)
						webBrowser.Url = PreviewArgs.loginUrl;
					else
					{
						navigate();
					}
				}
			}
			catch (Exception e)
			{
				Log.Error("Preview failed", e);
			}

			// Runs after every refresh, even a failed one, and stores private memory in whole MB,
			// e.g. 157286400 bytes gives "150".
			RegistryManager.SetPrefKeyValue(previewProcessMemory, (Process.GetCurrentProcess().PrivateMemorySize64 / (1024 * 1024)).ToString());
		}

		private void NavigateToSimpleWindow()
		{
			// Local pages are read from the path in previewUrl; a read failure is only logged.
			if (PreviewArgs.loadPageLocally)
			{
				try
				{
					string html = File.ReadAllText(PreviewArgs.previewUrl);
					webBrowser.DocumentText = html;
				}
				catch (Exception ex)
				{
					Log.Error("Failed reading obvaro notification locally", ex);
				}
			}
			else
			{
				webBrowser.Navigate(PreviewArgs.previewUrl);
			}
		}

		private void navigate()
		{
			webBrowser.Url = PreviewArgs.previewUrl;
			// "%2F" is decoded so the indication compares equal to the slash-separated path
			// reported on completion.
			urlEndProgressIndication = PreviewArgs.previewUrl.Replace("%2F", "/");
			addResponse(PreviewArgs.previewUrl);
		}

		private void addResponse(string str)
		{
			// Without a previewId no response is recorded.
			if (this.PreviewArgs.previewId == null) return;
			string values = RegistryManager.GetPrefKeyValue(previewResponse + PreviewArgs.previewId, string.Empty);
			if (!string.IsNullOrEmpty(values))
			{
				values = values + ",";
			}
			// Entries are joined by commas, e.g. an existing "a" plus "b" stores "a,b".
			RegistryManager.SetPrefKeyValue(previewResponse + PreviewArgs.previewId, values + str);
		}

		private bool firstTime = true;

		private void frmPreview_Load(object sender, EventArgs e)
		{
			// Starts the owner watch before the first refresh.
			CloseIfOwnerClosed();

			webBrowser.Reset();
			if (PreviewArgs.isBeldadexPreviewType())
				webBrowser.ObjectForScripting = new BeldadexETMScriptingObject(this);

			webBrowser.IsWebBrowserContextMenuEnabled = false;
			webBrowser.AllowWebBrowserDrop = false;
			RefreshPreview();
			// RefreshPreview runs once now and again when the posted message is handled, after
			// authentication for the URL has been set up.
			Win32.PostMessage(this.Handle, MSG_REFRESH_PREVIEW_INTERNAL, IntPtr.Zero, IntPtr.Zero);
		}

		private bool IsForegroundWindowFromPreviewProcess(IntPtr fgWnd)
		{
			uint pid;

			Win32.GetWindowThreadProcessId(fgWnd, out pid);
			// True when the window's owning process id equals this process's id.
			bool res = (ulong)pid == (ulong)Process.GetCurrentProcess().Id;
			return res;
		}

		private void frmPreview_Deactivate(object sender, EventArgs e)
		{
			Log.Debug("frmPreview_Deactivate");
		}

		private void chkKeepOpen_CheckedChanged(object sender, EventArgs e)
		{
			// Persists the user's choice for later previews.
			RegistryManager.SetValue(KeepPreviewWindowOpen, chkKeepOpen.Checked.ToString());
		}

		private void btnCloseX_Click(object sender, MouseEventArgs e)
		{
			// Wired to MouseUp, so only a left-button release closes the form.
			if (e.Button == MouseButtons.Left)
				Close(DialogResult.Cancel);
		}

		private void frmPreview_FormClosed(object sender, FormClosedEventArgs e)
		{
			Log.Debug("frmPreview_FormClosed");
			// Focus returns to the parent, if any, before the application exits.
			if (PreviewArgs.parentHWND != IntPtr.Zero)
				Win32.SetForegroundWindow(PreviewArgs.parentHWND);
			Application.Exit();
		}

		private void frmPreview_Activated(object sender, EventArgs e)
		{
			// On the first activation only, focus is handed back to the parent when keep-open is
			// checked.
			if (firstTime && chkKeepOpen.Checked && PreviewArgs.parentHWND != IntPtr.Zero)
			{
				Win32.SetForegroundWindow(PreviewArgs.parentHWND);
			}
			firstTime = false;
		}

		private void CloseIfOwnerClosed()
		{
			if (PreviewArgs.parentHWND != IntPtr.Zero)
			{
				var timer = new Timer();
				timer.Tick += (sender, e) =>
				{
					if (!Win32.IsWindow(PreviewArgs.parentHWND))
						Win32.PostQuitMessage(0);
				};
				// Every 5 seconds the parent handle is checked; once it is no longer a window, the
				// process quits.
				timer.Interval = 5000;
				timer.Start();
			}
		}

		private void lnkOpenInOutlook_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string headerFileName = PreviewArgs.previewUrl;
			try
			{
				// Asks the listener to open the item named by previewUrl; a failure is only
				// logged.
				SendToSideBar("SENDCOMMAND", "DocumentPreviewHandler", "OpenInOutlook", headerFileName);
			}
			catch (Exception ex)
			{
				Log.Error("Obvaro.Preview - Failed opening msg " + headerFileName, ex);
			}
		}

		/// <summary>
		/// Script in the template page calls TemplateSelected. The values are stored before Close,
		/// so the FormClosed handler sees them and sends OPENTEMPLATE only when an item was
		/// selected.
		/// </summary>
		[ComVisibleAttribute(true)]
		public class BeldadexETMScriptingObject
		{
			private readonly frmPreview _owner;
			private bool _itemSelected;
			private string _templateUrl;
			public BeldadexETMScriptingObject(frmPreview owner) : base()
			{
				_owner = owner;
				_owner.FormClosed += form_closed;
			}

			public void TemplateSelected(bool itemSelected, string templateUrl)
			{
				_itemSelected = itemSelected;
				_templateUrl = templateUrl;
				_owner.Close(DialogResult.OK);
			}

			public void form_closed(object sender, System.EventArgs args)
			{
				if (_itemSelected)
					_owner.SendToSideBar("OPENTEMPLATE", _templateUrl, _owner.PreviewArgs.contentTypeId);
			}
		}
	}
}
