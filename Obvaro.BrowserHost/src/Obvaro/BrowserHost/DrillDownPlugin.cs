namespace Obvaro.BrowserHost {

	/// <summary>
	/// The plugin for "--plugin DrillDown".
	/// </summary>
	public class DrillDownPlugin : BasePlugin {
	}

}
