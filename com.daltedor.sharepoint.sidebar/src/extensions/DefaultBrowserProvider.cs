using com.daltedor.common.win32;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// The sidebar's browser provider (contributed to its InternetBrowserProvider extension point): opens the
	/// address with the desktop's default browser. The title is not used.
	/// </summary>
	public class DefaultBrowserProvider : InternetBrowserProvider
	{
		public override void open(string url, string userName, string password, string title)
		{
			ShellExecute.openDefaultBrowser(url, userName, password);
		}
	}
}
