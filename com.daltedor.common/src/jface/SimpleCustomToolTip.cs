/*
 * Shows a tooltip with a styled text label inside a scrolled panel, limiting the popup to a
 * maximum height and an optional maximum width. The constructor splits the given style, keeping
 * any wrap flag for the text. It also registers a dispose listener so the tooltip hides along with
 * its control. When the popup is built, getBarsStyle measures the text once in a throwaway label
 * to choose extra style flags for the panel and size hints that cap it. After hiding, the
 * control's parent is laid out again.
 */
using System;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common.jface.window;

namespace com.daltedor.common.jface
{
	public class SimpleCustomToolTip : com.daltedor.common.jface.window.ToolTip
	{
		/// <summary>
		/// Milliseconds passed to setHideDelay in the constructor.
		/// </summary>
		private const int HideDelay = 5000;
		
		protected internal Control _control;
		
		private string _text;
		
		private int _textStyle;
		
		/// <summary>
		/// -1 (the default) means no width limit. Any other value caps the popup width in
		/// getBarsStyle.
		/// </summary>
		private int _maxWidth;
		
		/// <summary>
		/// Uses the same -1 convention as _maxWidth and defaults to 400 passed through
		/// JUIUtil.scale.
		/// </summary>
		private int _maxHeight;
		
		public SimpleCustomToolTip(Control control, string text) : this(control, 2, text)
		{
		}
		
		public virtual void setMaxHeight(int maxHeight)
		{
			this._maxHeight = maxHeight;
		}
		
		/// <summary>
		/// Lays out a temporary label at its preferred size, then disposes it. Allowances of 6 and
		/// 10 pixels are added before comparing with the limits. Example: with _maxHeight 400 and
		/// text 420 pixels tall, 426 &gt; 400 adds flag 512 and sets heightHint to 400. A width
		/// overflow always sets widthHint but adds flag 256 only when the text does not wrap.
		/// </summary>
		private int getBarsStyle(Composite parent, GridData topGridData)
		{
			int style = 0;
			com.daltedor.common.controls.StyledLabel styledLabel = new com.daltedor.common.controls.StyledLabel(parent, this._textStyle);
			styledLabel.setText(this._text);
			Point point = ((Control)styledLabel).computeSize(SWT.DEFAULT, SWT.DEFAULT);
			if (this._maxHeight != -1 && point.y + 6 > this._maxHeight)
			{
				style |= 512;
				topGridData.heightHint = this._maxHeight;
			}
			if (this._maxWidth != -1 && point.x + 10 > this._maxWidth)
			{
				if ((this._textStyle & SWT.WRAP) == 0)
				{
					style |= 256;
				}
				topGridData.widthHint = this._maxWidth;
			}
			((Widget)styledLabel).dispose();
			return style;
		}
		
		/// <summary>
		/// SWT.WRAP is removed from the tooltip style and passed on to the text style instead.
		/// </summary>
		public SimpleCustomToolTip(Control control, int style, string text) : base(control, style & ~SWT.WRAP, false)
		{
			this._maxWidth = -1;
			this._maxHeight = JUIUtil.scale(400);
			this._textStyle = SWT.LEFT | (style & SWT.WRAP);
			this._control = control;
			this._text = text;
			((Widget)this._control).addDisposeListener(new SimpleCustomToolTip.ControlDisposeListener(this));
			this.setHideDelay(HideDelay);
			this.setHideOnMouseDown(false);
			this.setPopupDelay(500);
			this.setShift(new Point(0, JUIUtil.getTextHeight(control) / 4));
		}
		
		protected internal override Composite createToolTipContentArea(Event event_, Composite parent, object createState)
		{
			Composite parent2 = new Composite(parent, SWT.NONE);
			((Control)parent2).setBackground(JUIUtil.getAppBackground());
			parent2.setBackgroundMode(2);
			GridLayout gridLayout = new GridLayout();
			// All spacing and margins are zeroed, then only the bottom and left margins get 3
			// pixels.
			gridLayout.horizontalSpacing = gridLayout.marginHeight = gridLayout.marginWidth = gridLayout.verticalSpacing = 0;
			gridLayout.marginBottom = gridLayout.marginLeft = 3;
			parent2.setLayout(gridLayout);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			// getBarsStyle runs before the panel is created because an SWT style is fixed at
			// construction. It also fills gridData's size hints.
			com.daltedor.common.ui.widgets.ScrolledPanel scrolledPanel = new com.daltedor.common.ui.widgets.ScrolledPanel(parent2, this.getBarsStyle(parent, gridData));
			scrolledPanel.setLayoutData(gridData);
			scrolledPanel.setLayout(new GridLayout());
			com.daltedor.common.controls.StyledLabel styledLabel = new com.daltedor.common.controls.StyledLabel(scrolledPanel, this._textStyle);
			((Control)styledLabel).setBackground(((Control)parent).getBackground());
			styledLabel.setText(this._text);
			((Control)styledLabel).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			((Control)scrolledPanel).moveAbove(null);
			return parent2;
		}
		
		protected internal override void afterHideToolTip(Event event_)
		{
			// The tooltip can hide after its control is gone, and SWT throws when a disposed
			// control is asked for its parent.
			if (JUIUtil.notDisposed((Widget)this._control))
			{
				this._control.getParent().layout();
			}
		}

		public virtual int getMaxWidth()
		{
			return this._maxWidth;
		}
		
		public virtual void setMaxWidth(int maxWidth)
		{
			this._maxWidth = maxWidth;
		}
		
		public virtual int getMaxHeight()
		{
			return this._maxHeight;
		}

		internal class ControlDisposeListener : java.lang.Object, DisposeListener
		{
			internal SimpleCustomToolTip _owner;

			internal ControlDisposeListener(SimpleCustomToolTip simpleCustomToolTip)
			{
				this._owner = simpleCustomToolTip;
			}

			/// <summary>
			/// Hides the tooltip as soon as its control is disposed, so the popup does not outlive
			/// it.
			/// </summary>
			public virtual void widgetDisposed(DisposeEvent disposeEvent)
			{
				this._owner.hide();
			}
		}
	}
}
