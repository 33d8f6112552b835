/*
 * Polls an IPollFinish until its operation chain finishes, dispatching pending SWT events when on
 * a UI thread, and returns early once an optional timeout passes.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.common
{
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

	public interface IPollFinish
	{
		bool operationChainFinished();

		public class Helpers : java.lang.Object
		{
			[LineNumberTable(new byte[] { 159, 136, 162, 103, 99, 101, 116, 104, 227, 61, 245, 70, 112, 98, 230, 55, 236, 75 }), MethodImpl(MethodImplOptions.NoInlining)]
			public static void timedWaitForFinish(IPollFinish op, long timeout)
			{
				long start = java.lang.System.currentTimeMillis();
				while (!op.operationChainFinished())
				{
					for (int i = 0; i < 1000 && !op.operationChainFinished(); i++)
					{
						// Without a UI thread or a pending event, sleep a millisecond and leave
						// the inner loop so the timeout gets checked.
						if (org.eclipse.swt.widgets.Display.getCurrent() == null || (!org.eclipse.swt.widgets.Display.getCurrent().readAndDispatch()))
						{
							JFileUtil.sleep(1L);
							break;
						}
					}
					
					// A negative timeout waits forever; with 500, it returns once more than 500 ms
					// have passed.
					if (timeout >= 0 && java.lang.System.currentTimeMillis() > start + timeout)
					{
						return;
					}
					java.lang.Thread.@yield();
				}
			}
			
			[LineNumberTable(new byte[] { 159, 138, 130, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
			public static void waitForFinish(IPollFinish op)
			{
				timedWaitForFinish(op, -1L);
			}
		}
	}
}
