using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Daltedor.Native
{
	/// <summary>
	/// The IE WebBrowser control with a StartNavigate event, cookies set in WinINet for the
	/// control, and, when built with a client site, the user name and password handed to IE
	/// through IAuthenticate.
	/// </summary>
	public class ExtendedWebBrowser : System.Windows.Forms.WebBrowser
	{
		private const int INTERNET_COOKIE_HTTPONLY = 0x2000;

		private readonly bool _useClientSite;
		private AuthArgs _authArgs;

		public ExtendedWebBrowser(bool useClientSite)
		{
			_useClientSite = useClientSite;
		}

		/// <summary>
		/// Raised before Navigating, for every navigation the control starts, frames included.
		/// </summary>
		public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;

		protected override void OnNavigating(WebBrowserNavigatingEventArgs e)
		{
			if (StartNavigate != null)
				StartNavigate(this, new BrowserExtendedNavigatingEventArgs(null, e.Url, e.TargetFrameName, null, UrlContext.Browser));
			base.OnNavigating(e);
		}

		/// <summary>
		/// The first entry of cookies is the address; each later one is a name and value split by
		/// cookiePartsDelimiter. With fewer than two entries nothing is set.
		/// </summary>
		public void SetCookieForBrowserControl(string cookies, string betweenCookiesDelimiter, string cookiePartsDelimiter)
		{
			var arr = cookies.Split(new[] { betweenCookiesDelimiter }, StringSplitOptions.None);
			if (arr.Length < 2)
				return;
			for (var i = 1; i < arr.Length; ++i)
			{
				var parts = arr[i].Split(new[] { cookiePartsDelimiter }, StringSplitOptions.None);
				InternetSetCookieEx(arr[0], parts[0], parts[1], INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);
			}
		}

		/// <summary>
		/// The credentials answer every later authentication request of this control; only a
		/// control made with a client site asks for them.
		/// </summary>
		public void InitAuthenticationForUrl(string url, AuthArgs authArgs)
		{
			_authArgs = authArgs;
		}

		protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
		{
			return _useClientSite ? new AuthenticatingSite(this) : base.CreateWebBrowserSiteBase();
		}

		/// <summary>
		/// IE asks its client site for IAuthenticate through IServiceProvider. Without a user name
		/// the default action (IE's own prompt) is kept.
		/// </summary>
		private class AuthenticatingSite : WebBrowserSite, IServiceProvider, IAuthenticate
		{
			private readonly ExtendedWebBrowser _browser;

			public AuthenticatingSite(ExtendedWebBrowser browser) : base(browser)
			{
				_browser = browser;
			}

			public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
			{
				ppvObject = IntPtr.Zero;
				AuthArgs args = _browser._authArgs;
				if (guidService == ComConsts.IID_IAuthenticate && riid == ComConsts.IID_IAuthenticate && args != null && !string.IsNullOrEmpty(args.userName))
				{
					ppvObject = Marshal.GetComInterfaceForObject(this, typeof(IAuthenticate));
					return ComConsts.S_OK;
				}
				return ComConsts.INET_E_DEFAULT_ACTION;
			}

			/// <summary>
			/// The strings are allocated with CoTaskMemAlloc; IE frees them.
			/// </summary>
			public int Authenticate(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword)
			{
				AuthArgs args = _browser._authArgs;
				phwnd = IntPtr.Zero;
				pszUsername = Marshal.StringToCoTaskMemUni(args.userName);
				pszPassword = Marshal.StringToCoTaskMemUni(args.password ?? string.Empty);
				return ComConsts.S_OK;
			}
		}

		[DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int InternetSetCookieEx(string lpszUrl, string lpszCookieName, string lpszCookieData, int dwFlags, IntPtr dwReserved);
	}
}
