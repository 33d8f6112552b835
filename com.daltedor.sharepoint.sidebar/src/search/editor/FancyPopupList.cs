/*
 * Shows search suggestions in a bordered popup that paints its own items. setItems wraps each raw
 * object in a list item type chosen by the object's type, and computeSize lays the items out for a
 * width and caches the result. The paint listener draws the context title band and then each item,
 * with gradients for hover and selection. Regular items stack one per row at the top; from the
 * first context item on, items flow left to right and wrap. Item bounds and _boundsCache are set
 * only by layout, which computeSize triggers, so painting and hit-testing depend on a prior size
 * computation.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor {
	using org.eclipse.swt;
	using org.eclipse.swt.widgets;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.events;
	using com.daltedor.common;
	using com.daltedor.contentlibrary.search;

	public class FancyPopupList : Composite {
		/// <summary>
		/// Holds the width the layout was computed for, the resulting height, and historyHeight,
		/// the bottom edge of the last regular item (0 when there is none).
		/// </summary>
		private class FancyBoundsCache {
			public int width, height, historyHeight;
		}

		private const int DRAW_FLAGS = SWT.DRAW_TRANSPARENT;
		private const string ELLIPSIS = "\u2026";
		private const int ITEM_PADDING = 4;
		private const int CONTEXT_ITEM_MARGIN_WIDTH = 6;

		private FancyBoundsCache _boundsCache;
		private FancyListItem[] _items;
		private int _selectedIndex, _hoverIndex;
		private int _lineHeight, _ellipsisWidth;
		private int _contextTitleHeight;
		private IFancyPopupListTheme _theme;
		private ISearchEditorConfig _config;

		public FancyPopupList(Composite parent, ISearchEditorConfig config) : base(parent, SWT.BORDER) {
			JUIUtil.setCssClassName(this,"List");
			_config = config;
			_theme = config.getTheme();
			GC gc = new GC(this);
			// The text "yY" covers both ascent and descent, and padding is added above and below;
			// for example, a 15px text height gives 15 + 8 = 23.
			_lineHeight = gc.textExtent("yY", DRAW_FLAGS).y + 2 * ITEM_PADDING;
			_ellipsisWidth = gc.textExtent(ELLIPSIS, DRAW_FLAGS).x;
			gc.dispose();
			// Every context item is shifted down by this title band, which is one line plus extra
			// padding.
			_contextTitleHeight = _lineHeight + ITEM_PADDING;
			setBackground(_theme.getColor(IFancyPopupListTheme.Colors.PopupListBackground));
			// -1 means no item is selected or hovered.
			_selectedIndex = -1;
			_hoverIndex = -1;

			addPaintListener(new PaintListenerAnonymousInnerClassHelper(this));

			//Mouse listener
			addListener(SWT.MouseMove,new ListenerAnonymousInnerClassHelper(this));
			addListener(SWT.MouseExit,new ListenerAnonymousInnerClassHelper2(this));
		}

		private class PaintListenerAnonymousInnerClassHelper : PaintListener {
			private FancyPopupList outerInstance;

			public PaintListenerAnonymousInnerClassHelper(FancyPopupList outerInstance) {
				this.outerInstance = outerInstance;
			}

			public virtual void paintControl(PaintEvent evt) {
				outerInstance.setBackground(outerInstance._theme.getColor(IFancyPopupListTheme.Colors.PopupListBackground));
				if (outerInstance._items != null) {
					// The separator and title are painted before the items so the items draw over
					// them.
					outerInstance.paintBackground(evt);
					for (int i = 0; i < outerInstance._items.Length; i++) {
						outerInstance.paintItem(evt, i);
					}
				}
			}
		}

		private class ListenerAnonymousInnerClassHelper : Listener {
			private FancyPopupList outerInstance;

			public ListenerAnonymousInnerClassHelper(FancyPopupList outerInstance) {
				this.outerInstance = outerInstance;
			}

			public virtual void handleEvent(Event evt) {
				// Off any item this is -1, which clears the hover; the list is redrawn only when
				// the hovered index changes.
				int index = outerInstance.getIndexAt(evt.x, evt.y);
				if (index != outerInstance._hoverIndex) {
					outerInstance._hoverIndex = index;
					outerInstance.redraw();
				}
			}
		}

		private class ListenerAnonymousInnerClassHelper2 : Listener {
			private FancyPopupList outerInstance;

			public ListenerAnonymousInnerClassHelper2(FancyPopupList outerInstance) {
				this.outerInstance = outerInstance;
			}

			public virtual void handleEvent(Event evt) {
				if (-1 != outerInstance._hoverIndex) {
					outerInstance._hoverIndex = -1;
					outerInstance.redraw();
				}
			}
		}

		public virtual void setItems(object[] items) {
			_items = new FancyListItem[items.Length];
			ISearchFieldsProvider provider = _config.getSearchFieldsProvider();
			for (int i = 0; i < items.Length; i++) {
				// The type checks run in order: SearchMetadata, ISearchOperator, IPossibleValue,
				// and anything else becomes a plain FancyListItem. Metadata items also get a
				// display name from the fields provider and the dropdown tip.
				_items[i] = items[i] is SearchMetadata ? new MetadataFancyListItem((SearchMetadata) items[i],provider.getDisplayName((SearchMetadata) items[i]),_config.getDropdownTip()) : items[i] is ISearchOperator ? (FancyListItem) new OperatorFancyListItem((ISearchOperator) items[i]) : items[i] is IPossibleValue ? (FancyListItem) new PossibleValueFancyListItem((IPossibleValue) items[i]) : new FancyListItem(items[i]);
			}
			// Dropping the cache forces the next computeSize to lay out again, and the indices are
			// reset because they pointed into the old array.
			_boundsCache = null;
			_selectedIndex = -1;
			_hoverIndex = -1;
			redraw();
		}

		public override Point computeSize(int w, int h) {
			// Any height hint other than -1 (SWT.DEFAULT) is returned unchanged with w, and no
			// layout is done.
			if (h != -1) {
				return new Point(w, h);
			}
			// Layout runs again only after setItems or when the requested width changes.
			if (_boundsCache == null || _boundsCache.width != w) {
				layout(w);
			}
			return new Point(_boundsCache.width, _boundsCache.height);
		}

		private void layout(int width) {
			_boundsCache = new FancyBoundsCache();
			_boundsCache.width = width;
			//Compute height
			if (_items == null || _items.Length == 0) {
				_boundsCache.height = 0;
				return;
			}
			width -= ITEM_PADDING;
			GC gc = new GC(getDisplay());
			//Regular items first
			int y = 0;
			int i;
			// This loop stops at the first context item, so any regular item after it is placed in
			// the flowing section.
			for (i = 0; i < _items.Length && !_items[i].isContextItem(); i++) {
				_items[i].setEllipsis(getEllipsis(gc,_items[i].getText(),width));
				_items[i].setBounds(0,y*_lineHeight,width,_lineHeight);
				y++;
			}
			// With three regular items and a line height of 23, historyHeight is 2*23 + 23 = 69.
			if (i > 0) {
				Rectangle b = _items[i-1].getBounds();
				_boundsCache.historyHeight = b.y + b.height;
			}
			int x = 0;
			for (; i < _items.Length; i++) {
				FancyListItem item = _items[i];
				string t = item.getText();
				Point size = gc.textExtent(t);
				int w = size.x + 2*ITEM_PADDING;
				// If the item does not fit in the rest of the row, it starts a new row unless it
				// is already first in the row. Its text is then fitted against the full width and
				// its width clamped to it. For example, with width 200, x=120 and w=100, the item
				// moves to x=0 on the next row.
				if (x + w > width) {
					if (x > 0) {
						y++;
						x = 0;
					}
					item.setEllipsis(getEllipsis(gc,t,width));
					w = System.Math.Min(w,width);
				} else {
					item.setEllipsis(null);
				}
				item.setBounds(x,y*_lineHeight + _contextTitleHeight,w,_lineHeight);
				// The next item starts after a 6px gap.
				x += w + CONTEXT_ITEM_MARGIN_WIDTH;
			}
			//Last item's bounds gives us the height
			Rectangle lb = _items[_items.Length-1].getBounds();
			// The total height is the bottom of the last item plus padding on both sides, for
			// example 46 + 23 + 8 = 77.
			_boundsCache.height = lb.y + lb.height + 2 * ITEM_PADDING;
			gc.dispose();
		}

		/// <summary>
		/// Returns the index of the first item whose bounds contain the point, or -1 if none does.
		/// </summary>
		private int getIndexAt(int x, int y) {
			for (int i = 0; i < _items.Length; i++) {
				if (_items[i].getBounds().contains(x,y)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns null when the text fits within the width minus padding. Otherwise it cuts
		/// characters from the middle outward, one more on each side per step, until left part +
		/// ellipsis + right part is strictly narrower than the width. For "abcdef" the first try
		/// keeps "abc" and "ef". If no try fits, the text comes back unchanged.
		/// </summary>
		private string getEllipsis(GC gc, string t, int width) {
			width -= ITEM_PADDING;
			if (gc.textExtent(t,DRAW_FLAGS).x <= width) {
				return null;
			}
			int strW = gc.textExtent(ELLIPSIS,DRAW_FLAGS).x;
			int pos = t.Length / 2;
			int i = pos;
			int j = i + 1;
			while (i >= 0 && j < t.Length) {
				string first = t.Substring(0, i);
				string second = t.Substring(j);
				int firstSize = gc.textExtent(first, DRAW_FLAGS).x;
				int secondSize = gc.textExtent(second, DRAW_FLAGS).x;
				if ((firstSize + strW + secondSize) < width) {
					t = "" + first + ELLIPSIS + second;
					break;
				}
				i--;
				j++;
			}
			return t;
		}

		/// <summary>
		/// The top half shades from first to second and the bottom half from second back to first,
		/// so the edges get the first color and the middle the second. The halves overlap by a few
		/// pixels to cover odd heights.
		/// </summary>
		private void paintGradientItem(GC gc, Rectangle bounds, Color first, Color second, Color border) {
			gc.setBackground(first);
			gc.setForeground(second);
			gc.fillGradientRectangle(bounds.x,bounds.y,bounds.width,bounds.height/2,true);
			gc.setBackground(second);
			gc.setForeground(first);
			gc.fillGradientRectangle(bounds.x,bounds.y + bounds.height/2 - 1,bounds.width,bounds.height/2 + 2,true);
			gc.setForeground(border);
			gc.drawRectangle(bounds);
		}

		private void paintItem(PaintEvent evt, int index) {
			FancyListItem item = _items[index];
			// Each item is inset by 1px on every side so the borders of neighbouring items do not
			// touch.
			Rectangle bounds = new Rectangle(item.getBounds().x + 1, item.getBounds().y + 1, item.getBounds().width - 2, item.getBounds().height - 2);
			// Hover is drawn in place of selection when both fall on the same item.
			if (index == _hoverIndex) {
				paintGradientItem(evt.gc,bounds,_theme.getColor(IFancyPopupListTheme.Colors.HoverGradientEdeges),_theme.getColor(IFancyPopupListTheme.Colors.HoverGradientMiddle),_theme.getColor(IFancyPopupListTheme.Colors.HoverBorder));
			} else if (index == _selectedIndex) {
				paintGradientItem(evt.gc,bounds,_theme.getColor(IFancyPopupListTheme.Colors.SelectionGradientEdges),_theme.getColor(IFancyPopupListTheme.Colors.SelectionGradientMiddle),_theme.getColor(IFancyPopupListTheme.Colors.SelectionBorder));
			} else {
				evt.gc.setBackground(_theme.getColor(IFancyPopupListTheme.Colors.PopupListBackground));
			}
			Color fgColor = item.getColor(_theme);
			evt.gc.setForeground(fgColor);
			// The -1 offsets the 1px inset, so the text sits at the item origin plus padding.
			evt.gc.drawText(item.getEllipsis(), bounds.x + ITEM_PADDING - 1, bounds.y + ITEM_PADDING - 1, true);
		}

		protected internal virtual void paintBackground(PaintEvent evt) {
			// The separator and title appear only when the last item is a context item, and the
			// prompt text comes from that item. The line sits below the regular items plus
			// padding, or at 0 when there are no regular items.
			if (_items.Length > 0 && _items[_items.Length-1].isContextItem()) {
				evt.gc.setBackground(_theme.getColor(IFancyPopupListTheme.Colors.PopupListBackground));
				evt.gc.setForeground(_theme.getColor(IFancyPopupListTheme.Colors.TitleGradientEdeges));
				int y = _boundsCache.historyHeight != 0 ? _boundsCache.historyHeight + ITEM_PADDING : 0;
				evt.gc.drawLine(0,y,evt.width,y);
				evt.gc.setForeground(_theme.getColor(IFancyPopupListTheme.Colors.TitleText));
				evt.gc.drawText(_items[_items.Length-1].getContextPromptText(),ITEM_PADDING,y + 2 * ITEM_PADDING,DRAW_FLAGS);
			}
		}

		/// <summary>
		/// Returns the selected item, or <code>null</code> if no item is selected.
		/// </summary>
		/// <returns> the selected item </returns>
		public virtual object getSelectedItem() {
			return _selectedIndex != -1 ? _items[_selectedIndex].getDataItem() : null;
		}

		/// <summary>
		/// Returns the item under the specified location, or <code>null</code> if there is none.
		/// </summary>
		public virtual object getItemAt(int x, int y) {
			int index = getIndexAt(x, y);
			return index != -1 ? _items[index].getDataItem() : null;
		}

		/// <summary>
		/// Deselects the selected item.
		/// </summary>
		public virtual void cancelSelection() {
			_selectedIndex = -1;
			redraw();
		}

		/// <param name="keyCode"> the key code as in a KeyEvent </param>
		public virtual void handleArrowKey(int keyCode) {
			// The old index is kept so a key press that changes nothing can be detected.
			int index = _selectedIndex;
			switch (keyCode) {
				case SWT.ARROW_DOWN: //Down
					// With no selection (-1), Down and PageDown select an item, while Up and
					// PageUp leave it at -1.
					if (_selectedIndex < (_items.Length-1)) {
						_selectedIndex++;
					}
					break;

				case SWT.PAGE_DOWN: //PageDown
					if (_selectedIndex < (_items.Length-1)) {
						_selectedIndex = (_items.Length-1);
					}
					break;

				case SWT.ARROW_UP: //Up
					if (_selectedIndex > 0) {
						_selectedIndex--;
					}
					break;

				case SWT.PAGE_UP: //PageUp
					if (_selectedIndex > 0) {
						_selectedIndex = 0;
					}
					break;
			}
			// Unhandled keys and moves blocked at either end leave the index unchanged and cause a
			// beep.
			if (_selectedIndex != index) {
				redraw();
			} else {
				getDisplay().beep();
			}
		}
	}
}
