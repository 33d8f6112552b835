/*
 * A WinForms user control that hosts a browser control produced by an IWebFactory. The browser is
 * created lazily, once this control's window handle exists. Until the engine signals readiness
 * through RunOnInit, settings such as URL, script-error suppression, context menu, drop and
 * scripting object are kept in fields. The init callback copies them onto the browser and
 * subscribes to its events, which are re-raised with this control as sender. Size, focus and back
 * color are mirrored onto the hosted control. InvokeScript, Reset, Stop and Navigate call the
 * browser without a null check, so they require the handle to have been created first.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Native
{
    public class DynWebView : UserControl
    {
        #region Data members
        /// <summary>
        /// Used only on handle creation; if it is null, CreateWebBrowser throws
        /// InvalidOperationException at that point.
        /// </summary>
        private readonly IWebFactory _factory;
        IWebBrowser _browser = null;
        private string _url;
        private bool _supressScriptErrors;
        private bool _contextMenuEnabled;
        private bool _allowWebBrowserDrop;
        private object _objectForScripting;
        private bool _useClientSite;
        /// <summary>
        /// Set only inside the RunOnInit callback, so the Url getter does not read the engine's URL
        /// before it is ready.
        /// </summary>
        private bool _browserInitialized;
        #endregion

        /// <summary>
        /// useClientSite is passed unchanged to factory.CreateWebBrowser.
        /// </summary>
        public DynWebView(IWebFactory factory, bool useClientSite)
        {
            _useClientSite = useClientSite;
            _url = null;
            _supressScriptErrors = false;
            _contextMenuEnabled = true;
            _allowWebBrowserDrop = true;
            _objectForScripting = null;
            _browser = null;
            _factory = factory;

            BackColor = System.Drawing.SystemColors.Window;
            InitializeComponent();
            Resize += new EventHandler(DynWebBrowser_Resize);
            GotFocus += new EventHandler(DynWebBrowser_GotFocus);
            // The browser is built on the first handle creation, not in the constructor; the null
            // check in the handler keeps a recreated handle from producing a second browser.
            HandleCreated += new EventHandler(DynWebView_HandleCreated);
        }

        private void DynWebView_HandleCreated(object sender, EventArgs e)
        {
            if (_browser == null)
                CreateWebBrowser(_factory);
        }

        private void DynWebView_BackColorChanged(object sender, EventArgs e)
        {
            if (_browser != null)
            {
                Control ctlBrowser = _browser.getControl();
                if (ctlBrowser != null)
                    ctlBrowser.BackColor = BackColor;
            }
        }        


        /// <summary>
        /// Requires the browser to exist, so it fails if called before the handle is created.
        /// </summary>
        public void InvokeScript( Action<string> callback, string name, params string[] parameters)
        {
            _browser.InvokeScript(callback, name, parameters);
        }

        private void CreateWebBrowser(IWebFactory factory)
        {
            if (factory == null)
                throw new InvalidOperationException();

            // If the factory returns null, nothing is added, and every wrapper member that checks
            // _browser then does nothing or returns its default.
            _browser = factory.CreateWebBrowser(_useClientSite);
            if (_browser != null)
            {
                Control ctlBrowser = _browser.getControl();
                Controls.Add(ctlBrowser);

                // Forces the hosted control's own handle to exist before its layout is set and
                // RunOnInit is registered.
                if (!ctlBrowser.Created)
                    ctlBrowser.CreateControl();

                ctlBrowser.Location = new System.Drawing.Point(0, 0);
                ctlBrowser.Size = Size;
                ctlBrowser.Visible = true;
                ctlBrowser.BackColor = BackColor;

                // Runs when the engine reports it is ready. Setters used between creation and this
                // point already wrote to the browser, and the fields re-applied here hold those
                // same values.
                _browser.RunOnInit(new MethodInvoker(()=>
                {
                    _browserInitialized = true;
                    _browser.Navigated += new WebBrowserNavigatedEventHandler(_browser_Navigated);
                    _browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_browser_DocumentCompleted);
                    _browser.StartNavigate += new EventHandler<BrowserExtendedNavigatingEventArgs>(_browser_StartNavigate);
                    _browser.Navigating += new WebBrowserNavigatingEventHandler(_browser_Navigating);
                    _browser.ContextMenuShowing += new HtmlElementEventHandler(_browser_ContextMenuShowing);

                    _browser.IsWebBrowserContextMenuEnabled = _contextMenuEnabled;
                    _browser.ScriptErrorsSuppressed = _supressScriptErrors;
                    _browser.AllowWebBrowserDrop = _allowWebBrowserDrop;
                    if (_objectForScripting != null)
                        _browser.ObjectForScripting = _objectForScripting;
                    // Navigates only when a URL was cached and differs from the current one, so an
                    // identical address does not trigger a reload.
                    if (_url != null && _url != _browser.Url)
                        _browser.Url = _url;
                }));
            }
        }

        private void _browser_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            if (ContextMenuShowing != null)
                ContextMenuShowing(this, e);
        }
        #region Events Forward

        /// <summary>
        /// These fire only after initialization, since the browser subscriptions are made in the
        /// RunOnInit callback.
        /// </summary>
        public event WebBrowserNavigatedEventHandler Navigated;
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;
        public event WebBrowserNavigatingEventHandler Navigating;
        public event HtmlElementEventHandler ContextMenuShowing;

        private void _browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (Navigating != null)
                Navigating(this, e);
        }

        private void _browser_StartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            if (StartNavigate != null)
                StartNavigate(this, e);
        }

        private void _browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (DocumentCompleted != null)
                DocumentCompleted(this, e);
        }

        private void _browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (Navigated != null)
                Navigated(this, e);
        }

        #endregion

        #region IWebBrowser+2 Implementation


        /// <summary>
        /// The getter refreshes the cached field from the browser when one exists, so the value
        /// re-applied at init matches what the engine last reported.
        /// </summary>
        public bool ScriptErrorsSuppressed
        {
            get
            {
                if (_browser != null)
                    _supressScriptErrors = _browser.ScriptErrorsSuppressed;
                return _supressScriptErrors;
            }
            set
            {
                _supressScriptErrors = value;
                if (_browser != null)
                    _browser.ScriptErrorsSuppressed = _supressScriptErrors;
            }
        }

        /// <summary>
        /// Example: setting Url to "a" before the handle exists stores _url = "a" only; the getter
        /// returns "a", and once the engine is ready the callback assigns "a" to the browser
        /// because it differs from the browser's URL.
        /// </summary>
        public string Url
        {
            get
            {
                if (_browser != null && _browserInitialized)
                    _url = _browser.Url;
                return _url;
            }
            set
            {
                _url = value;
                if (_browser != null)
                    _browser.Url = _url;
            }
        }

        public bool IsWebBrowserContextMenuEnabled
        {
            get
            {
                if (_browser != null)
                    _contextMenuEnabled = _browser.IsWebBrowserContextMenuEnabled;
                return _contextMenuEnabled;
            }
            set
            {
                _contextMenuEnabled = value;
                if (_browser != null)
                    _browser.IsWebBrowserContextMenuEnabled = value;
            }
        }

        /// <summary>
        /// Unlike Url, this is not cached: without a browser the getter returns "" and the setter
        /// drops the value.
        /// </summary>
        public string DocumentText
        {
            get
            {
                if (_browser != null)
                    return _browser.DocumentText;
                return "";
            }
            set
            {
                if (_browser !=null)
                    _browser.DocumentText = value;
            }
        }

        public string BodyText
        {
            get
            {
                if (_browser != null)
                    return _browser.BodyText;
                return "";
            }
            set
            {
                if (_browser != null)
                    _browser.BodyText = value;
            }
        }

        /// <summary>
        /// Ignored when no browser exists.
        /// </summary>
        public void ClickElementById(string id)
        {
            if (_browser != null)
                _browser.ClickElementById(id);
        }

        /// <summary>
        /// Passes focus straight to the hosted control so keyboard input reaches the page.
        /// </summary>
        void DynWebBrowser_GotFocus(object sender, EventArgs e)
        {
            if (_browser != null)
                _browser.getControl().Focus();
        }

        
        /// <summary>
        /// Keeps the hosted control, placed at 0,0 in CreateWebBrowser, covering the whole client
        /// area.
        /// </summary>
        void DynWebBrowser_Resize(object sender, EventArgs e)
        {
            if (_browser != null)
                _browser.getControl().Size = this.Size;
        }

        public void Reset()
        {
            _browser.Reset();
        }

        public void Stop()
        {
            _browser.Stop();
        }

        public void Navigate(string urlString)
        {
            _browser.Navigate(urlString);
        }

        /// <summary>
        /// Returns false until the browser exists.
        /// </summary>
        public bool IsDocumentLoaded()
        {
            return _browser == null ? false : _browser.IsDocumentLoaded();
        }

        /// <summary>
        /// The getter returns the cached value without reading the browser, unlike
        /// ScriptErrorsSuppressed and IsWebBrowserContextMenuEnabled.
        /// </summary>
        public bool AllowWebBrowserDrop
        {
            get
            {
                return _allowWebBrowserDrop;
            }
            set
            {
                _allowWebBrowserDrop = value;
                if (_browser != null)
                    _browser.AllowWebBrowserDrop = value;
            }

        }

        public void OpenNew(bool replace)
        {
            if (_browser != null)
                _browser.OpenNew(replace);
        }

        /// <summary>
        /// The value is cached and applied at init when non-null, so it can be set before the
        /// handle exists.
        /// </summary>
        public Object ObjectForScripting
        {
            get
            {
                return _objectForScripting;
            }
            set
            {
                _objectForScripting = value;
                if (_browser != null)
                    _browser.ObjectForScripting = value;
            }

        }

        /// <summary>
        /// Not cached: cookies given before the browser exists are ignored.
        /// </summary>
        public void SetCookieForBrowserControl(string cookies,
            string betweenCookiesDelimiter, string cookiePartsDelimiter)
        {
            if (_browser != null)
                _browser.SetCookieForBrowserControl(cookies,
              betweenCookiesDelimiter, cookiePartsDelimiter);
        }



        /// <summary>
        /// Ignored without a browser; nothing is kept for later.
        /// </summary>
        public void InitAuthenticationForUrl(string url, AuthArgs authArgs)
        {
            if (_browser != null)
                _browser.InitAuthenticationForUrl(url, authArgs);
        }

        #endregion

        #region CR - Overridden for aggrogated controls
        /// <summary>
        /// The hosted browser control sits in Controls and is disposed along with the other child
        /// controls by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Called from the constructor after BackColor is first set, so that initial assignment
        /// does not reach the BackColorChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColorChanged += new System.EventHandler(this.DynWebView_BackColorChanged);
        }

        #endregion

        #endregion

    }
}
