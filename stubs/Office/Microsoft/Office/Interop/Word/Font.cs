// Stand-in for Microsoft.Office.Interop.Word.Font (the Word object model, the editor of Outlook mail windows).
// The stand-in's document is plain text: the font of a range is kept on the range only.
namespace Microsoft.Office.Interop.Word
{
    public interface Font
    {
        int Bold { get; set; }
        float Size { get; set; }
        WdColor Color { get; set; }
    }

    internal class FontClass : Font
    {
        public int Bold { get; set; }
        public float Size { get; set; } = 11f;
        public WdColor Color { get; set; }
    }
}
