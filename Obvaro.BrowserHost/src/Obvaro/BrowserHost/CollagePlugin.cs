namespace Obvaro.BrowserHost {

	/// <summary>
	/// The plugin for "--plugin Collage".
	/// </summary>
	public class CollagePlugin : BasePlugin {
	}

}
