using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.cookieshelper
{
	/// <summary>
	/// Localized texts of the cookies helper, filled once when the class is first used.
	/// </summary>
	public class Messages : NLS
	{
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.cookieshelper.messages";

		public static string BrowserAuthentication;

		static Messages()
		{
			NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<Messages>.Value);
		}

		private Messages()
		{
		}
	}
}
