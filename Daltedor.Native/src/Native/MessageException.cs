/*
 * Turns error replies into exceptions. A reply that starts with ErrorPrefix is split on
 * MessageListener.Separator; the first field becomes the message and the rest become arguments,
 * which getArg reads, giving null past the end.
 */
using System;

namespace Daltedor.Native
{
	public class MessageException : Exception
	{
		public const string ErrorPrefix = "***FAILED***";
		private string[] _args;

		public MessageException(string msg, params string[] args) : base(msg)
		{
			_args = args;
		}

		public string getArg(int i)
		{
			return _args.Length > i ? _args[i] : null;
		}

		public static void ThrowIfError(string msg)
		{
			if(msg.StartsWith(ErrorPrefix))
			{
				string[] s = msg.Substring(ErrorPrefix.Length).Split(MessageListener.Separator);
				msg = s[0];
				string[] parms = new string[s.Length - 1];
				Array.Copy(s, 1, parms, 0, parms.Length); 
				throw new MessageException(s[0], parms);
			}
		}
	}
}
