using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt;
using org.eclipse.swt.events;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelTraverseListener : java.lang.Object, TraverseListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelTraverseListener(TagLabel tl)
		{
			owner = tl;
		}

		[LineNumberTable(125)]
		public virtual void keyTraversed(TraverseEvent e)
		{
			int detail = e.detail;
			// Lets through escape, previous and next tab item, and page previous and next.
			// Other traversal details are left as they are.
			if (detail == SWT.TRAVERSE_ESCAPE || detail == SWT.TRAVERSE_TAB_PREVIOUS || detail == SWT.TRAVERSE_TAB_NEXT || detail == SWT.TRAVERSE_PAGE_PREVIOUS || detail == SWT.TRAVERSE_PAGE_NEXT)
			{
				((KeyEvent)e).doit = true;
			}
		}
	}
}
