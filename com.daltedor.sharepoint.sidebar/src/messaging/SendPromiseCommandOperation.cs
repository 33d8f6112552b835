using com.daltedor.common;
using org.eclipse.swt.@internal;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	/// <summary>
	/// SENDPROMISECOMMAND: [promiseId, browser window, context, command, args...]. Runs the
	/// context's synchronous command in a background job and posts resolvePromise (with the
	/// result) or failPromise (with the error) back to the browser window.
	/// </summary>
	public class SendPromiseCommandOperation : DirectMessage.Async
	{
		private static readonly Logger Log = Logger.getLogger(typeof(SendPromiseCommandOperation).FullName);

		protected internal override void aHandle(string[] msgParams)
		{
			string promiseId = msgParams[0];
			LONG browserWindow = ExtLONG.parseLONG(msgParams[1]);
			try
			{
				SendCommandOperationSync.Listener listener = (SendCommandOperationSync.Listener)SendCommandOperation.findListener(this, msgParams[2]);
				if (listener == null)
				{
					throw new java.lang.IllegalStateException("No listener for context " + msgParams[2]);
				}
				string[] args = (string[])java.util.Arrays.copyOfRange(msgParams, 4, msgParams.Length);
				string result = (string)JUIUtil.syncExec(new SendCommandOperationSync.CommandRunnable(listener, msgParams[3], args));
				WindowsMessageListener.sendMessageToNetApp(browserWindow, "resolvePromise", promiseId, JTextUtil.nullToEmpty(result));
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "Promise " + promiseId + " failed.", e);
				WindowsMessageListener.sendMessageToNetApp(browserWindow, "failPromise", promiseId, JTextUtil.nullToEmpty(java.lang.Throwable.instancehelper_getMessage(e)), java.lang.Object.instancehelper_getClass(e).getName());
			}
		}
	}
}
