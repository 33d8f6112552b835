/*
 * A composite that lays out its children in a GridLayout with zero spacing and only the four
 * margins the caller gives, and can cap the height it reports. Every shorter constructor chains to
 * the eight-argument one, which stores the margins and then builds the layout. The spacing setters
 * later edit that same layout object, and computeSize applies the optional height cap.
 */
using global::java.lang;
using global::com.daltedor.common;
using global::com.daltedor.common.controls;
using global::org.eclipse.swt.events;
using global::org.eclipse.swt.widgets;
using global::org.eclipse.swt.graphics;
using global::org.eclipse.swt.layout;

namespace com.daltedor.common.controls
{
	public partial class TightContainer : RedrawComposite
	{
		/// <summary>
		/// Forwards the widget's dispose event to onDispose, giving subclasses a cleanup hook,
		/// since dispose itself is sealed here.
		/// </summary>
		private class DisposeHandler : DisposeListener
		{
			public DisposeHandler(TightContainer container)
			{
				this.__outerThis = container;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				this.__outerThis.onDispose();
			}

			internal TightContainer __outerThis;
		}

		/// <summary>
		/// The margins are stored before setGridLayout runs because it copies them into the new
		/// layout. _maxHeight starts at int.MaxValue, so computeSize applies no cap until
		/// setMaxHeight is called.
		/// </summary>
		public TightContainer(Composite parent, int style, int numColumns, bool makeColumnsEqualWidth, int topMargin, int bottomMargin, int leftMargin, int rightMargin) : base(parent, style)
		{
			this._maxHeight = 0x7fffffff;
			JUIUtil.setCssClassName(this, "TightContainer");
			this._leftMargin = leftMargin;
			this._rightMargin = rightMargin;
			this._topMargin = topMargin;
			this._bottomMargin = bottomMargin;
			this.setBackgroundMode(2);
			this.setGridLayout(numColumns, makeColumnsEqualWidth);
			this.addDisposeListener(new DisposeHandler(this));
		}

		/// <summary>
		/// Uses equal-width columns; verticalMargin becomes both top and bottom, and
		/// horizontalMargin both left and right.
		/// </summary>
		public TightContainer(Composite parent, int style, int numColumns, int verticalMargin, int horizontalMargin) : this(parent, style, numColumns, true, verticalMargin, horizontalMargin)
		{
		}

		public TightContainer(Composite parent, int style, int numColumns, bool makeColumnsEqualWidth, int verticalMargin, int horizontalMargin) : this(parent, style, numColumns, makeColumnsEqualWidth, verticalMargin, verticalMargin, horizontalMargin, horizontalMargin)
		{
		}

		public TightContainer(Composite parent, int style) : this(parent, style, 1, 0, 0)
		{
		}

		/// <summary>
		/// Replaces the current layout and resets spacing to zero, but takes the margins from the
		/// stored fields, so calling it again keeps the constructor's margins.
		/// </summary>
		public virtual void setGridLayout(int numColumns, bool makeColumnsEqualWidth)
		{
			GridLayout _local1 = new GridLayout(numColumns, makeColumnsEqualWidth);
			_local1.marginWidth = 0;
			_local1.marginHeight = 0;
			_local1.marginLeft = this._leftMargin;
			_local1.marginRight = this._rightMargin;
			_local1.marginBottom = this._bottomMargin;
			_local1.marginTop = this._topMargin;
			_local1.horizontalSpacing = 0;
			_local1.verticalSpacing = 0;
			this.setLayout(_local1);
		}

		/// <summary>
		/// Casts getLayout to GridLayout, so this relies on the layout from setGridLayout still
		/// being set; no layout pass is triggered here.
		/// </summary>
		public virtual void setHorizontalSpacing(int horizontalSpacing)
		{
			GridLayout gridLayout = (GridLayout)this.getLayout();
			gridLayout.horizontalSpacing = horizontalSpacing;
		}

		public virtual void setVerticalSpacing(int verticalSpacing)
		{
			GridLayout gridLayout = (GridLayout)this.getLayout();
			gridLayout.verticalSpacing = verticalSpacing;
		}

		public virtual void setMaxHeight(int maxHeight)
		{
			this._maxHeight = maxHeight;
		}

		/// <summary>
		/// With _maxHeight 200 and a natural height of 350, the size is recomputed with hHint 200.
		/// In that nested call hHint equals _maxHeight, so the check is skipped and recursion stops
		/// after one level.
		/// </summary>
		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			Point point = base.computeSize(wHint, hHint, changed);
			if (hHint != this._maxHeight && point.y > this._maxHeight)
			{
				point = this.computeSize(wHint, this._maxHeight, true);
			}

			return point;
		}

		protected internal virtual void onDispose()
		{
		}

		public sealed override void dispose()
		{
			base.dispose();
		}

		private int _topMargin;

		private int _bottomMargin;

		private int _leftMargin;

		private int _rightMargin;

		private int _maxHeight;
	}
}
