// Stand-in for org.eclipse.swt.graphics.FontMetrics (metrics of a font, estimated from its height).
namespace org.eclipse.swt.graphics
{
    public sealed class FontMetrics : java.lang.Object
    {
        private readonly int height;

        internal FontMetrics(Font font)
        {
            int points = font == null ? 9 : font.getFontData()[0].getHeight();
            height = (points * 96 + 71) / 72 + 3;
        }

        public int getHeight() => height;
        public int getAverageCharWidth() => (height * 9 + 8) / 16;
    }
}
