using java.lang;
using com.daltedor.common.controls;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.ui.widgets {
	/// <summary>   Scrolled panel. </summary>

	public class ScrolledPanel : RedrawComposite {
		/// <summary>
		/// Composite that places itself inside its own ScrolledComposite, so scrolling, bars and
		/// layout data belong to that outer control.
		/// </summary>
		private ScrolledComposite scrolledComposite;
		private bool vScroll;
		private bool hScroll;

		/// <summary>   Constructor. </summary>
		///
		/// <param name="parent">   The parent. </param>
		/// <param name="style">    The style. </param>

		public ScrolledPanel(Composite parent,int style):base(createScrolledComposite(parent,style),SWT.NONE) {
			// Scrolling is enabled per axis from the style bits that are also given to the
			// ScrolledComposite.
			vScroll = ((style & SWT.V_SCROLL) > 0);
			hScroll = ((style & SWT.H_SCROLL) > 0);
			scrolledComposite = (ScrolledComposite)getParent();
			scrolledComposite.setContent(this);
			scrolledComposite.setExpandVertical(true);
			scrolledComposite.setExpandHorizontal(true);
			scrolledComposite.addControlListener(new ResizeListener(this));
		}

		/// <summary>   Sets a layout data. </summary>
		///
		/// <param name="layoutData">   Information describing the layout. </param>

		public override void setLayoutData(object layoutData) {
			// The ScrolledComposite is the child of the caller's parent, so layout data must go to
			// it and not to this panel.
			scrolledComposite.setLayoutData(layoutData);
		}

		/// <summary>   Scrolled composite set minimum size. </summary>

		private void scrolledCompositeSetMinSize() {
			Rectangle area = scrolledComposite.getClientArea();
			// An axis that scrolls is measured at its natural size (-1, no hint); an axis that
			// does not is pinned to the visible size so the content wraps to fit it.
			int width = hScroll?(-1):(area.width);
			// For example, with only vertical scrolling and a 400 pixel wide client area, the
			// content is measured at width 400 and at whatever height that needs.
			int height = vScroll?(-1):(area.height);
			var point = computeSize(width,height);
			scrolledComposite.setMinSize(point);
		}

		/// <summary>
		/// Static so it can run inside the base constructor call, before this panel's fields exist.
		/// </summary>
		private static Composite createScrolledComposite(Composite parent,int style) {
			return new ScrolledComposite(parent,style);
		}

		/// <summary>   Sets a location. </summary>
		///
		/// <param name="x">    The x coordinate. </param>
		/// <param name="y">    The y coordinate. </param>

		public override void setLocation(int x,int y) {
			base.setLocation(x,y);
			// Forces a repaint after the content is moved, as happens while scrolling.
			JUIUtil.redraw(this,true);
		}

		/// <summary>   Gets the scrolled composite. </summary>
		///
		/// <returns>   The scrolled composite. </returns>

		public virtual ScrolledComposite getScrolledComposite() {
			return scrolledComposite;
		}

		/// <summary>   Gets the vertical bar. </summary>
		///
		/// <returns>   The vertical bar. </returns>

		public override ScrollBar getVerticalBar() {
			return scrolledComposite.getVerticalBar();
		}

		/// <summary>   Gets the horizontal bar. </summary>
		///
		/// <returns>   The horizontal bar. </returns>

		public override ScrollBar getHorizontalBar() {
			return scrolledComposite.getHorizontalBar();
		}

		/// <summary>   Sets the vertical increment of the scrolled window. </summary>
		///
		/// <param name="value">    The value. </param>

		public virtual void setVerticalIncrement(int value) {
			if (vScroll) {
				// When that axis was not requested in the style, the call is ignored.
				scrolledComposite.getVerticalBar().setIncrement(value);
			}
		}

		/// <summary>   Sets the horizontal increment of the scrolled window. </summary>
		///
		/// <param name="value">    The value. </param>

		public virtual void setHorizontalIncrement(int value) {
			if (hScroll) {
				scrolledComposite.getHorizontalBar().setIncrement(value);
			}
		}

		/// <summary>   Applies the specified changed. </summary>
		///
		/// <param name="changed">  True if changed. </param>
		/// <param name="all">  True to all. </param>

		public override void layout(bool changed,bool all) {
			base.layout(changed,all);
			// The minimum size is recomputed after every layout so the scroll range follows
			// changes in the content.
			scrolledCompositeSetMinSize();
		}
		private class ResizeListener : ControlAdapter {
			internal ScrolledPanel panel;

			internal ResizeListener(ScrolledPanel sp) {
				panel = sp;
			}

			public override void controlResized(ControlEvent e) {
				// A resize changes the client area, and that area fixes the size along any axis
				// that does not scroll.
				panel.scrolledCompositeSetMinSize();
			}
		}
	}
}
