/*
 * Keeps a control's text fitted to its size by shortening it with an ellipsis each time the
 * control is resized, and can show the full text as a tooltip. A static add method attaches one
 * listener per control, stores it in the control's data under the class name so a later call
 * replaces it, and fires a resize at once. Single-line controls are shortened by a binary search
 * on prefix width. Multi-line fitting works only on StyledText and measures character offsets
 * within the widget.
 */
using com.daltedor.common;
using com.daltedor.utils;
using ikvm.@internal;
using global::java.lang;
using global::org.eclipse.swt;
using global::org.eclipse.swt.custom;
using global::org.eclipse.swt.graphics;
using global::org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class AutoEllipsisListener : Object, Listener
	{
		private string _fullText;

		private int _maxLines;

		private bool _inHandling;

		private bool _tooltip;

		public static void addAutoEllipsis(Control control, string fullText)
		{
			addAutoEllipsis(control, fullText, 1);
		}

		public static void addAutoEllipsis(Control control, string fullText, int maxLines, bool tooltip)
		{
			// More than one line can only be measured through StyledText offsets, so other
			// controls are rejected.
			if (maxLines > 1 && !(control is StyledText))
			{
				throw new IllegalArgumentException();
			}
			removeAutoEllipsis(control);
			AutoEllipsisListener autoEllipsisListener = new AutoEllipsisListener(fullText, maxLines, tooltip);
			control.addListener(SWT.Resize, autoEllipsisListener);
			control.setData(ClassLiteral<AutoEllipsisListener>.Value.getName(), autoEllipsisListener);
			control.notifyListeners(SWT.Resize, null);
		}

		public static void removeAutoEllipsis(Control control)
		{
			object data = control.getData(ClassLiteral<AutoEllipsisListener>.Value.getName());
			if (data != null)
			{
				control.removeListener(SWT.Resize, (Listener)data);
			}
		}

		public static void addAutoEllipsis(Control control, string fullText, int maxLines)
		{
			// By default a tooltip with the full text is shown only for single-line use.
			addAutoEllipsis(control, fullText, maxLines, maxLines == 1);
		}

		private AutoEllipsisListener(string fullText, int maxLines, bool tooltip)
		{
			_maxLines = 1;
			_tooltip = tooltip;
			_fullText = fullText;
			_maxLines = maxLines;
		}

		private int getMultiLineLength(StyledText styledText, int ellipsisWidth)
		{
			int length = _fullText.Length;
			if (length == 0)
			{
				return 0;
			}
			int width = styledText.getBounds().width;
			Rectangle textBounds = styledText.getTextBounds(0, length - 1);
			int lineHeight = styledText.getLineHeight();
			int maxHeight = lineHeight * _maxLines;
			if (textBounds.height <= maxHeight && textBounds.width <= width)
			{
				return length;
			}
			// The first guess scales the length by the share of height allowed. Example: length
			// 200, text height 100, line height 20, two lines gives maxHeight 40, pos 80 and step
			// 41.
			int pos = Math.min(length * maxHeight / textBounds.height, length);
			int step = 1 + length * lineHeight / textBounds.height;
			// Steps back until the offset lies inside the allowed lines and width, or reaches
			// zero.
			while (pos > 0)
			{
				Point location = styledText.getLocationAtOffset(pos);
				if (location.y + lineHeight <= maxHeight && location.x <= width)
				{
					break;
				}
				pos = Math.max(0, pos - step);
			}
			// Refines forward within the top of the last allowed line, giving the longest prefix
			// that still fits.
			pos = getBoundsLength(styledText, pos, step, width, maxHeight - lineHeight);
			if (pos == 0 || _maxLines == 1)
			{
				return pos;
			}
			int lastChar = _fullText[pos - 1];
			// After a line break, up to three extra characters are kept, scaled by how much of the
			// ellipsis width remains on that line.
			if (pos < _fullText.Length - 1 && (lastChar == 13 || lastChar == 10))
			{
				Point lineEnd = styledText.getLocationAtOffset(pos);
				int remainingWidth = width - lineEnd.x;
				int ellipsisChars = Math.min(remainingWidth * 3 / ellipsisWidth, 3);
				return Math.min(_fullText.Length - 1, pos + ellipsisChars - 1);
			}
			// After a space, a smaller step scaled to the width left on the line extends the cut
			// further into the last line.
			if (lastChar == 32)
			{
				Point wordEnd = styledText.getLocationAtOffset(pos);
				int remainingWidth = width - wordEnd.x;
				int wordStep = 1 + length * remainingWidth * lineHeight / (textBounds.height * width);
				pos = getBoundsLength(styledText, pos, wordStep, remainingWidth, maxHeight);
			}
			return pos;
		}

		private string getMatchText(Control control, GC gc, int width, int ellipsisWidth)
		{
			// Binary search over the prefix length. Example: with 40 characters it starts at 20,
			// and the steps are 10, 5, 2 and 1. For text shorter than four characters the step is
			// zero and the loop is skipped.
			int pos = _fullText.Length / 2;
			int step = pos / 2;
			// Right-to-left text and controls other than StyledText are measured with the GC.
			// Otherwise the x position of the offset in the StyledText is used.
			int measureByExtent = ((Utils.IsRightToLeft() || !(control is StyledText)) ? 1 : 0);
			while (step > 0)
			{
				int textWidth = ((measureByExtent != 0) ? (gc.textExtent(_fullText.Substring(0, pos)).x + ellipsisWidth) : (((StyledText)control).getLocationAtOffset(pos).x + ellipsisWidth));
				if (width == textWidth)
				{
					return _fullText.Substring(0, pos);
				}
				if (textWidth > width)
				{
					pos -= step;
				}
				else
				{
					pos += step;
				}
				step /= 2;
			}
			// When no exact width match is found, one character is dropped so the result errs on
			// the short side.
			return _fullText.Substring(0, (pos != 0) ? (pos - 1) : 0);
		}

		private int getBoundsLength(StyledText styledText, int pos, int offset, int width, int height)
		{
			bool outOfBounds = false;
			while (true)
			{
				// Each pass probes pos+offset and advances only if that point fits. After the
				// first overflow the flag stays set, so each later pass also halves the offset,
				// rounding up. Example: 41, 21, 11, 6, 3, 2, 1. The loop ends after the pass that
				// uses offset 1.
				if (pos + offset >= _fullText.Length)
				{
					outOfBounds = true;
				}
				else
				{
					Point locationAtOffset = styledText.getLocationAtOffset(pos + offset);
					if (locationAtOffset.x > width || locationAtOffset.y > height)
					{
						outOfBounds = true;
					}
					else
					{
						pos += offset;
					}
				}
				if (outOfBounds)
				{
					if (offset == 1)
					{
						break;
					}
					offset = (offset + 1) / 2;
				}
			}
			return pos;
		}

		public virtual void handleEvent(Event e)
		{
			// Re-entrant calls are ignored while the text is being changed.
			if (_inHandling)
			{
				return;
			}
			_inHandling = true;
			Control control = (Control)e.widget;
			// The GC takes the control's font so that measured widths match the rendered text.
			GC gc = new GC(control.getShell());
			try
			{
				gc.setFont(control.getFont());
				string text = _fullText;
				if (control is StyledText && _maxLines > 1)
				{
					int ellipsisWidth = gc.textExtent("... ").x;
					StyledText styledText = (StyledText)control;
					// The full text is restored first so that offsets are measured against the
					// unshortened content.
					styledText.setText(_fullText);
					int multiLineLength = getMultiLineLength(styledText, ellipsisWidth);
					text = JTextUtil.shorten(_fullText, multiLineLength);
					if (_tooltip)
					{
						// The tooltip is cleared when nothing was cut.
						styledText.setToolTipText(_fullText.Equals(text) ? null : JTextUtil.escapeUI(_fullText));
					}
				}
				else
				{
					Point size = control.getSize();
					text = JTextUtil.nullToEmpty(text);
					int textWidth = gc.textExtent(text).x;
					int dotsWidth = gc.textExtent("...").x;
					// Example: width 100 with margin 3 gives 97 per line, and a 150-pixel text is
					// shortened. The available width is never less than the width of the dots.
					int margin = ((!(control is ComicsLabel)) ? 3 : 18);
					int availableWidth = Math.max(size.x - margin, dotsWidth);
					availableWidth *= _maxLines;
					if (textWidth > availableWidth)
					{
						if (control is StyledText)
						{
							((StyledText)control).setText(_fullText);
						}
						text = getMatchText(control, gc, availableWidth, dotsWidth) + "...";
						if (_tooltip)
						{
							control.setToolTipText(JTextUtil.escapeUI(_fullText));
						}
					}
					else if (_tooltip)
					{
						control.setToolTipText(null);
					}
				}
				if (control is ComicsLabel)
				{
					((ComicsLabel)control).setText(text);
				}
				else
				{
					JUIUtil.setText(control, text);
				}
			}
			finally
			{
				_inHandling = false;
				// The GC is disposed even if the update throws.
				gc.dispose();
			}
		}
	}
}
