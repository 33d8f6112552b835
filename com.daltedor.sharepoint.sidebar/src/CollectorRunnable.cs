/*
 * Logs the stack traces of every JVM thread as a warning every two seconds, but only when a file
 * named collector.ie exists. run checks for that marker once, then loops until the object is
 * disposed. Disposal ends the loop after the current sleep; disposeInternal only logs.
 */
using java.io;
using java.lang;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar
{
	using DisposableBase = global::com.daltedor.common.DisposableBase;
	using FileUtils = global::com.daltedor.common.JFileUtil;

	internal class CollectorRunnable : DisposableBase, Runnable
	{
		private static Logger Log = Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.CollectorRunnable).FullName);

		internal CollectorRunnable() : base()
		{
		}

		public virtual void run()
		{
			// The relative path is resolved against the working directory and checked once, at
			// start.
			File ie = new File("collector.ie");
			if (!ie.exists())
			{
				Log.fine("Searched for collector.ie in '" + ie.getAbsolutePath() + "' and didn't find it");
				return;
			}

			while (!isDisposed())
			{
				string dump = collect();
				Log.warning(dump);
				FileUtils.sleep(2000);
			}
		}

		private string collect()
		{
			Map allStacks = Thread.getAllStackTraces();
			StringBuilder content = new StringBuilder();

			Iterator it = allStacks.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry values = (Map.Entry) it.next();
				Thread key = (Thread) values.getKey();
				StackTraceElement[] stack = (StackTraceElement[]) values.getValue();
				// Example: thread 1 named main becomes "1 main:", followed by indented
				// "Class.method#line" frames and a "=====" separator.
				content.append(key.getId() + " " + key.getName() + ":\r\n");
				foreach (StackTraceElement ste in stack)
				{
					content.append("    " + ste.getClassName() + "." + ste.getMethodName() + "#" + ste.getLineNumber() + "\r\n");
				}
				content.append("=====\r\n");
			}
			return content.ToString();
		}

		protected internal override void disposeInternal()
		{
			Log.fine("Disposing collector thread");
		}
	}

}
