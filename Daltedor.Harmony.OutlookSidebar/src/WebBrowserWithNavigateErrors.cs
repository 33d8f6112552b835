using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Daltedor.Harmony.OutlookSidebar
{
	/// <summary>
	/// Replacement for Microsoft's WebBrowser.  Provides to-be-overriden methods for failed navigation events.
	/// </summary>
    public class WebBrowserWithNavigateErrors : ExtendedWebBrowser1
    {
        private AxHost.ConnectionPointCookie _cookie;
        private WebBrowserWithNavigateErrorsEventHelper _helper;

        /// <summary>
        /// Override to create an internal helper to receive server call-backs.
        /// </summary>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
        protected override void CreateSink() {
            // Call the base class so that the event handler is initialized.
            base.CreateSink();
            _helper = new WebBrowserWithNavigateErrorsEventHelper(this);
            // The cookie connects the helper to the control's DWebBrowserEvents2 connection point.
            // It is kept so DetachSink can disconnect it; otherwise the control would keep calling
            // the helper.
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, _helper, typeof(DWebBrowserEvents2));
        }

        /// <summary>
        /// Override to unregister server events and remove helper.
        /// </summary>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
        protected override void DetachSink() {
            // The null check and reset let DetachSink run without a prior CreateSink, or more than
            // once.
            if (_cookie != null) {
                _cookie.Disconnect();
                _cookie = null;
            }
            // Detach any objects that were attached in CreateSink.
            base.DetachSink();
        }

        /// <summary>
        /// Navigation error event.
        /// </summary>
        public event WebBrowserNavigateErrorEventHandler NavigateError;

        /// <summary>
        /// Raise the NavigateError event.
        /// </summary>
        /// <param name="e">Additional error information for this call.</param>
        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e) {
            // With no subscribers the navigation error is dropped.
            if (NavigateError != null) {
                NavigateError(this, e);
            }
        }

        /// <summary>
        /// StandardOleMarshalObject makes COM calls reach the helper on the thread that created it,
        /// so NavigateError is raised there.
        /// </summary>
        private class WebBrowserWithNavigateErrorsEventHelper : StandardOleMarshalObject, DWebBrowserEvents2
		{
			private readonly WebBrowserWithNavigateErrors _parent;

			public WebBrowserWithNavigateErrorsEventHelper(WebBrowserWithNavigateErrors parent)
			{
				_parent = parent;
			}

			public void NavigateError(
				[MarshalAs(UnmanagedType.IDispatch)] object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
			{
				// The casts assume url and frame arrive as strings and statusCode as an int.
				WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string) url, (string) frame, (int) statusCode, cancel);
				_parent.OnNavigateError(e);
				cancel = e.Cancel;
			}
		}
    }

	/// <summary>
	/// Data for one failed navigation. All values are settable by handlers.
	/// </summary>
	public class WebBrowserNavigateErrorEventArgs : EventArgs 
	{
		private string url;
		private string frame;
		private int statusCode;
		private bool cancel;

		public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
		{
			this.Url = url;
			this.Frame = frame;
			this.StatusCode = statusCode;
			this.Cancel = cancel;
		}

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		public  string Frame
		{
			get { return frame; }
			set { frame = value; }
		}

		public  int StatusCode
		{
			get { return statusCode; }
			set { statusCode = value; }
		}

		public  bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}
}
