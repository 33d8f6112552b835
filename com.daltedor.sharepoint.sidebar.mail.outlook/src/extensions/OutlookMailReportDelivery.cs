/*
 * Provides log delivery through Outlook. Copying a log to a folder is handed to MailHelper.
 * Opening or sending a mail with the log is forwarded to the Outlook application as a named
 * message, either "OpenMessage" or "SendMessage". Both messages carry subject, recipient, log
 * path, body and attachment name in that order. supportEmbeded always reports true.
 */
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.extensions;
using IKVM.Attributes;
using java.io;
using java.lang;
namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
	public class OutlookMailReportDelivery : Object, LogDeliveryProvider
	{
		[LineNumberTable(11)]
		public OutlookMailReportDelivery()
		{
		}
		
		/// <summary>
		/// Any IOException from MailHelper reaches the caller unchanged.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] {159, 139, 162, 106})]
		public virtual void sendLogToFolder(string targetPath, string logFilePath)
		{
			MailHelper.sendLogToFolder(targetPath, logFilePath);
		}
		
		[LineNumberTable(new byte[] {159, 137, 66, 127, 10})]
		public virtual void openEmailWithLog(string subject, string mailTo, string logFilePath, string bodyText, string attachmentName)
		{
			WindowsMessageListener.sendMessageToOutlookApp("OpenMessage", new object[] { subject, mailTo, logFilePath, bodyText, attachmentName });
		}
		
		[LineNumberTable(new byte[] {159, 136, 98, 127, 10})]
		public virtual void sendLogByEmail(string subject, string mailTo, string logFilePath, string body, string attachmentName)
		{
			WindowsMessageListener.sendMessageToOutlookApp("SendMessage", new object[] { subject, mailTo, logFilePath, body, attachmentName });
		}
		
		[LineNumberTable(30)]
		public virtual bool supportEmbeded()
		{
			return true;
		}
	}
}
