using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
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
			// Lets through return, previous and next tab item, and page previous and next (2, 8,
			// 16, 256, 512). Other traversal details are left as they are.
			if (detail == 2 || detail == 8 || detail == 16 || detail == 256 || detail == 512)
			{
				((KeyEvent)e).doit = true;
			}
		}
	}
}
