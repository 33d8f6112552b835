/*
 * Reads a URL's cookies with two InternetGetCookieEx calls, one to get the size and one to fill a
 * buffer; either failure returns null.
 */
using System;
using System.Text;
using Daltedor.Native;
namespace Daltedor.WebBrowser
{
	internal class WebBrowserCookies
	{
		public string GetCookies(string url)
		{
			int size = 0;
			if (!Win32.InternetGetCookieEx(url, null, null, ref size, 8192, IntPtr.Zero))
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder(size);
			if (!Win32.InternetGetCookieEx(url, null, stringBuilder, ref size, 8192, IntPtr.Zero))
			{
				return null;
			}
			return stringBuilder.ToString();
		}
	}
}
