using System;
using System.Windows.Forms;
using com.daltedor.utils;

namespace Daltedor.Native
{
	/// <summary>
	/// A browser engine, found by DynLoader through WebFactoryAttribute. Its browsers live on the
	/// engine's own UI thread, reached through BeginInvoke.
	/// </summary>
	public interface IWebFactory : IPropertiesBase, IDisposable
	{
		/// <summary>
		/// Returns false when the engine cannot run with these options, so the next one is tried.
		/// </summary>
		bool Initialize(WebOptions options);

		IWebBrowser CreateWebBrowser(bool useClientSite);

		string GetCookies(string url);

		void BeginInvoke(MethodInvoker action);

		WebErrorHandler WebErrorHandler { get; set; }
	}
}
