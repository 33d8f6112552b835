using com.daltedor.common;
using com.daltedor.utils;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	/// <summary>
	/// SENDCOMMAND from a hosted page or a helper program: [context, command, args...]. The
	/// listener stored under the context key gets command(command, args) on the UI thread; the
	/// sender gets an empty reply at once.
	/// </summary>
	public class SendCommandOperation : DirectMessage.UIAsync
	{
		private static readonly Logger Log = Logger.getLogger(typeof(SendCommandOperation).FullName);

		/// <summary>
		/// A receiver of these commands; the direct-command receivers (sign-in cookies and form
		/// posts) are reached the same way.
		/// </summary>
		public interface Listener : com.daltedor.common.messages.JDirectMessage.DirectMessageListener
		{
		}

		protected internal override void aUIHandle(string[] msgParams)
		{
			com.daltedor.common.messages.JDirectMessage.DirectMessageListener listener = (com.daltedor.common.messages.JDirectMessage.DirectMessageListener)findListener(this, msgParams[0]);
			if (listener == null)
			{
				Log.severe("SendCommandOperation: no listener for context " + msgParams[0]);
				return;
			}
			listener.command(msgParams[1], (string[])java.util.Arrays.copyOfRange(msgParams, 2, msgParams.Length));
		}

		/// <summary>
		/// Looks in the properties of the receiving sidebar first, then in the application listener.
		/// </summary>
		internal static object findListener(DirectMessage msg, string context)
		{
			object listener = msg.getProperties().getProperty(context);
			if (listener == null && SideBarViewPart.getApplicationListener() != null)
			{
				listener = SideBarViewPart.getApplicationListener().getProperties().getProperty(context);
			}
			return listener;
		}
	}
}
