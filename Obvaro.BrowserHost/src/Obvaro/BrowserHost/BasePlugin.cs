namespace Obvaro.BrowserHost {

	/// <summary>
	/// The plugin for "Basic" and for unknown names: it adds nothing to the host.
	/// </summary>
	public class BasePlugin : IBrowserHostListener {
		public virtual void OnCreate(IBrowserHost host, BrowserHostArgs args) {
		}

		public virtual void OnLoad() {
		}
	}

}
