namespace Obvaro.BrowserHost {

	/// <summary>
	/// The plugin for "--plugin Yammer".
	/// </summary>
	public class YammerPlugin : BasePlugin {
	}

}
