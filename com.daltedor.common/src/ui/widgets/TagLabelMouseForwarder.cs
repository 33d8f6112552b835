/*
 * Passes mouse events from the tag and its image and text labels to one caller-supplied listener.
 * Before each call it replaces the event's widget with the owning tag, so the listener sees one
 * source, the tag, whichever part was clicked.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace com.daltedor.common.ui.widgets
{
	[Implements(new string[] { "org.eclipse.swt.events.MouseListener" })]
	internal class TagLabelMouseForwarder : java.lang.Object, MouseListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
		private MouseListener listener;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelMouseForwarder(TagLabel tl, MouseListener ml)
		{
			owner = tl;
			listener = ml;
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 98, 109, 111
		})]
		public virtual void mouseDoubleClick(MouseEvent e)
		{
			((TypedEvent)e).widget = owner;
			listener.mouseDoubleClick(e);
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 130, 109, 111
		})]
		public virtual void mouseDown(MouseEvent e)
		{
			((TypedEvent)e).widget = owner;
			listener.mouseDown(e);
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 162, 109, 111
		})]
		public virtual void mouseUp(MouseEvent e)
		{
			((TypedEvent)e).widget = owner;
			listener.mouseUp(e);
		}
	}
}
