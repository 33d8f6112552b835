/*
 * Fills static string fields such as ValidMnemonics from the named message bundle once, when the
 * class is first initialized.
 */
using ikvm.@internal;
using org.eclipse.osgi.util;

namespace org.eclipse.ui.views.markers
{
	public class Messages : org.eclipse.osgi.util.NLS
	{
		static Messages()
		{
			NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<Messages>.Value);
		}

		private Messages()
		{
		}

		private const string BUNDLE_NAME = "org.eclipse.ui.views.markers.messages";

		public static string ValidMnemonics;
	}
}
