/*
 * Draws a focus rectangle over the delete icon while the tag holds focus. It uses the paint
 * event's width and height from the origin.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelPaintListener : java.lang.Object, PaintListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelPaintListener(TagLabel tl)
		{
			owner = tl;
		}

		[LineNumberTable(61)]
		public virtual void paintControl(PaintEvent e)
		{
			if (TagLabel.getIsFocused(owner))
			{
				e.gc.drawFocus(0, 0, e.width, e.height);
			}
		}
	}
}
