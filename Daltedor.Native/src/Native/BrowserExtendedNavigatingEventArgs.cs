using System;

namespace Daltedor.Native
{
	/// <summary>
	/// Raised by a browser engine when a navigation starts, before the page is requested. Only
	/// the target address is kept; the engine's frame, headers and context are not read by anyone.
	/// </summary>
	public class BrowserExtendedNavigatingEventArgs : EventArgs
	{
		private readonly Uri _url;

		public BrowserExtendedNavigatingEventArgs(object automationObject, Uri url, string frame, object headers, UrlContext context)
		{
			_url = url;
		}

		public Uri Url
		{
			get { return _url; }
		}
	}
}
