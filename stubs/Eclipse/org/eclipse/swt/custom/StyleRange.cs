// Stand-in for org.eclipse.swt.custom.StyleRange (a styled run of StyledText).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.custom
{
    public class StyleRange : TextStyle
    {
        public int start, length, fontStyle = SWT.NORMAL;

        public StyleRange() { }

        public StyleRange(int start, int length, Color foreground, Color background) : base(null, foreground, background)
        {
            this.start = start;
            this.length = length;
        }

        public StyleRange(int start, int length, Color foreground, Color background, int fontStyle) : this(start, length, foreground, background)
        {
            this.fontStyle = fontStyle;
        }

        public virtual bool isUnstyled() =>
            font == null && rise == 0 && metrics == null && foreground == null && background == null && fontStyle == SWT.NORMAL &&
            !underline && !strikeout && borderStyle == SWT.NONE;

        public virtual bool similarTo(StyleRange style) =>
            style != null && fontStyle == style.fontStyle && base.equals(style);

        public override bool equals(object o) =>
            o == this || (o is StyleRange r && r.start == start && r.length == length && similarTo(r));

        public override int hashCode() => base.hashCode() ^ fontStyle;

        public override object clone() => MemberwiseClone();

        public override string toString() => "StyleRange {" + start + ", " + length + ", fontStyle=" + fontStyle + "}";
    }
}
