/*
 * Finds a preview window whose handle is stored in the user registry preferences, and sends that
 * window text messages. findPreviewWindow reads and checks the handle. createMessage joins the
 * arguments into one string, and sendMessageToNetApp delivers that string through a copy-data
 * message. syncClose does the lookup and then sends the close command.
 */
namespace com.daltedor.common
{
	public class PreviewWindowHandler : java.lang.Object
	{
		public const string ARGS_DELIMITER = "___argsDelimiter___";
		public const string PREVIEW_EXTRA_ARGS = "extraArgs";
		public const string PreviewResponse = "previewResponse";
		protected internal const string NOLOGIN = "nologin";
		protected internal const string PreviewWindowHandle = "previewWindowHandle";
		protected internal const string PreviewWindowIsModal = "previewWindowIsModal";
		protected internal const string PreviewParentWindowHandle = "previewPopupOwnerWindowHandle";
		protected internal const string PreviewProcessMemory = "previewProcessMemory";
		protected internal const string CLOSE_MSG = "harmon.ie.Preview.close";
		protected internal const string previewDisableSite = "previewDisableSite";
		protected internal const int CREATE_DEFAULT_ERROR_MODE = 67108864;

		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(PreviewWindowHandler).FullName);

		public static org.eclipse.swt.@internal.LONG findPreviewWindow()
		{
			// The stored value is text, and the "0" default makes a missing entry parse to a zero
			// handle.
			string handleText = com.daltedor.common.win32.prefs.RegistryPreferences.userRoot.@get(PreviewWindowHandle, "0");
			org.eclipse.swt.@internal.LONG handle = new ExtLONG(0L);
			try
			{
				handle = ExtLONG.parseLONG(handleText);
				// A window that is not enabled counts as absent. Callers get 0 for a missing
				// registry value, a value that fails to parse, or a disabled window.
				handle = !org.eclipse.swt.@internal.win32.OS.IsWindowEnabled(handle.value) ? new ExtLONG(0L) : handle;
			}
			catch (System.Exception ex)
			{
				// A parse failure is logged and swallowed, which leaves the zero handle set above.
				Log.log(java.util.logging.Level.SEVERE, "PreviewWindowAction: Failed to parse the handle of the preview winforms process", ex);
			}
			return handle;
		}

		public static void sendMessageToNetApp(org.eclipse.swt.@internal.LONG handle, params object[] arguments)
		{
			// A null or zero handle is skipped without sending or logging.
			if ((object)handle != null && handle.value != 0L)
			{
				// The arguments are joined once, so the logged text matches the payload that is
				// sent.
				string message = createMessage(arguments);
				Log.fine(JTextUtil.format("Sending to handle - {0}. Message is: {1}", new object[] { java.lang.Long.valueOf(handle.value), message }));
				com.daltedor.common.win32.Win32APIWrapper.SendCopyDataMessage(0L, handle.value, message);
			}
		}

		public static string createMessage(params object[] arguments)
		{
			java.lang.StringBuilder builder = new java.lang.StringBuilder();
			foreach (object argument in arguments)
			{
				builder.append(argument).append('\uFFF1');
			}
			return builder.substring(0, builder.length() - 1);
		}

		public PreviewWindowHandler()
		{
		}

		public static bool previewWindowIsModal()
		{
			// A missing registry value reads as "false", meaning not modal.
			return JTextUtil.isTrue(com.daltedor.common.win32.prefs.RegistryPreferences.userRoot.@get(PreviewWindowIsModal, "false"));
		}

		public static void syncClose()
		{
			org.eclipse.swt.@internal.LONG handle = findPreviewWindow();
			// The send is skipped when no enabled preview window is found.
			if (handle.value != 0L)
			{
				sendMessageToNetApp(handle, new object[] { CLOSE_MSG });
			}
		}
	}
}
