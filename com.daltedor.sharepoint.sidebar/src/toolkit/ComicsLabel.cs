/*
 * Paints a label as a comic speech balloon: a filled, outlined rounded rectangle with a small
 * triangular tail hanging below its bottom edge, and one line of text inside. The setters only
 * store colors, text and tail geometry; all drawing happens in the nested paint listener the
 * constructor registers, which trims the control bounds, draws the balloon and then the text. When
 * the short text holds newlines or tabs, painting flattens the full text, sets the tooltip once
 * and then locks later tooltip changes.
 */
namespace com.daltedor.sharepoint.sidebar.toolkit
{
	using System;

	public class ComicsLabel : global::com.daltedor.common.controls.TightContainer
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		private static global::java.util.logging.Logger Log;

		private const int POLYGON_DEFAULT_SIZE = 7;

		private global::org.eclipse.swt.graphics.Color _comicsBackground;

		private string _text;

		private global::org.eclipse.swt.graphics.Color _textColor;

		private global::org.eclipse.swt.graphics.Color _borderColor;

		private int _polygonXOffset;

		private int _polygonWidth;

		private int _polygonHeight;

		private bool _updateTooltip;

		private string _fullText;

		public virtual void setComicsBackground(global::org.eclipse.swt.graphics.Color color)
		{
			_comicsBackground = color;
		}

		public virtual void setBorderColor(global::org.eclipse.swt.graphics.Color color)
		{
			_borderColor = color;
		}

		/// <summary>
		/// Keeps the color for drawText only; the base foreground is not changed.
		/// </summary>
		public override void setForeground(global::org.eclipse.swt.graphics.Color color)
		{
			_textColor = color;
		}

		public virtual void setFullText(string fullText)
		{
			_fullText = fullText;
			AutoEllipsisListener.addAutoEllipsis((global::org.eclipse.swt.widgets.Control)this, fullText);
		}

		public virtual void setText(string text)
		{
			_text = text;
		}

		public ComicsLabel(global::org.eclipse.swt.widgets.Composite parent, int style, int arc, int verticalMargin, int horizontalMargin) : base(parent, style, 1, true, verticalMargin, horizontalMargin)
		{
			// -1 marks each tail value as unset; drawComicsBalloon replaces it with a default on
			// first paint and keeps that value.
			_polygonXOffset = -1;
			_polygonWidth = -1;
			_polygonHeight = -1;
			_updateTooltip = true;
			this.addPaintListener((global::org.eclipse.swt.events.PaintListener)new global::com.daltedor.sharepoint.sidebar.toolkit.ComicsLabel.BalloonPainter(this, arc));
		}

		public ComicsLabel(global::org.eclipse.swt.widgets.Composite parent, int style, int arc) : this(parent, style, arc, 0, 0)
		{
		}

		public virtual void setPolygonData(int xOffset, int width, int height)
		{
			_polygonXOffset = xOffset;
			_polygonWidth = width;
			_polygonHeight = height;
		}

		private string getFlattenedText(string[] placeHolders)
		{
			string toolTipText = getToolTipText();
			// The flattened text is built from the full text, never from the shortened _text or the
			// wrapped tooltip.
			string result = _fullText;
			string[] array = placeHolders;
			int i = 0;
			while (i < array.Length)
			{
				result = global::System.Text.RegularExpressions.Regex.Replace(result, array[i], " ");
				i++;
			}
			setFullText(result);
			// An existing tooltip is kept; otherwise the short text becomes the tooltip, wrapped
			// by setToolTipText because _updateTooltip is still true here.
			if (toolTipText == null)
			{
				setToolTipText(_text);
			}
			// From here on, non-null setToolTipText calls are ignored.
			_updateTooltip = false;
			// A Resize event and a redraw let listeners and the display pick up the new full text.
			global::org.eclipse.swt.widgets.Event @event = new global::org.eclipse.swt.widgets.Event();
			@event.widget = this;
			this.notifyListeners(global::org.eclipse.swt.SWT.Resize, @event);
			this.redraw();
			return result;
		}

		public override void setToolTipText(string @string)
		{
			if (@string == null)
			{
				base.setToolTipText(@string);
			}
			else if (_updateTooltip)
			{
				// Wraps into lines of at most 55 characters, each ending in "\n". For example, 120
				// characters give lines of 55, 55 and 10, and an empty string gives an empty
				// tooltip.
				global::java.lang.StringBuilder wrapped = new global::java.lang.StringBuilder("");
				for (;;)
				{
					int remaining = @string.Length;
					if (remaining <= 0)
					{
						break;
					}
					int lineLength = Math.Min(55, remaining);
					wrapped.append(@string.Substring(0, lineLength)).append("\n");
					@string = @string.Substring(lineLength);
				}
				base.setToolTipText(wrapped.toString());
			}
		}

		private void drawComicsBalloon(global::org.eclipse.swt.graphics.GC gc, global::org.eclipse.swt.graphics.Rectangle bounds, int arc)
		{
			int x = bounds.width;
			int y = bounds.height;
			gc.setBackground(_comicsBackground);
			gc.setForeground(_borderColor);
			gc.fillRoundRectangle(0, 0, x, y, arc, arc);
			gc.drawRoundRectangle(0, 0, x, y, arc, arc);
			// The default offset depends on the control's x position in its parent at first paint.
			// For example, bounds.x 20 gives 35, and the value is not recomputed after a move.
			if (_polygonXOffset < 0)
			{
				_polygonXOffset = 55 - bounds.x;
			}
			if (_polygonWidth < 0)
			{
				_polygonWidth = 7;
			}
			if (_polygonHeight < 0)
			{
				_polygonHeight = POLYGON_DEFAULT_SIZE;
			}
			// The tail points are (offset+width, y), (offset, y+height) and (offset, y). With
			// offset 35, size 7 and y 32 this gives (42,32), (35,39) and (35,32), a right triangle
			// under the bottom edge.
			int[] array = new int[6];
			array[0] = _polygonXOffset + _polygonWidth;
			array[1] = y;
			array[2] = _polygonXOffset;
			array[3] = _polygonHeight + y;
			array[4] = _polygonXOffset;
			array[5] = y;
			int[] array2 = array;
			gc.fillPolygon(array2);
			// The polyline is left open, so no border is drawn along the top edge where the tail
			// meets the balloon.
			gc.drawPolyline(array2);
		}

		private void drawText(global::org.eclipse.swt.graphics.GC gc, global::org.eclipse.swt.graphics.Rectangle bounds)
		{
			string drawnText = _text;
			int newlineIndex = _text.IndexOf("\n");
			int tabIndex = _text.IndexOf("\t");
			if (newlineIndex >= 0 || tabIndex >= 0)
			{
				drawnText = getFlattenedText(new string[2] { "\n", "\t" });
			}
			int x = 5;
			global::org.eclipse.swt.graphics.Point point = gc.textExtent(drawnText);
			// Centers the text vertically, shifted 3 down. For example, an area height of 27 and a
			// text height of 15 give y = 3 + 6 = 9.
			int y = 3 + (bounds.height - point.y) / 2;
			gc.setForeground(_textColor);
			gc.drawText(drawnText, x, y);
		}

		static ComicsLabel()
		{
			Log = global::java.util.logging.Logger.getLogger(typeof(ComicsLabel).FullName);
		}

		/// <summary>
		/// Does all drawing for its label, reading the label's private fields directly.
		/// </summary>
		internal class BalloonPainter : global::java.lang.Object, global::org.eclipse.swt.events.PaintListener
		{
			internal ComicsLabel _label;

			private int _arc;

			internal BalloonPainter(ComicsLabel cl, int i)
			{
				_label = cl;
				_arc = i;
			}

			public virtual void paintControl(global::org.eclipse.swt.events.PaintEvent e)
			{
				global::org.eclipse.swt.graphics.GC gC = e.gc;
				global::org.eclipse.swt.graphics.Rectangle bounds = _label.getBounds();
				// Taking one pixel off the width keeps the right border inside the control. The
				// height loses the tail height plus one, or 8 while the tail is unset, which
				// matches the default tail of 7.
				bounds.width--;
				bounds.height -= ((_label._polygonHeight >= 0) ? (_label._polygonHeight + 1) : 8);
				_label.drawComicsBalloon(gC, bounds, _arc);
				// The text area is 10 narrower and 5 shorter than the balloon. Text is drawn only
				// after setText has given a non-null value.
				bounds.width -= 10;
				bounds.height -= 5;
				if (_label._text != null)
				{
					_label.drawText(gC, bounds);
				}
			}
		}
	}

}
