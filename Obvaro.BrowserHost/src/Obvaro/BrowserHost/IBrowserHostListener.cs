namespace Obvaro.BrowserHost {

	/// <summary>
	/// A plugin named on the command line: told when the host window is built and when it loads.
	/// </summary>
	public interface IBrowserHostListener {
		void OnCreate(IBrowserHost host, BrowserHostArgs args);
		void OnLoad();
	}

}
