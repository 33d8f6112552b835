// Stand-in for org.eclipse.swt.layout.GridData (a control's cell settings in a GridLayout).
namespace org.eclipse.swt.layout
{
    public sealed class GridData : java.lang.Object
    {
        public const int BEGINNING = SWT.BEGINNING, CENTER = 2, END = 3, FILL = SWT.FILL;
        public const int VERTICAL_ALIGN_BEGINNING = 1 << 1, VERTICAL_ALIGN_CENTER = 1 << 2, VERTICAL_ALIGN_END = 1 << 3,
            VERTICAL_ALIGN_FILL = 1 << 4, HORIZONTAL_ALIGN_BEGINNING = 1 << 5, HORIZONTAL_ALIGN_CENTER = 1 << 6,
            HORIZONTAL_ALIGN_END = 1 << 7, HORIZONTAL_ALIGN_FILL = 1 << 8, GRAB_HORIZONTAL = 1 << 9, GRAB_VERTICAL = 1 << 10,
            FILL_VERTICAL = VERTICAL_ALIGN_FILL | GRAB_VERTICAL, FILL_HORIZONTAL = HORIZONTAL_ALIGN_FILL | GRAB_HORIZONTAL,
            FILL_BOTH = FILL_VERTICAL | FILL_HORIZONTAL;

        public int verticalAlignment = CENTER, horizontalAlignment = BEGINNING, widthHint = SWT.DEFAULT, heightHint = SWT.DEFAULT,
            horizontalIndent, verticalIndent, horizontalSpan = 1, verticalSpan = 1, minimumWidth, minimumHeight;
        public bool grabExcessHorizontalSpace, grabExcessVerticalSpace, exclude;

        public GridData() { }

        public GridData(int style)
        {
            if ((style & VERTICAL_ALIGN_BEGINNING) != 0) verticalAlignment = BEGINNING;
            if ((style & VERTICAL_ALIGN_CENTER) != 0) verticalAlignment = CENTER;
            if ((style & VERTICAL_ALIGN_FILL) != 0) verticalAlignment = FILL;
            if ((style & VERTICAL_ALIGN_END) != 0) verticalAlignment = END;
            if ((style & HORIZONTAL_ALIGN_BEGINNING) != 0) horizontalAlignment = BEGINNING;
            if ((style & HORIZONTAL_ALIGN_CENTER) != 0) horizontalAlignment = CENTER;
            if ((style & HORIZONTAL_ALIGN_FILL) != 0) horizontalAlignment = FILL;
            if ((style & HORIZONTAL_ALIGN_END) != 0) horizontalAlignment = END;
            grabExcessHorizontalSpace = (style & GRAB_HORIZONTAL) != 0;
            grabExcessVerticalSpace = (style & GRAB_VERTICAL) != 0;
        }

        public GridData(int horizontalAlignment, int verticalAlignment, bool grabExcessHorizontalSpace, bool grabExcessVerticalSpace)
            : this(horizontalAlignment, verticalAlignment, grabExcessHorizontalSpace, grabExcessVerticalSpace, 1, 1) { }

        public GridData(int horizontalAlignment, int verticalAlignment, bool grabExcessHorizontalSpace, bool grabExcessVerticalSpace,
            int horizontalSpan, int verticalSpan)
        {
            this.horizontalAlignment = horizontalAlignment; this.verticalAlignment = verticalAlignment;
            this.grabExcessHorizontalSpace = grabExcessHorizontalSpace; this.grabExcessVerticalSpace = grabExcessVerticalSpace;
            this.horizontalSpan = horizontalSpan; this.verticalSpan = verticalSpan;
        }

        public override string toString() =>
            "GridData {horizontalAlignment=" + horizontalAlignment + " verticalAlignment=" + verticalAlignment +
            " widthHint=" + widthHint + " heightHint=" + heightHint + " horizontalSpan=" + horizontalSpan +
            " grabExcessHorizontalSpace=" + grabExcessHorizontalSpace + " grabExcessVerticalSpace=" + grabExcessVerticalSpace + "}";
    }
}
