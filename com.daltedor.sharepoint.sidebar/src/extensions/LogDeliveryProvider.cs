/*
 * Declares the ways a log file can be handed off: emailed directly, opened in a new email, or
 * copied to a folder, plus a flag for embedded support. The nested Adapter gives each operation an
 * empty body, so a subclass overrides only what it supports and inherits no-ops and a false flag
 * for the rest.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public interface LogDeliveryProvider
	{
		void sendLogByEmail(string subject, string mailTo, string logFilePath, string bodyText,
			string attachmentName);

		bool supportEmbeded();
		
		/// <summary>
		/// Implementations may report copy failures as a Java IOException.
		/// </summary>
		[Throws(new[]
		{
			"java.io.IOException"
		})]
		void sendLogToFolder(string targetPath, string logFilePath);
		
		void openEmailWithLog(string subject, string mailTo, string logFilePath, string bodyText,
			string attachmentName);

		public class Adapter : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.extensions.LogDeliveryProvider
		{
			[LineNumberTable(12)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Adapter()
			{
			}

			[LineNumberTable(14)]
			public virtual void openEmailWithLog(string subject, string mailTo, string logFilePath, string bodyText,
				string attachmentName)
			{
			}

			[LineNumberTable(15)]
			public virtual void sendLogByEmail(string subject, string mailTo, string logFilePath, string body,
				string attachmentName)
			{
			}

			[LineNumberTable(16)]
			[Throws(
				new[]
				{
					"java.io.IOException"
				}
			)]
			public virtual void sendLogToFolder(string targetPath, string logFilePath)
			{
			}

			[LineNumberTable(17)]
			public virtual bool supportEmbeded()
			{
				return false;
			}
		}
	}
}
