/*
 * A Windows Forms window that hosts a web view for an owner window and serves as its message
 * bridge. Outside debug mode it hides itself and sends the owner a HOSTWINDOW message carrying its
 * own handle and the view's handle. Outbound traffic goes through SendToSideBar to OwnerHWND.
 * Inbound commands arrive as WM_COPYDATA strings, which WndProc splits and dispatches. Promise
 * results come back through ResolvePromise and FailPromise, which call page script functions on
 * the UI thread. Navigate, REFRESH and NAVIGATE all share the URL and auth arguments held in
 * _browserHostArgs, and DisplayHtml tracks its temp file in _lastTmpFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using obvaro.BrowserHost.Properties;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using com.daltedor.utils;

namespace Obvaro.BrowserHost
{
    public class BrowserHost : Form, IBrowserHost
    {
        /// <summary>
        /// These are the first tokens of inbound messages. RESOLVE_PROMISE and FAIL_PROMISE also
        /// name the page script functions that get invoked.
        /// </summary>
        private const string SET_FOCUS_MSG = "SET_FOCUS";
        private const string SET_SIZE_MSG = "SET_SIZE";
        private const string CLOSE_MSG = "CLOSE";
        private const string REFRESH_MSG = "REFRESH";
        private const string GET_PROC_MEMSIZE_MSG = "GET_PROC_MEMSIZE_MSG";
        private const string RESP = "_RESP_";
        private const string NAVIGATE_MSG = "NAVIGATE";
        private const string INVOKE_JS_MSG = "INVOKE_JS_MSG";
        private const string SHOW_ERROR_PAGE = "SHOW_ERROR_PAGE";
        private const string DOCUMENT_COMPLETED = "DOCUMENT_COMPLETED";
        private const string RESOLVE_PROMISE = "resolvePromise";
        private const string FAIL_PROMISE = "failPromise";

        /// <summary>
        /// These NewWindow3 flag bits let webBrowser_NewWindow3 ignore first-window requests unless
        /// the window-suggestion bit is also set.
        /// </summary>
        private const uint NewWindowFirst = 0x4;
        private const uint NewWindowSuggestWindow = 0x40000;

        DynWebView webBrowser;

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This must be assigned before InitializeComponent runs, because the DynWebView is built
        /// from it.
        /// </summary>
        private IWebFactory _webFactory; 
        private readonly BrowserHostArgs _browserHostArgs;
        private DialogBrowserForm _childForm;
        /// <summary>
        /// Path of the HTML temp file DisplayHtml wrote last, so the next display or Dispose can
        /// delete it.
        /// </summary>
        private string _lastTmpFile;
        private readonly MessageHandler _messageHandler;
        private IContainer components = null;

        private void InitializeComponent()
        {
            webBrowser = new DynWebView(_webFactory, true);
            SuspendLayout();
            // 
            // webBrowser
            // 
            webBrowser.Location = new Point(0, 0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "webBrowser";
            webBrowser.Size = new Size(250, 250);
            webBrowser.TabIndex = 0;
            // 
            // BrowserHost
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 262);
            Controls.Add(webBrowser);
            Name = "BrowserHost";
            Text = "Browser Host";
            ResumeLayout(false);
        }

        public BrowserHost(BrowserHostArgs browserHostArgs)
        {
            _browserHostArgs = browserHostArgs;
            _messageHandler = new MessageHandler();
            
            // The web factory has to be obtained before InitializeComponent, which passes
            // _webFactory to the DynWebView constructor.
            var _webOptions = new WebOptions();
            
            _webOptions.AccessLocalFiles = _browserHostArgs.AllowLocalFileAccess;

            _webFactory = DynLoader.GetWebFactory(_webOptions);

            if (!_browserHostArgs.Debug)
            {
                FormBorderStyle = FormBorderStyle.None;
            }
            ControlBox = false;
            InitializeComponent();
            webBrowser.BackColor = SystemColors.Window;

            // In debug mode the form stays visible with the view filling it. Otherwise the form is
            // minimized and kept off the taskbar, because OnLoad hands the view to the owner.
            if (_browserHostArgs.Debug)
            {
                webBrowser.Dock = DockStyle.Fill;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
            }
            
            // Plugins are notified only after the web view exists, so they can already work with
            // this host.
            foreach (var browserHostListener in _browserHostArgs.plugins)
                browserHostListener.OnCreate(this, _browserHostArgs);
        }

        /// <summary>
        /// Flags 0x4 alone returns without opening anything, while 0x40004 continues. Assigning the
        /// dialog's Application to PPDisp makes the new window open inside that dialog.
        /// </summary>
        private void webBrowser_NewWindow3(object sender, NewWindow3EventArgs e)
        {
            if ((e.Flags & NewWindowFirst) != 0 && (e.Flags & NewWindowSuggestWindow) == 0)
                return;

            var sendingBrowser = (WebBrowser)sender;

            // Script errors stay suppressed in the child dialog for every URL except those
            // containing this host.
            var isAuthDialog = sendingBrowser.Url.AbsoluteUri.Contains(@"colla.ge");
            var childDialog = new DialogBrowserForm { Text = _browserHostArgs.AppName, ShouldSuppressScripErrors = !isAuthDialog };
            childDialog.Show();
            e.PPDisp = childDialog.Application;
         
            //cerry pick the new window creation request
            if (_childForm != null && (e.Flags & NewWindowFirst) == 0)
            {
                childDialog.SetParentEvents(_childForm);
                _childForm.Hide();
            }
            _childForm = childDialog;
        }

        public object ObjectForScripting
        {
            get { return webBrowser.ObjectForScripting; }
            set { webBrowser.ObjectForScripting = value; }
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // DOCUMENT_COMPLETED is sent to the owner after every finished page load, not just the
            // first one.
            foreach (var plugin in _browserHostArgs.plugins)
                plugin.OnLoad();

            webBrowser.DocumentCompleted += (sender, args) => SendCommand(DOCUMENT_COMPLETED);

            if (_browserHostArgs.HideJsErrors)
            {
                webBrowser.ScriptErrorsSuppressed = true;
            }

            webBrowser.IsWebBrowserContextMenuEnabled = _browserHostArgs.AllowContextMenu;

            // The owner-watch timer starts first. The view is then taken out of this form's
            // controls and the form is hidden before the handles go to the owner. Navigation
            // starts last, in both modes.
            if (!_browserHostArgs.Debug)
            {
                CloseIfOwnerClosed();
                Controls.Remove(webBrowser);
                Hide();
                HostWindow(Handle, webBrowser.Handle, _browserHostArgs.ExternalContext);
            }
            
            Navigate();
        }

        public void HostWindow(IntPtr windowListener, IntPtr window, string context)
        {
            // Both handles are sent as decimal strings produced by IntPtr.ToString.
            Log.DebugFormat("Sending host window windowLis={0}, window={1}, context={2}", windowListener, window, context);
            SendToSideBar("HOSTWINDOW", new[] { windowListener.ToString(), window.ToString(), context });
        } 

        public void SendCommand(string commandName, params string[] commandArgs)
        {
            // The external context and command name are combined with the caller's arguments.
            // SendCommandSync selects between the SENDCOMMANDSYNC and SENDCOMMAND message names.
            if(Log.IsDebugEnabled) Log.DebugFormat("SendCommand commandName={0}, args=\"{1}\", isSync={2}", commandName, commandArgs.Join(", "), _browserHostArgs.SendCommandSync);
            var args = commandArgs.InsertAll(new[] { _browserHostArgs.ExternalContext, commandName });
            SendToSideBar(_browserHostArgs.SendCommandSync ? "SENDCOMMANDSYNC" : "SENDCOMMAND" , args);
        }

        public void SendPromiseCommand(string promiseId, string commandName, params string[] commandArgs)
        {
            if (Log.IsDebugEnabled) Log.DebugFormat("SendCommand commandName={0}, args=\"{1}\", isSync={2}", commandName, commandArgs.Join(", "), _browserHostArgs.SendCommandSync);
            // This form's handle travels with the promise id so the owner can address its reply to
            // this window, which WndProc handles as resolvePromise or failPromise.
            var args = commandArgs.InsertAll(new[] { promiseId, Handle.ToString(), _browserHostArgs.ExternalContext, commandName });
            SendToSideBar("SENDPROMISECOMMAND", args);
        }

        public void InvokeScript(Action<string> callback, string name, params string[] parameters)
        {
            webBrowser.InvokeScript(callback, name, parameters);
        }

        public void ResolvePromise(string promiseId, string res)
        {
            // BeginInvoke moves the script call to the UI thread, because RunPromise calls this
            // from a worker thread. The script is called as resolvePromise(promiseId, res) with no
            // callback.
            this.BeginInvoke(() => InvokeScript(null, RESOLVE_PROMISE, promiseId, res));
        }

        public void FailPromise(string promiseId, string message, string exName)
        {
            // For example, message "Timeout" with an empty exName produces {"message":"Timeout"}.
            // A non-empty exName adds className.
            var failure = ExtJson.CreateJsonObj();
            failure["message"] = message;
            if (exName.NotEmpty()) failure["className"] = exName;
            this.BeginInvoke(() => InvokeScript(null, FAIL_PROMISE, promiseId, ExtJson.toJsonString(failure)));
            
        }

        public void RunPromise(string promiseId, Func<string> func)
        {
            // The function runs on a separate thread, and its return value resolves the promise.
            // Any exception is logged and passed to IBrowserHostExt.FailPromise, so the page
            // always gets an answer unless that call itself fails.
            Localize.StartThread(delegate
                                   {
                                       try
                                           {
                                               this.ResolvePromise(promiseId, func());
                                           }
                                       catch (Exception e)
                                           {
                                               Log.Error(string.Format("Promise {0} Failed.", promiseId), e);
                                               IBrowserHostExt.FailPromise(this, promiseId, e);
                                           }
                                   });
      
        }

        private void SendToSideBar(string messageName, params string[] msgParams)
        {
            // Every outbound message goes to OwnerHWND with a timeout made by casting
            // long.MaxValue to MessageTimeOut.
            _messageHandler.SafeSendMessage
                (_browserHostArgs.OwnerHWND, 
                    false, 
                    (MessageTimeOut)long.MaxValue,
                    messageName,
                    msgParams);
        }

        protected override void WndProc(ref Message m)
        {
            // Only WM_COPYDATA is interpreted, and base.WndProc still runs for every message.
            // lpData is read as a null-terminated UTF-16 string.
            if (m.Msg == Win32.WM_COPYDATA)
            {
                string msg = null;
                try
                {
                    var rData = Win32.PtrToStructure<Win32.COPYDATASTRUCT>(m.LParam);
                    msg = Marshal.PtrToStringUni(rData.lpData);
                    if (msg == null) return;
                    var parts = msg.Split(new[] { '\uFFF1' }, StringSplitOptions.None);
                    switch (parts[0])
                    {
                        case CLOSE_MSG:
                            // This ends the message loop instead of closing the form.
                            Win32.PostQuitMessage(0);
                            break;
                        case SET_FOCUS_MSG:
                            webBrowser.Focus();
                            break;
                        case SET_SIZE_MSG:
                            webBrowser.Size = new Size(int.Parse(parts[1]), int.Parse(parts[2]));
                            break;
                        case REFRESH_MSG:
                            // Extra tokens replace the stored auth arguments, built from parts
                            // starting at index 1, before authentication is reinitialized and the
                            // page refreshed.
                            if (parts.Length > 1)
                                _browserHostArgs.authArgs = AuthArgs.Create(parts.SubArray(1, 5));
                            webBrowser.InitAuthenticationForUrl(_browserHostArgs.Url, _browserHostArgs.authArgs);
                            webBrowser.Refresh();
                            break;
                        case GET_PROC_MEMSIZE_MSG:
                            // The reply is written to a registry key named
                            // GET_PROC_MEMSIZE_MSG_RESP_ followed by the context, not sent as a
                            // message. The value is private memory in whole MiB by integer
                            // division, so 157,286,400 bytes gives "150".
                            RegistryManager.SetPrefKeyValue("GET_PROC_MEMSIZE_MSG" + RESP + _browserHostArgs.ExternalContext, (Process.GetCurrentProcess().PrivateMemorySize64 / (1024 * 1024)).ToString());
                            break;
                        case NAVIGATE_MSG:
                            // The stored URL is replaced, so a later REFRESH reuses it. Auth
                            // arguments are taken from index 2 onward.
                            _browserHostArgs.Url = parts[1];
                            if (parts.Length > 2)
                                _browserHostArgs.authArgs = AuthArgs.Create(parts.SubArray(2, 5));
                            Navigate();
                            break;
                        case INVOKE_JS_MSG:
                            // parts[1] is the function name and parts[2] must parse as a bool,
                            // otherwise an exception is thrown and logged. The remaining parts are
                            // the script arguments. When the bool is true, the result goes back as
                            // the command "<method>_RESPONSE".
                            var waitForReturnValue = bool.Parse(parts[2]);
                            var method = parts[1];
                            Action<String> callback = val =>
                                                          {
                                                              if(waitForReturnValue)
                                                                  SendCommand(method + "_RESPONSE", val);
                                                          };
                            InvokeScript(callback, method, parts.SubArray(3));
                            break;
                        case RESOLVE_PROMISE:
                            ResolvePromise(parts[1],parts[2]);
                            break;
                        case FAIL_PROMISE:
                            FailPromise(parts[1], parts[2], parts[3]);
                            break;
                        case SHOW_ERROR_PAGE:
                            ShowError(parts[1], parts[2]);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Obvaro.BrowserHost - Failed processing inbound message"+ msg, e);
                }
            }
            base.WndProc(ref m);
        }

        private void Navigate()
        {
            // Authentication is set up on every call, even for about:blank. about:blank itself is
            // never navigated to, so the current page stays.
            webBrowser.InitAuthenticationForUrl(_browserHostArgs.Url, _browserHostArgs.authArgs);

            if (_browserHostArgs.Url != "about:blank")
            {
                webBrowser.AllowWebBrowserDrop = false;
                webBrowser.Navigate(_browserHostArgs.Url);
            }
        }

        private void ShowError(string title, string body)
        {
            // Title and body are HTML-encoded before they fill the template's placeholders.
            DisplayHtml(string.Format(DisplayStrings.errorHtmlTemplate,
                System.Net.WebUtility.HtmlEncode(title),
                System.Net.WebUtility.HtmlEncode(body)));
        }

        private void DisplayHtml(string html)
        {
            // The view is first moved to about:blank, then the previous file is deleted and a new
            // temp file is written and navigated to. If anything throws, the HTML is assigned
            // directly to DocumentText. For example, an empty name from CreateTmpFile makes
            // WriteAllText throw and triggers that path.
            try
            {
                //Workaround for WebBrowser keeping reference to files
                webBrowser.Url = "about:blank";
                DeleteTmpFile();
                var filename = CreateTmpFile();
                _lastTmpFile = filename;
                System.IO.File.WriteAllText(filename, html);
                webBrowser.Navigate(filename);
            }
            catch (Exception)
            {
                webBrowser.DocumentText = html;
            }
        }

        private void DeleteTmpFile()
        {
            // _lastTmpFile is cleared only when the delete succeeds, so a failed delete is retried
            // on the next display or on Dispose.
            if (string.IsNullOrEmpty(_lastTmpFile)) return;
            try
            {
                System.IO.File.Delete(_lastTmpFile);
                _lastTmpFile = null;
            }
            catch (Exception e)
            {
                LogMethods.Error(Log, e, "Unable to delete TEMP file: ");
            }
        }

        private static string CreateTmpFile()
        {
            string fileName;
            try
            {
                // GetTempFileName creates an empty file on disk. On any failure, the error is
                // logged and String.Empty is returned instead.
                fileName = System.IO.Path.GetTempFileName();
                var fileInfo = new System.IO.FileInfo(fileName);
                fileInfo.Attributes = System.IO.FileAttributes.Temporary;
            }
            catch (Exception e)
            {
                LogMethods.Error(Log, e, "Unable to create TEMP file or set its attributes: ");
                fileName = String.Empty;
            }

            return fileName;
        }

        private void CloseIfOwnerClosed()
        {
            // This WinForms timer ticks on the UI thread every 5000 ms. It posts a quit message
            // once OwnerHWND no longer names a window, so the host exits within about five seconds
            // of its owner.
            var timer = new Timer();
            timer.Tick += (sender, e) =>
                             {
                                 if (!Win32.IsWindow(_browserHostArgs.OwnerHWND))
                                 {
                                     Win32.PostQuitMessage(0);
                                 }
                             };
            timer.Interval = 5000;
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The message handler is disposed and the temp file deleted whatever the value of
            // disposing.
            _messageHandler.Dispose();
            DeleteTmpFile();
            base.Dispose(disposing);
        }
    }
}
