/*
 * A received command message. getCommandName and getParams read its content, and getParams(int)
 * returns a string array for one index. replySuccess and replyError answer the message, and
 * isReplied reports whether an answer was given. sendReparentDialogMessage takes a JFace Dialog
 * and returns an SWT LONG. Two separator characters are declared, and __Fields repeats them for
 * access through a nested class.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.@internal;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public interface IMessage
	{
		public const char Separator = '\uFFF1';

		public static readonly string SeparatorStr;

		public const char StringArraySeparator = '\uFFF0';

		public static readonly string StringArraySeparatorStr;

		string getCommandName();

		string[] getParams();

		string[] getParams(int index);

		void replySuccess(string reply);

		void replySuccess();

		void replyError(string error);

		LONG sendReparentDialogMessage(Dialog dialog);

		bool isReplied();

		[HideFromJava]
		public static class __Fields
		{
			public const char Separator = '\uFFF1';

			public static readonly string SeparatorStr = IMessage.SeparatorStr;

			public const char StringArraySeparator = '\uFFF0';

			public static readonly string StringArraySeparatorStr = IMessage.StringArraySeparatorStr;
		}
	}
}
