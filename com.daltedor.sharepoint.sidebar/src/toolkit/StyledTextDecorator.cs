/*
 * Paints a gray placeholder message over a StyledText while the widget holds no characters, and
 * keeps that placeholder current by redrawing. The constructor stores the widget, builds one
 * shared RedrawListener and the gray color, then calls initialize to attach paint, arm, resize and
 * dispose listeners plus display-wide filters. setMessage stores the text and requests a redraw,
 * and on each paint isMessageShowing decides whether drawHint runs. On dispose, the filters added
 * in initialize are removed using the same listener instance.
 */
using System;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class StyledTextDecorator
	{
		private const int MARGIN = 2;
		/// <summary>
		/// Display filters receive these event types from every widget on the display, so any
		/// activation, deactivation, show or hide anywhere redraws this text.
		/// </summary>
		private static int[] INVALIDATE_EVENTS = new int[] { SWT.Activate, SWT.Deactivate,
		SWT.Show, SWT.Hide };

		private readonly StyledText styledText;
		/// <summary>
		/// One instance is shared by addFilter and removeFilter; removal matches by object, so this
		/// reference must stay the one that was added.
		/// </summary>
		private readonly Listener invalidateListener;
		/// <summary>
		/// Taken from the display's system colors, so this class creates no color of its own to
		/// dispose.
		/// </summary>
		private readonly Color textColor;
		private String message;
		private int verticalOffsetLines = 0;

		private Color getTextColor()
		{
			return styledText.getDisplay().getSystemColor(SWT.COLOR_GRAY);
		}

		/// <summary>
		/// Runs last in the constructor because the display filters need invalidateListener to be
		/// assigned already.
		/// </summary>
		private void initialize()
		{
			styledText.addListener(SWT.Paint, new PaintListener(this));
			styledText.addListener(SWT.Arm, new EnabledStateListener(this));
			styledText.addListener(SWT.Resize, new ResizeListener(this));
			styledText.addListener(SWT.Dispose, new DisposeListener(this));

			foreach (int eventType in INVALIDATE_EVENTS)
			{
				styledText.getDisplay().addFilter(eventType, invalidateListener);
			}

		}

		/// <summary>
		/// True only for a non-null, non-empty message over empty content; e.g. message "Search"
		/// with one typed character gives a char count of 1 and returns false, so the hint
		/// vanishes.
		/// </summary>
		public virtual bool isMessageShowing()
		{
			if (message != null && !message.Equals(""))
			{
				if (styledText.getContent().getCharCount() == 0)
				{
					return true;
				}
			}
			return false;
		}

		private void drawHint(org.eclipse.swt.graphics.GC gc, int x, int y)
		{
			gc.getFontMetrics().getHeight();
			gc.setForeground(this.textColor);
			// Drawn at the paint event origin shifted right by MARGIN (2 pixels); DRAW_TRANSPARENT
			// keeps the background and DRAW_DELIMITER lets line breaks in the message start new
			// lines.
			gc.drawText(message, x + MARGIN, y, SWT.DRAW_TRANSPARENT | SWT.DRAW_DELIMITER);
			return;

		}

		private void handlePaintEvent(Event @event)
		{
			if (isMessageShowing())
			{
				drawHint(@event.gc, @event.x, @event.y);
			}
		}

		/// <summary>
		/// Undoes the filter registration from initialize so the display stops routing its events
		/// to this widget once it is disposed.
		/// </summary>
		private void handleDispose(Event @event)
		{
			foreach (int eventType in INVALIDATE_EVENTS)
			{
				styledText.getDisplay().removeFilter(eventType, invalidateListener);
			}
		}

		public StyledTextDecorator(StyledText styledText)
		{
			this.styledText = styledText;
			this.invalidateListener = new RedrawListener(styledText);
			this.textColor = getTextColor();
			initialize();
		}

		/// <summary>
		/// A null or empty message hides the hint through isMessageShowing; the redraw makes either
		/// change visible at once.
		/// </summary>
		public virtual void setMessage(String message)
		{
			this.message = message;
			styledText.redraw();
			return;
		}

		internal class RedrawListener : Listener
		{
			private readonly StyledText text;

			internal RedrawListener(StyledText text)
			{
				this.text = text;
			}

			public virtual void handleEvent(Event @event)
			{
				text.redraw();
			}
		}

		internal class PaintListener : Listener
		{
			private readonly StyledTextDecorator decorator;

			internal PaintListener(StyledTextDecorator decorator)
			{
				this.decorator = decorator;
			}

			public virtual void handleEvent(Event @event)
			{
				decorator.handlePaintEvent(@event);
			}
		}

		internal class EnabledStateListener : Listener
		{
			private readonly StyledTextDecorator decorator;

			internal EnabledStateListener(StyledTextDecorator decorator)
			{
				this.decorator = decorator;
			}

			/// <summary>
			/// Registered for SWT.Arm; a disabled widget gets gray text, an enabled one gets null,
			/// which makes SWT fall back to the default foreground.
			/// </summary>
			public virtual void handleEvent(Event @event)
			{
				if (!decorator.styledText.getEnabled())
				{
					decorator.styledText.setForeground(decorator.getTextColor());
				}
				else
				{
					decorator.styledText.setForeground(null);
				}
			}
		}

		internal class ResizeListener : Listener
		{
			private readonly StyledTextDecorator decorator;

			internal ResizeListener(StyledTextDecorator decorator)
			{
				this.decorator = decorator;
			}

			public virtual void handleEvent(Event @event)
			{
				// Repaints the whole control so the hint is drawn again over the new client area.
				decorator.styledText.redraw();
			}
		}

		internal class DisposeListener : Listener
		{
			private readonly StyledTextDecorator decorator;

			internal DisposeListener(StyledTextDecorator decorator)
			{
				this.decorator = decorator;
			}

			public virtual void handleEvent(Event @event)
			{
				decorator.handleDispose(@event);
			}
		}
	}
}
