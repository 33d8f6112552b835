/*
 * Turns a left-button MouseUp on the delete icon into a widgetSelected call. The SelectionEvent is
 * built from the raw event, so its widget is the delete label, not the tag.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelDeleteMouseListener : java.lang.Object, Listener
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
		private SelectionListener listener;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelDeleteMouseListener(TagLabel tl, SelectionListener sl)
		{
			owner = tl;
			listener = sl;
		}

		[LineNumberTable(164)]
		public virtual void handleEvent(Event @event)
		{
			// Other buttons, such as a right click, are ignored.
			if (@event.button == 1)
			{
				listener.widgetSelected(new SelectionEvent(@event));
			}
		}
	}
}
