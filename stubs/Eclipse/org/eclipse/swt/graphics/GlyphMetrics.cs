// Stand-in for org.eclipse.swt.graphics.GlyphMetrics (space reserved for an inline object in styled text).
namespace org.eclipse.swt.graphics
{
    public sealed class GlyphMetrics : java.lang.Object
    {
        public int ascent, descent, width;

        public GlyphMetrics(int ascent, int descent, int width)
        {
            if (ascent < 0 || descent < 0 || width < 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.ascent = ascent; this.descent = descent; this.width = width;
        }

        public override bool equals(object o) => o is GlyphMetrics g && g.ascent == ascent && g.descent == descent && g.width == width;
        public override int hashCode() => ascent ^ descent ^ width;
    }
}
