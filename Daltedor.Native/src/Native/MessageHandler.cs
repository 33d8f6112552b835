/*
 * Sends named requests to another window and waits for a reply. Each request is one
 * Separator-delimited string, written into the target's text with WM_SETTEXT. By default the
 * target is the first Edit child of the top-level window whose title is the handler's name. A
 * MessageSender, whose handle travels in the request, stores the reply in Result. Meanwhile
 * SendMessage polls and pumps messages until the reply arrives or the timeout passes, and error
 * replies become MessageExceptions.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using log4net;
using com.daltedor.utils;
using Daltedor.Utils;

namespace Daltedor.Native
{
	public class MessageHandler : IDisposable
	{
		#region Data members

		/// <summary>
		/// NoName marks a handler built without a window name; FindMainWindowId then refuses to
		/// search.
		/// </summary>
		private const string CheckVersion = "CHECKVERSION", NoName = "--no-name--";
		private const int CurrentVersion = 4;
		private string _mainWindowName;
		private IntPtr _mainWindowId;
		/// <summary>
		/// Only calls made on this thread, the constructing one, may use _mainListener; calls from
		/// other threads get a temporary listener.
		/// </summary>
		private Thread _mainThread;
		private MessageSender _mainListener;
		private static readonly ILog Log = LogManager.GetLogger(typeof(MessageHandler));
		private bool _isDisposed;

		#endregion

		#region Construction & destruction

		public MessageHandler() : this(NoName) { }

		public MessageHandler(string targetWindow)
		{
			_mainWindowName = targetWindow;
			_mainThread = Thread.CurrentThread;
			_mainListener = new MessageSender();
		}

		public void Dispose()
		{
			if (_isDisposed) return;
			_isDisposed = true;
			_mainListener.Dispose();
		}

		#endregion

		#region Misc

		private StringBuilder Append(StringBuilder msg, object val)
		{
			return msg.Append(MessageListener.Separator).Append(val);
		}
		
		/// <summary>
		/// Example: listener 418, target 948, name Open and parameter x give
		/// 418,948,CHECKVERSION,4,Open,x, with Separator in place of each comma. A zero result from
		/// WM_SETTEXT counts as failure. After ten tries 10 ms apart, a MessageException with an
		/// empty message is thrown.
		/// </summary>
		private void SendMessage(IntPtr target, IntPtr listener, string msgName, params string[] msgParams)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(listener);
			Append(sb, target);
			Append(sb, CheckVersion);
			Append(sb, CurrentVersion);
			Append(sb, msgName);
			foreach (string param in msgParams) Append(sb, param);
			if(Log.IsDebugEnabled) Log.DebugFormat("Sending {0} to host {1}", sb, target);
			int retries;
			for (retries = 0; retries < 10; retries++ )
			{
				IntPtr res = Win32.SendMessageW(target, WindowsMessages.WM_SETTEXT, IntPtr.Zero, sb.ToString());
				if(res != IntPtr.Zero) return;
				Log.Info("Message sending failed.");
				Thread.Sleep(10);
			}
			throw new MessageException(String.Empty);
		}

		/// <summary>
		/// The cached handle is reused while it is still a window. Otherwise top-level windows are
		/// scanned for an exact title match, the scan stops at the first match, and that window's
		/// first Edit child is cached. Throws when nothing valid is found.
		/// </summary>
		private IntPtr FindMainWindowId()
		{
			if (_mainWindowName == NoName) throw new MessageException("You must supply a windows listener ID.");
			if(_mainWindowId == IntPtr.Zero || !Win32.IsWindow(_mainWindowId))
			{
				IntPtr mainWindowParent = IntPtr.Zero;
				Win32.EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
				                  	{
				                  		StringBuilder wndName = new StringBuilder(1024);
										Win32.InternalGetWindowText(hWnd, wndName, wndName.Capacity);
				                  		if (wndName.ToString() == _mainWindowName)
				                  		{
				                  			mainWindowParent = hWnd;
				                  			return false;
				                  		}
				                  		return true;
				                  	});
				_mainWindowId = mainWindowParent != IntPtr.Zero ? FindEditChild(mainWindowParent) : IntPtr.Zero;
			}
			if (_mainWindowId == IntPtr.Zero || !Win32.IsWindow(_mainWindowId))
				throw new MessageException(String.Format("Main window {0}, {1} could not be found or is invalid.", _mainWindowName, _mainWindowId));
			return _mainWindowId;
		}

		private IntPtr FindEditChild(IntPtr targetParent)
		{
			return Win32.FindWindowEx(targetParent, IntPtr.Zero, "Edit", null);
		}

		private class MessageSender : MessageListener
		{
			private string _result = null;
			public MessageSender() : base("MessageSender") { }
			public string Result
			{
				get { return _result; }
				set { _result = value; }
			}
			protected override void OnMessage(string msg)
			{
				Result = msg;
			}
		}

		public static string[] ToStringArray(string res)
		{
			return CultureUtils.NotEmpty(res) ? res.Split(MessageListener.Separator) : new string[0];
		}

		/// <summary>
		/// A string[] is returned as is. Otherwise null gives an empty string, bool gives 1 or 0,
		/// an enum gives its int value, and a nested string[] gives its items joined by
		/// StringArraySeparator. For example, {true, 5, null} gives {"1", "5", ""}. Other types
		/// throw.
		/// </summary>
		public static string[] ToStringParams(object[] msgParams)
		{
			if (msgParams is string[]) return (string[]) msgParams;
			string[] result = new string[msgParams.Length];
			for (int i = 0; i < msgParams.Length; ++i)
			{
				object param = msgParams[i];
				if (param == null) result[i] = String.Empty;
				else if (param is bool) result[i] = ((bool)param) ? "1" : "0";
				else if (param is string) result[i] = (string)param;
				else if (param is int || param is long || param is IntPtr) result[i] = param.ToString();
				else if (param is Enum) result[i] = ((int)param).ToString();
				else if (param is string[]) result[i] = MessageListener.ArrayToString((string[])param);
				else throw new MessageException(String.Format("Cannot properly serialize value {0} of type {1}.", param, param.GetType()));
			}
			return result;
		}

		public static string GetResultOrEmpty(string msgReturn)
		{
			return IsFailure(msgReturn) ? String.Empty : msgReturn;
		}

		public static bool IsFailure(string msgReturn)
		{
			return CultureUtils.NotEmpty(msgReturn) && msgReturn.IndexOf(MessageException.ErrorPrefix) == 0;
		}

		#endregion

		#region Messaging functions

		/// <summary>
		/// Any exception, including a timeout or an error reply, is logged and turned into an empty
		/// string.
		/// </summary>
		public string SafeSendMessage(IntPtr target, bool allowMessageProcessing, MessageTimeOut timeout, string msgName, params object[] msgParams)
		{
			try { return GetResultOrEmpty(SendMessage(target, allowMessageProcessing, timeout, msgName, ToStringParams(msgParams))); }
			catch (Exception E) { LogMethods.Error(Log, E, "Failed invoking {0}", new object[]{msgName}); }
			return String.Empty;
		}

		public string SendMessage(IntPtr target, bool allowMessageProcessing, MessageTimeOut timeout, string msgName, string[] msgParams)
		{
			// A zero target means the named main window.
			if(target == IntPtr.Zero) target = FindMainWindowId();
			MessageSender tempListener = null, listener = null;
			try
			{
				//Inline messaging within the same thread is allowed only using the special main listener (which is among the last to be disposed).
				if (Thread.CurrentThread == _mainThread)
				{
					listener = _mainListener;
					// Taking the main listener out of the field matters for nested calls. A call
					// made on this thread while the loop below dispatches messages builds its own
					// temporary listener instead of overwriting this one's Result. The finally
					// block puts it back.
					_mainListener = null;
				} 
				if (listener == null) listener = tempListener = new MessageSender();
				long sendTick = DateTime.Now.Ticks;
				listener.Result = null;
				SendMessage(target, listener.Handle, msgName, msgParams);
				while (listener.Result == null)
				{
					// Ticks are 100 ns units, so timeout's value is read as a count of them. A
					// destroyed listener window also ends the wait.
					if (!Win32.IsWindow(listener.Handle) || DateTime.Now.Ticks - sendTick > (long) timeout)
					{
						throw new MessageException(String.Empty);
					}
					//Perform a single iteration
					Win32.MSG msg = new Win32.MSG();
					// Without message processing, the inner loop peeks once and removes nothing.
					// PeekMessage still delivers messages sent to this thread's windows, so a
					// reply sent to the listener can arrive.
					Win32.PeekMessageParams pmFlags = (allowMessageProcessing) ? Win32.PeekMessageParams.PM_REMOVE : Win32.PeekMessageParams.PM_NOREMOVE;
					while (Win32.PeekMessage(ref msg, 0, 0, 0, (int)pmFlags) && allowMessageProcessing) //Actual dispatching without queueing
						Win32.DispatchMessage(ref msg);
					Thread.Sleep(1);
				}
				MessageException.ThrowIfError(listener.Result);
				return listener.Result;
			}
			finally
			{
				if (tempListener != null) tempListener.Dispose();
				else _mainListener = listener;
			}
		}
		#endregion
}

}
