/*
 * Turns a message key into display text and fills its placeholders with the remaining parameters,
 * with the first parameter as the key.
 */
using System;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.messaging;
using java.lang;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class GetMessageOperation : DirectMessage
	{
		[LineNumberTable(11)]
		public GetMessageOperation() : base()
		{
		}

		[LineNumberTable(new byte[] { 159, 139, 162, 133, 110, 105, 110, 137, 105 })]
		protected internal override string handle(string[] msgParams)
		{
			string key = msgParams[0];
			string messageTxt;
			// "OK" and "Cancel" take the dialog library's standard button labels, and any other
			// key is looked up in the mail messages.
			if (key.Equals("OK"))
			{
				messageTxt = IDialogConstants.OK_LABEL;
			}
			else if (key.Equals("Cancel"))
			{
				messageTxt = IDialogConstants.CANCEL_LABEL;
			}
			else
			{
				messageTxt = MailMessages.getMailMessagesString(key, key);
			}
			// Parameters after the key are the format arguments, so ["K", "a", "b"] formats K's
			// text with "a" and "b".
			return JTextUtil.format(messageTxt, (object[])JColl.copyOfRange((object[])msgParams, 1));
		}
	}
}
