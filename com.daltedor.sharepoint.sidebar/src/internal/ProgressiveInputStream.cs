/*
 * Wraps a content input stream so reads are reported to an optional Eclipse progress monitor in
 * kilobytes and can be cancelled through it. The constructor starts the monitor task. Each read
 * checks for cancellation, forwards to the wrapped stream and adds the bytes returned to a running
 * total that drives the monitor. Close, size and position calls go straight to the wrapped stream.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.contentlibrary;
using java.lang;
using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.@internal 
{

	public class ProgressiveInputStream : Object, ContentInputStream
	{
		[LineNumberTable(new byte[] { 159, 138, 98, 137, 104, 104, 104, 105, 121 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressiveInputStream(ContentInputStream s, long size, IProgressMonitor monitor, string taskName)
		{
			_stream = s;
			_monitor = monitor;
			_size = size;
			if (_monitor != null)
			{
				// Total work is the size in whole kilobytes, so 5000 bytes gives 4 units and
				// anything under 1024 gives 0; reads report on the same scale.
				_monitor.beginTask(taskName, (int)(size / 1024L));
			}
		}

		/// <summary>
		/// Takes the size from the wrapped stream, which can throw before any monitor task begins.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 139, 130, 114 })]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressiveInputStream(ContentInputStream s, IProgressMonitor monitor, string taskName)
				: this(s, s.getSize(), monitor, taskName)
		{
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 110 })]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			_stream.close();
		}

		[LineNumberTable(33)]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getSize()
		{
			return _stream.getSize();
		}

		[LineNumberTable(new byte[] { 159, 133, 130, 118, 145, 112, 101, 112, 109, 147 })]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int read(byte[] buf, int off, int len)
		{
			// Cancellation is checked only before each read, so a cancel takes effect at the next
			// call.
			if (_monitor != null && _monitor.isCanceled())
			{
				string message = SideBarMessages.CanceledByUser;
				throw new OperationCanceledException(message);
			}
			int num = _stream.read(buf, off, len);
			// Only positive counts add to the total; zero or negative results leave both it and
			// the monitor untouched.
			if (num > 0L)
			{
				_total += num;
			}
			if (num > 0L && _monitor != null)
			{
				// Each read reports the whole kilobytes that the running total has newly crossed,
				// so small reads still add up.
				_monitor.worked((int)(_total / 1024L - (_total - num) / 1024L));
			}
			return num;
		}

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasPosition()
		{
			return _stream.hasPosition();
		}

		[LineNumberTable(51)]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getPosition()
		{
			return _stream.getPosition();
		}

		[LineNumberTable(52)]
		[Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPosition(long pos)
		{
			_stream.setPosition(pos);
		}

		internal ContentInputStream _stream;

		internal IProgressMonitor _monitor;

		internal long _size;

		/// <summary>
		/// Bytes read since construction; moving the position does not change it.
		/// </summary>
		internal long _total;
	}
}
