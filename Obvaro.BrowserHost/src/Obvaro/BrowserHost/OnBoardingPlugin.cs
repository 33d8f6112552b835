namespace Obvaro.BrowserHost {

	/// <summary>
	/// The plugin for "--plugin OnBoarding".
	/// </summary>
	public class OnBoardingPlugin : BasePlugin {
	}

}
