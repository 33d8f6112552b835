/*
 * Adapts an ExtendedWebBrowser to the IWebBrowser interface. The constructor subscribes to four of
 * the control's events, and each handler re-raises the matching public event with this wrapper as
 * the sender. The context-menu event is instead hooked on each document after it completes. Most
 * members forward to the control or to its current Document. Members that need a document do
 * nothing or return an empty string when none is loaded.
 */
using System;
using System.Windows.Forms;
using Daltedor.Native;
namespace Daltedor.WebBrowser
{
    public class WBWebBrowser : IWebBrowser
    {
         private ExtendedWebBrowser _webBrowser;
        public WBWebBrowser(bool useClientSite)
        {
            // Created here and held for the wrapper's lifetime; getControl returns this same
            // instance so it can be hosted in a form.
            _webBrowser = new ExtendedWebBrowser(useClientSite);
            _webBrowser.Navigated += (_webBrowser_Navigated);
            _webBrowser.DocumentCompleted += (_webBrowser_DocumentCompleted);
            _webBrowser.StartNavigate += (_webBrowser_StartNavigate);
            _webBrowser.Navigating += (_webBrowser_Navigating);
        }
        /// <summary>
        /// Runs a named script function in the current document and passes its result to the
        /// callback as text. A string passes through unchanged, null becomes an empty string and
        /// anything else uses ToString, so a result of 42 arrives as "42". Without a loaded
        /// document, neither the script nor the callback runs.
        /// </summary>
        public void InvokeScript(Action<string> callback, string name, params string[] parameters)
        {
            if (_webBrowser.Document != null)
            {
                // The string array is passed as object[] through array covariance, so each
                // argument reaches the script as a string.
                object obj = _webBrowser.Document.InvokeScript(name, ((object[])(parameters)));
                if (callback != null)
                {
                    callback((obj is string) ? ((string)(obj)) : ((obj != null) ? obj.ToString() : string.Empty));
                }
            }
        }
        /// <summary>
        /// Each public event stores its handlers in a private event. The private handlers below
        /// raise it only when it has subscribers and pass this wrapper, not the inner control, as
        /// the sender.
        /// </summary>
        private event WebBrowserNavigatedEventHandler _Navigated;
        public event WebBrowserNavigatedEventHandler Navigated
        {
           add{
                 _Navigated += value;
            }
            remove
            {
                _Navigated -= value;
            }
        }
        private event WebBrowserDocumentCompletedEventHandler _DocumentCompleted;
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted
        {
            add
            {
                _DocumentCompleted += value;
            }
            remove
            {
                _DocumentCompleted -= value;
            }
        }
        private event EventHandler<BrowserExtendedNavigatingEventArgs> _StartNavigate;
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate
        {
            add
            {
                _StartNavigate += value;
            }
            remove
            {
                _StartNavigate -= value;
            }
        }
        private event WebBrowserNavigatingEventHandler _Navigating;
        public event WebBrowserNavigatingEventHandler Navigating
        {
            add
            {
                _Navigating += value;
            }
            remove
            {
                _Navigating -= value;
            }
        }
        /// <summary>
        /// Has no subscription on the inner control. It fires only through
        /// Document_ContextMenuShowing, which is attached after a document completes.
        /// </summary>
        private event HtmlElementEventHandler _ContextMenuShowing;
        public event HtmlElementEventHandler ContextMenuShowing
        {
            add
            {
                _ContextMenuShowing += value;
            }
            remove
            {
                _ContextMenuShowing -= value;
            }
        }
        private void _webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (_Navigating != null)
            {
                _Navigating(this, e);
            }
        }
        private void _webBrowser_StartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            if (_StartNavigate != null)
            {
                _StartNavigate(this, e);
            }
        }
        private void _webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (_DocumentCompleted != null)
            {
                _DocumentCompleted(this, e);
            }
            // Removing the handler before adding it keeps a document from collecting duplicate
            // subscriptions when DocumentCompleted fires more than once for it.
            _webBrowser.Document.ContextMenuShowing-=new HtmlElementEventHandler(Document_ContextMenuShowing);
            _webBrowser.Document.ContextMenuShowing+=new HtmlElementEventHandler(Document_ContextMenuShowing);
        }

        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            if (_ContextMenuShowing!=null) {
                _ContextMenuShowing(this, e);
            }
        }

        private void _webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (_Navigated != null)
            {
                _Navigated(this, e);
            }
        }
        public bool ScriptErrorsSuppressed
        {
            get
            {
                return _webBrowser.ScriptErrorsSuppressed;
            }
            set
            {
                _webBrowser.ScriptErrorsSuppressed = value;
            }
        }
        public string Url
        {
            get
            {
                // A null Url, as before any navigation, reads as an empty string. Setting the
                // property starts a navigation rather than storing a value.
                return (_webBrowser.Url != null) ? _webBrowser.Url.ToString() : string.Empty;
            }
            set
            {
                _webBrowser.Navigate(value);
            }
        }
        public bool IsWebBrowserContextMenuEnabled
        {
            get
            {
                return _webBrowser.IsWebBrowserContextMenuEnabled;
            }
            set
            {
                _webBrowser.IsWebBrowserContextMenuEnabled = value;
            }
        }
        public string DocumentText
        {
            get
            {
                if (_webBrowser.Document != null)
                {
                    return _webBrowser.DocumentText;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // An existing document is first opened anew before the control's DocumentText is
                // replaced.
                if (_webBrowser.Document != null)
                {
                    _webBrowser.Document.OpenNew(false);
                }
                _webBrowser.DocumentText = value;
            }
        }
        public string BodyText
        {
            get
            {
                if (_webBrowser.Document != null && _webBrowser.Document.Body != null)
                {
                    return _webBrowser.Document.Body.InnerHtml;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // Without a document body, the assignment is dropped silently.
                if (_webBrowser.Document != null && _webBrowser.Document.Body != null)
                {
                    _webBrowser.Document.Body.InnerHtml = value;
                }
            }
        }
        public void ClickElementById(string id)
        {
            if (_webBrowser.Document!= null)
            {
                // A missing document or an unknown id makes the call a no-op; otherwise the
                // element's Click member is invoked.
                HtmlElement elem = _webBrowser.Document.GetElementById(id);
                if (elem != null)
                {
                    elem.InvokeMember("Click");
                }
            }
        }
        public Control getControl()
        {
            return _webBrowser;
        }
        public void Navigate(string urlString)
        {
            _webBrowser.Navigate(urlString);
        }
        public void Reset()
        {
            // Goes through the Url setter, so this starts a navigation to about:blank.
            Url = "about:blank";
        }
        public void Stop()
        {
            _webBrowser.Stop();
        }
        public void RunOnInit(MethodInvoker action)
        {
            // The constructor always sets _webBrowser, so on a constructed wrapper the action runs
            // at once on the calling thread rather than being deferred.
            if (_webBrowser != null)
            {
                action();
            }
        }
        public bool IsDocumentLoaded()
        {
            // Returns true as soon as any Document object exists; it does not check whether
            // loading has finished.
            return _webBrowser != null && _webBrowser.Document != null;
        }
        public bool AllowWebBrowserDrop
        {
            get
            {
                return _webBrowser.AllowWebBrowserDrop;
            }
            set
            {
                _webBrowser.AllowWebBrowserDrop = value;
            }
        }
        public void OpenNew(bool replace)
        {
            if (_webBrowser.Document != null)
            {
                _webBrowser.Document.OpenNew(replace);
            }
        }
        public object ObjectForScripting
        {
            get
            {
                return _webBrowser.ObjectForScripting;
            }
            set
            {
                _webBrowser.ObjectForScripting = value;
            }
        }
        /// <summary>
        /// Cookie setting and authentication setup are handled entirely by ExtendedWebBrowser.
        /// </summary>
        public void SetCookieForBrowserControl(string cookies, string betweenCookiesDelimiter, string cookiePartsDelimiter)
        {
            _webBrowser.SetCookieForBrowserControl(cookies, betweenCookiesDelimiter, cookiePartsDelimiter);
        }
        public void InitAuthenticationForUrl(string url, AuthArgs authArgs)
        {
            _webBrowser.InitAuthenticationForUrl(url, authArgs);
        }
    }
}
