using System;

using Daltedor.Windows.Forms;

namespace Daltedor.Harmony.AddIn
{
	/// <summary>
	/// General interceptor interface for Explorer and Inspector interceptors.
	/// </summary>
	public interface IInterceptor<T> : IDisposable, IOutlookWindow, IWidgetHost, IMainWindowAccess, IEventsProvider
	{
		/// <summary>
		/// The Outlook object this interceptor wraps, an explorer or inspector.
		/// </summary>
		T Intercepted { get; }
		IntPtr TopLevelWindow { get;}

		void OnClosing(CloseArgs closeArgs);
		/// <summary>
		/// Called when the intercepted window closes or is activated.
		/// </summary>
		void OnActivated(EventArgs evtArgs);
	}
	
	
}
