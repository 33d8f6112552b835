/*
 * Common contract a browser implementation offers the rest of the program: navigation and
 * lifecycle calls, page content and settings as properties, script and cookie helpers, and
 * navigation and document events.
 */
using System;
using System.Windows.Forms;


namespace Daltedor.Native {
	public interface IWebBrowser {
		Control getControl();
		void Reset();
		void Stop();
		void Navigate(string urlString);

		event WebBrowserNavigatedEventHandler Navigated;
		event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
		event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;

		event WebBrowserNavigatingEventHandler Navigating;

		event HtmlElementEventHandler ContextMenuShowing;

		bool ScriptErrorsSuppressed { set; get; }
		string Url { get; set; }
		bool IsWebBrowserContextMenuEnabled { set; get; }
		string DocumentText { set; get; }
		string BodyText { get; set; }
		void ClickElementById(string id);
		void RunOnInit(MethodInvoker action);
		bool IsDocumentLoaded();
		bool AllowWebBrowserDrop { set; get; }
		void OpenNew(bool replace);
		object ObjectForScripting { get; set; }
		void SetCookieForBrowserControl(string cookies, string betweenCookiesDelimiter, string cookiePartsDelimiter);
		void InitAuthenticationForUrl(string url, AuthArgs authArgs);
		/// <summary>
		/// The script result is handed to callback as a string rather than returned.
		/// </summary>
		void InvokeScript(Action<string> callback, string name, params string[] parameters);
	}
}
