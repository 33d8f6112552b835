using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	/// <summary>
	/// SENDCOMMANDSYNC: [context, command, args...]. The listener under the context key answers on
	/// the UI thread and its text is the reply; with no listener the reply is empty.
	/// </summary>
	public class SendCommandOperationSync : DirectMessage
	{
		public interface Listener
		{
			string commandSync(string commandName, string[] commandArgs);
		}

		protected internal override string handle(string[] msgParams)
		{
			Listener listener = (Listener)SendCommandOperation.findListener(this, msgParams[0]);
			if (listener == null)
			{
				return "";
			}
			string[] args = (string[])java.util.Arrays.copyOfRange(msgParams, 2, msgParams.Length);
			return (string)JUIUtil.syncExec(new CommandRunnable(listener, msgParams[1], args));
		}

		internal sealed class CommandRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly Listener _listener;
			private readonly string _command;
			private readonly string[] _args;

			internal CommandRunnable(Listener listener, string command, string[] args)
			{
				_listener = listener;
				_command = command;
				_args = args;
			}

			public object run()
			{
				return _listener.commandSync(_command, _args);
			}
		}
	}
}
